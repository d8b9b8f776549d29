/// <summary>
/// Maps each of six CatalogKind values to its display text from UiText. Any other value gets null,
/// so callers must handle a missing label.
/// </summary>
internal static class KindLabels {
    public static string GetKindLabel(CatalogKind mt) {
        switch (mt) {
            case CatalogKind.Open:
                return UiText.CommonOpen();

            case CatalogKind.End:
                return UiText.CommonExit();

            case CatalogKind.Close:
                return UiText.CloseDatabase();

            case CatalogKind.Delete:
                return UiText.DeleteDatabase();

            case CatalogKind.Backup:
                return UiText.BackupDatabase();

            case CatalogKind.Maintenance:
                return UiText.DBMaintenance();
        }
        return null;
    }
}
