/// <summary>
/// Holds a flat set of twelve values, each with a getter that returns the stored field unchanged.
/// The fields are also internal, so code in the same assembly can set them directly. The
/// parameterless constructor leaves every field at its default, while the long constructor fills
/// all twelve.
/// </summary>
internal sealed class ConnectionOptions : NodeBase
{
    #region Updating Field
    internal bool Enabled;
    internal string Host;
    #endregion

    #region Updated Field
    internal int Port;
    internal string User;
    /// <summary>
    /// Nullable, so an absent value stays distinct from zero; GetTimeout returns it as is.
    /// </summary>
    internal int? Timeout;
    internal string Database;
    internal string Password;
    internal bool UseSsl;

    internal string Scheme;
    internal string Alias;
    internal string Region;
    internal string Label;
    #endregion

    public ConnectionOptions()
        : base()
    { }

    /// <summary>
    /// Arguments are assigned by position, not by their names. The first two fill the Updating
    /// fields and the next ten fill the Updated fields in declared order, so the third argument
    /// becomes Port and the last becomes Label.
    /// </summary>
    public ConnectionOptions(bool isCashflow, string cashflowDescription, int timeType, string num2, int? timesPerMonth, string description, string calculationType, bool isRestrictExpenditure, string itemDescription, string sinkingTypeName, string priceNull, string initialPriceNull)
    {
        this.Enabled = isCashflow;
        this.Host = cashflowDescription;

        this.Port = timeType;
        this.User = num2;
        this.Timeout = timesPerMonth;
        this.Database = description;
        this.Password = calculationType;
        this.UseSsl = isRestrictExpenditure;
        this.Scheme = itemDescription;
        this.Alias = sinkingTypeName;
        this.Region = priceNull;
        this.Label = initialPriceNull;
    }

    #region Public Property
    public bool GetEnabled()
    {
        return this.Enabled;
    }
    public string GetHost()
    {
        return this.Host;
    }
    public int GetPort()
    {
        return this.Port;
    }
    public string GetUser()
    {
        return this.User;
    }
    public int? GetTimeout()
    {
        return this.Timeout;
    }
    public string GetDatabase()
    {
        return this.Database;
    }
    public string GetPassword()
    {
        return this.Password;
    }
    public bool GetUseSsl()
    {
        return this.UseSsl;
    }
    public string GetScheme()
    {
        return this.Scheme;
    }
    public string GetAlias()
    {
        return this.Alias;
    }
    public string GetRegion()
    {
        return this.Region;
    }
    public string GetLabel()
    {
        return this.Label;
    }
    #endregion
}
