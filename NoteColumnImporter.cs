/// <summary>
/// Reads the line's note.
/// </summary>
internal sealed class NoteColumnImporter : ColumnImporter
{
    public NoteColumnImporter(int position, DetailRecord options) : base(position, options)
    {
    }

    public override string Apply(OrderLine line, string[] fields)
    {
        line.Note = GetField(fields);
        return null;
    }
}
