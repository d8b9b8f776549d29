/// <summary>
/// Data node holding seven profile fields with one getter each. Values come from the constructor or
/// from direct assignment within the assembly, and they are never checked.
/// </summary>
internal sealed class ProfileRecord : NodeBase
{
    internal bool IsActive;
    internal string Name;
    internal int Code;
    internal string Description;
    internal System.Nullable<int> Rank;
    internal string Email;
    internal string Phone;
    public ProfileRecord()
    {
    }

    /// <summary>
    /// Parameters map one-to-one onto the fields in declaration order. The parameterless
    /// constructor instead leaves false, nulls and 0.
    /// </summary>
    public ProfileRecord(bool isActive, string name, int code, string description, System.Nullable<int> rank, string email, string phone)
    {
        this.IsActive = isActive;
        this.Name = name;
        this.Code = code;
        this.Description = description;
        this.Rank = rank;
        this.Email = email;
        this.Phone = phone;
    }

    public bool GetIsActive()
    {
        return this.IsActive;
    }

    public string GetName()
    {
        return this.Name;
    }

    public int GetCode()
    {
        return this.Code;
    }

    public string GetDescription()
    {
        return this.Description;
    }

    /// <summary>
    /// Rank is nullable, so a missing rank comes back without a value rather than as 0.
    /// </summary>
    public System.Nullable<int> GetRank()
    {
        return this.Rank;
    }

    public string GetEmail()
    {
        return this.Email;
    }

    public string GetPhone()
    {
        return this.Phone;
    }
}
