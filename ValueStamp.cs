/// <summary>
/// Holds an integer amount, a timestamp and a flag, set by the constructor or left at their
/// defaults, exposes them through getters, and reports its record kind as TransactionSheetIO.
/// </summary>
internal sealed class ValueStamp : FlagRecordBase
{
    internal int amount;

    internal System.DateTime stamp;

    internal bool flag;

    public ValueStamp()
    {
    }

    public ValueStamp(int amount, System.DateTime stamp, bool flag)
    {
        this.amount = amount;
        this.stamp = stamp;
        this.flag = flag;
    }

    public int GetAmount()
    {
        return amount;
    }

    public System.DateTime GetStamp()
    {
        return stamp;
    }

    public bool GetFlag()
    {
        return flag;
    }

    public override RecordKind GetRecordKind()
    {
        return RecordKind.TransactionSheetIO;
    }
}
