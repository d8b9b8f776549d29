/// <summary>
/// Stores one bool flag and identifies itself as the EnabledOption record kind; the parameterless
/// constructor leaves the flag false.
/// </summary>
internal sealed class EnabledOption : FlagRecordBase
{
    internal bool Enabled;

    public EnabledOption()
    {
    }

    public EnabledOption(bool enabled)
    {
        this.Enabled = enabled;
    }

    public bool IsEnabled()
    {
        return this.Enabled;
    }

    public override RecordKind GetRecordKind()
    {
        return RecordKind.EnabledOption;
    }
}
