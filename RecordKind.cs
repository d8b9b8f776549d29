/// <summary>
/// Kind of a record carried in a schedule message.
/// </summary>
internal enum RecordKind
{
    EnabledOption = 0,
    IdList = 1,
    HostMessageClientUpdateAdminFee = 2,
    TransactionSheetIO = 3,
    StateError = 4,
    ValidationRule = 5,
    AuditEntry = 6,
    AuditEntry2 = 7,
    FlagItem = 8,
    AuditRecord = 9,
}
