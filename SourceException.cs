/*
 * Defines two types. TimeoutPolicy is a SaltedKey whose KeyOffset is fixed at 240000000.
 * SourceException is a result that records a location in a DataSource (title, path, line, column,
 * offset and length) and reports internal operation and scope, single view mode and no data.
 */
using System;

/// <summary>
/// Политика ожидания
/// </summary>
internal sealed class TimeoutPolicy : SaltedKey
{
    public TimeoutPolicy(int value) : base(value)
    {
    }

    public override int KeyOffset()
    {
        // The offset is a constant and does not depend on the value passed to the constructor.
        return 240000000;
    }
}

/// <summary>
/// Результат с указанием места в источнике
/// </summary>
internal sealed class SourceException : ResultBase
{
    private DataSource source;
    private string title;
    private string path;
    private int line;
    private int column;
    private int offset;
    private int length;

    /// <summary>
    /// The error form leaves every location field at its default: null source, title and path, and
    /// zero for the numbers.
    /// </summary>
    public SourceException(DatabaseErrorCode code, Exception exception) : base(code, exception)
    {
    }

    /// <summary>
    /// Records NoError. The parameter order puts line and column before path, which differs from
    /// the field order.
    /// </summary>
    public SourceException(DataSource source, string title, int line, int column, string path, int offset, int length) : base(DatabaseErrorCode.NoError, null)
    {
        this.source = source;
        this.title = title;
        this.line = line;
        this.column = column;
        this.path = path;
        this.offset = offset;
        this.length = length;
    }

    public DataSource GetSource()
    {
        return source;
    }

    public string GetTitle()
    {
        return title;
    }

    public int GetLine()
    {
        return line;
    }

    public int GetColumn()
    {
        return column;
    }

    public string GetPath()
    {
        return path;
    }

    public int GetOffset()
    {
        return offset;
    }

    public int GetLength()
    {
        return length;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.Iternal;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }

    public override object GetData()
    {
        // The location is available only through the getters; GetData returns null.
        return null;
    }
}
