/// <summary>
/// Holds ten independent arrays of records: secondary and primary audit entries, sort options, flag
/// items, audit records, enabled options, validation rules, value stamps, timed id lists and flag
/// triples. Each array has a plain getter and setter that pass the reference straight through
/// without copying. Changing an element of a returned array therefore changes what the container
/// holds, and a setter replaces the whole set. The only constructor assigns nothing, so every array
/// starts null and stays null until its setter runs. Readers must allow for null on any set that
/// was never filled, and no setter checks what it receives.
/// </summary>
internal sealed class ScheduleData
{
    internal AuditEntry2[] secondaryAuditEntries;
    internal SortOptions[] sortOptions;
    internal AuditEntry[] auditEntries;
    internal FlagItem[] flagItems;
    internal AuditRecord[] auditRecords;
    internal EnabledOption[] enabledOptions;
    internal ValidationRule[] validationRules;
    internal ValueStamp[] valueStamps;
    internal TimedIdListRecord[] timedIdLists;
    internal FlagTriple[] flagTriples;

    public ScheduleData()
    {
    }

    public AuditEntry2[] GetSecondaryAuditEntries()
    {
        return secondaryAuditEntries;
    }

    public void SetSecondaryAuditEntries(AuditEntry2[] value)
    {
        secondaryAuditEntries = value;
    }

    public SortOptions[] GetSortOptions()
    {
        return sortOptions;
    }

    public void SetSortOptions(SortOptions[] value)
    {
        sortOptions = value;
    }

    public AuditEntry[] GetAuditEntries()
    {
        return auditEntries;
    }

    public void SetAuditEntries(AuditEntry[] value)
    {
        auditEntries = value;
    }

    public FlagItem[] GetFlagItems()
    {
        return flagItems;
    }

    public void SetFlagItems(FlagItem[] value)
    {
        flagItems = value;
    }

    public AuditRecord[] GetAuditRecords()
    {
        return auditRecords;
    }

    public void SetAuditRecords(AuditRecord[] value)
    {
        auditRecords = value;
    }

    public EnabledOption[] GetEnabledOptions()
    {
        return enabledOptions;
    }

    public void SetEnabledOptions(EnabledOption[] value)
    {
        enabledOptions = value;
    }

    public ValidationRule[] GetValidationRules()
    {
        return validationRules;
    }

    public void SetValidationRules(ValidationRule[] value)
    {
        validationRules = value;
    }

    public ValueStamp[] GetValueStamps()
    {
        return valueStamps;
    }

    public void SetValueStamps(ValueStamp[] value)
    {
        valueStamps = value;
    }

    public TimedIdListRecord[] GetTimedIdLists()
    {
        return timedIdLists;
    }

    public void SetTimedIdLists(TimedIdListRecord[] value)
    {
        timedIdLists = value;
    }

    public FlagTriple[] GetFlagTriples()
    {
        return flagTriples;
    }

    public void SetFlagTriples(FlagTriple[] value)
    {
        flagTriples = value;
    }
}
