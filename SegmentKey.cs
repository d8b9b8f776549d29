/*
 * Pairs an index with a flag and compares by value, so equal pairs act as the same key.
 */
using System;

internal sealed class SegmentKey : EmptyHolder
{
    private Boolean _flag;
    private Int32 _index = -1;

    public SegmentKey(Int32 index, Boolean flag)
    {
        _index = index;
        _flag = flag;
    }

    public Int32 GetIndex()
    {
        return _index;
    }

    public Boolean GetFlag()
    {
        return _flag;
    }

    public override Boolean Equals(Object obj)
    {
        if (obj == null)
            return false;

        SegmentKey other = obj as SegmentKey;

        if (other == null)
            return false;

        if (Object.ReferenceEquals(other, this))
            return true;

        return _index == other._index && _flag == other._flag;
    }

    public override Int32 GetHashCode()
    {
        Int32 flagPart = 0;

        if (_flag)
            flagPart = 100;

        // Equal keys hash alike because both fields feed the sum. For example, index 5 with flag
        // true gives 5 + 100 + 230000000 = 230000105. That is the same hash as index 105 with flag
        // false, which Equals still tells apart.
        return (_index + flagPart + 230000000).GetHashCode();
    }
}
