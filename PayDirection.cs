/// <summary>
/// Keyed item whose identifier is Id; the FMA-named properties expose the same fields for binding.
/// </summary>
internal sealed class PayDirection : KeyedItem {
    internal int Id;
    internal string Name;

    /// <summary>
    /// Def c-tor
    /// </summary>
    public PayDirection() {
    }

    /// <summary>
    /// Param c-tor
    /// </summary>
    /// <param name="ID">ID</param>
    /// <param name="name">Name</param>
    public PayDirection(int ID, string name) {
        this.Id = ID;
        this.Name = name;
    }

    /// <summary>
    /// ID
    /// </summary>
    public int FMAPayDirectionID {
        get {
            return this.Id;
        }
    }

    /// <summary>
    /// Name
    /// </summary>
    public string FMAPayDirectionName {
        get {
            return this.Name;
        }
    }

    #region Public abstract methods
    public override int GetIdentifier() {
        return this.Id;
    }
    #endregion
}
