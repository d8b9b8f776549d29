/// <summary>
/// Holds an index with start and end EditMode2 values as a NodeBase; Index stays -1 unless the
/// three-argument constructor sets it.
/// </summary>
internal sealed class SlotRange : NodeBase
{
    internal EditMode2 Start;
    internal EditMode2 End;
    internal int Index = -1;

    public SlotRange()
    {
    }

    public SlotRange(int index, EditMode2 start, EditMode2 end)
    {
        Index = index;
        Start = start;
        End = end;
    }

    public int GetIndex()
    {
        return Index;
    }

    public EditMode2 GetStart()
    {
        return Start;
    }

    public EditMode2 GetEnd()
    {
        return End;
    }
}
