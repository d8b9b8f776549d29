/// <summary>
/// Features of this edition of the program. All are part of it, so every flag is on.
/// </summary>
internal static class Permissions
{
    /// <summary>
    /// The import/export channel for the external exporter.
    /// </summary>
    public static bool IsExportAllowed()
    {
        return true;
    }

    public static bool CanEditRestrictions()
    {
        return true;
    }

    public static bool CanUseExtraOption()
    {
        return true;
    }

    public static bool CanImportLocalComponents()
    {
        return true;
    }

    public static bool ShowServerPassword()
    {
        return true;
    }

    public static bool ShowINN()
    {
        return true;
    }

    public static bool ShowKPP()
    {
        return true;
    }

    public static bool ShowBIK()
    {
        return true;
    }

    public static bool ShowSettlementAccount()
    {
        return true;
    }

    public static bool ShowCorrespondentAccount()
    {
        return true;
    }
}
