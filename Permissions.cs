/// <summary>
/// Features of this edition of the program, as the licence decides: each is on only while the stored
/// licence verifies.
/// </summary>
internal static class Permissions
{
    /// <summary>
    /// The import/export channel for the external exporter.
    /// </summary>
    public static bool IsExportAllowed()
    {
        return AppContext.GetLicense().IsValid();
    }

    public static bool CanEditRestrictions()
    {
        return AppContext.GetLicense().IsValid();
    }

    public static bool CanUseExtraOption()
    {
        return AppContext.GetLicense().IsValid();
    }

    public static bool CanImportLocalComponents()
    {
        return AppContext.GetLicense().IsValid();
    }

    public static bool ShowServerPassword()
    {
        return AppContext.GetLicense().IsValid();
    }

    public static bool ShowINN()
    {
        return AppContext.GetLicense().IsValid();
    }

    public static bool ShowKPP()
    {
        return AppContext.GetLicense().IsValid();
    }

    public static bool ShowBIK()
    {
        return AppContext.GetLicense().IsValid();
    }

    public static bool ShowSettlementAccount()
    {
        return AppContext.GetLicense().IsValid();
    }

    public static bool ShowCorrespondentAccount()
    {
        return AppContext.GetLicense().IsValid();
    }
}
