using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ComplexInfo
{
    internal bool value0;
    internal int value1;
    internal int groupId;
    internal string groupName;
    internal int? accountantId;
    internal string accountantName;
    internal string strnote;
    internal bool IsDefault;
    internal string Code;
    internal int Position;
    internal string Label;
    internal int ParentId;
    internal string Note;
    internal string Remark;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ComplexInfo()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ComplexInfo(bool value0, int value1, int groupId, string groupName, int? accountantId, string accountantName, string strnote)
    {
        this.value0 = value0;
        this.value1 = value1;
        this.groupId = groupId;
        this.groupName = groupName;
        this.accountantId = accountantId;
        this.accountantName = accountantName;
        this.strnote = strnote;
    }

    /// <summary>
    /// Returns the group id.
    /// </summary>
    public int GetGroupId()
    {
        return this.groupId;
    }

    /// <summary>
    /// Returns the group name.
    /// </summary>
    public string GetGroupName()
    {
        return this.groupName;
    }

    /// <summary>
    /// Returns the accountant id.
    /// </summary>
    public int? GetAccountantId()
    {
        return this.accountantId;
    }

    /// <summary>
    /// Returns the accountant name.
    /// </summary>
    public string GetAccountantName()
    {
        return this.accountantName;
    }
}
