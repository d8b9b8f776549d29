/// <summary>
/// Reference to a contact record by its id; TypedValueField carries it.
/// </summary>
internal sealed class Memo
{
    internal int Id;

    /// <summary>
    /// Creates an empty reference; the reader sets the id.
    /// </summary>
    public Memo()
    {
    }

    /// <summary>
    /// Creates a reference to the record with this id.
    /// </summary>
    public Memo(int id)
    {
        this.Id = id;
    }

    /// <summary>
    /// Returns the id of the referenced record.
    /// </summary>
    public int GetId()
    {
        return this.Id;
    }
}
