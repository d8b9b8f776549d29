using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class CacheNode
{
    internal int id;
    internal string code;
    internal int? parentid;
    internal string descriptionValue;
    internal bool active;
    internal CacheNode ConGroup;
    internal CacheNode[] SubGroups;
    internal RecordEntry2[] Contractors;
    internal int CreateDate;
    internal string CreateUser;
    internal int? ChangeDate;
    internal string ChangeUser;
    internal bool IsActive;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public CacheNode()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public CacheNode(int id, string code, int? parentid, string descriptionValue, bool active)
    {
        this.id = id;
        this.code = code;
        this.parentid = parentid;
        this.descriptionValue = descriptionValue;
        this.active = active;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Returns the code.
    /// </summary>
    public string GetCode()
    {
        return this.code;
    }
}
