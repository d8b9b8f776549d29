/// <summary>
/// One configured column of an entry import file: reads its field of a line into an OrderLine.
/// Positions are 1-based, as the import profile (DetailRecord) stores them.
/// </summary>
internal abstract class ColumnImporter
{
    private int position;

    /// <summary>
    /// The profile is passed with the position as the import builds each column from it.
    /// </summary>
    protected ColumnImporter(int position, DetailRecord options)
    {
        this.position = position;
    }

    /// <summary>
    /// Returns the field of this column; the caller has checked that the line is long enough.
    /// </summary>
    protected string GetField(string[] fields)
    {
        return fields[this.position - 1];
    }

    /// <summary>
    /// Fills the line from the field; returns null, or an error message whose {0} takes the line
    /// number.
    /// </summary>
    public abstract string Apply(OrderLine line, string[] fields);
}
