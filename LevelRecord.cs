/// <summary>
/// A NodeBase that carries one integer, set by the one-argument constructor and read through
/// GetLevel.
/// </summary>
internal sealed class LevelRecord : NodeBase
{
    internal int Level;

    public LevelRecord()
        : base()
    { }

    public LevelRecord(int cashflowCount)
    {
        this.Level = cashflowCount;
    }

    public int GetLevel()
    {
        return this.Level;
    }
}
