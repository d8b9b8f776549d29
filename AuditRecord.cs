/// <summary>
/// Change message without fields; only its presence is sent.
/// </summary>
internal sealed class AuditRecord : FlagRecordBase
{
    /// <summary>
    /// Creates the message.
    /// </summary>
    public AuditRecord()
    {
    }

    public override RecordKind GetRecordKind()
    {
        return RecordKind.AuditRecord;
    }
}
