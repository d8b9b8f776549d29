/// <summary>
/// A configuration record.
/// </summary>
internal sealed class ConfigurationRecord : NodeBase
{
    /// <summary>
    /// The indicating whether the record is enabled.
    /// </summary>
    internal bool Enabled;

    /// <summary>
    /// The caption.
    /// </summary>
    internal string Caption;

    /// <summary>
    /// The rank.
    /// </summary>
    internal int Rank;

    /// <summary>
    /// The note.
    /// </summary>
    internal string Note;

    /// <summary>
    /// The limit.
    /// </summary>
    internal System.Nullable<int> Limit;

    /// <summary>
    /// The tag.
    /// </summary>
    internal string Tag;

    /// <summary>
    /// The description.
    /// </summary>
    internal string Description;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationRecord"/> class.
    /// </summary>
    public ConfigurationRecord()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationRecord"/> class.
    /// </summary>
    /// <param name="enabled">The indicating whether the record is enabled.</param>
    /// <param name="caption">The caption.</param>
    /// <param name="rank">The rank.</param>
    /// <param name="note">The note.</param>
    /// <param name="limit">The limit.</param>
    /// <param name="tag">The tag.</param>
    /// <param name="description">The description.</param>
    public ConfigurationRecord(bool enabled, string caption, int rank, string note, System.Nullable<int> limit, string tag, string description)
    {
        // Every field is stored as given with no checks; Limit may be null, and null strings stay
        // null.
        this.Enabled = enabled;
        this.Caption = caption;
        this.Rank = rank;
        this.Note = note;
        this.Limit = limit;
        this.Tag = tag;
        this.Description = description;
    }

    /// <summary>
    /// Indicates whether the record is enabled.
    /// </summary>
    /// <returns>Returns true if the record is enabled otherwise false.</returns>
    public bool GetEnabled()
    {
        return this.Enabled;
    }

    /// <summary>
    /// Returns the caption.
    /// </summary>
    /// <returns>Returns the caption.</returns>
    public string GetCaption()
    {
        return this.Caption;
    }

    /// <summary>
    /// Returns the rank.
    /// </summary>
    /// <returns>Returns the rank.</returns>
    public int GetRank()
    {
        return this.Rank;
    }

    /// <summary>
    /// Returns the note.
    /// </summary>
    /// <returns>Returns the note.</returns>
    public string GetNote()
    {
        return this.Note;
    }

    /// <summary>
    /// Returns the limit.
    /// </summary>
    /// <returns>Returns the limit.</returns>
    public System.Nullable<int> GetLimit()
    {
        return this.Limit;
    }

    /// <summary>
    /// Returns the tag.
    /// </summary>
    /// <returns>Returns the tag.</returns>
    public string GetTag()
    {
        return this.Tag;
    }

    /// <summary>
    /// Returns the description.
    /// </summary>
    /// <returns>Returns the description.</returns>
    public string GetDescription()
    {
        return this.Description;
    }
}
