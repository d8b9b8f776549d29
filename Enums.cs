/// <summary>
/// Status and option codes given as int enums with every value written out, so each name keeps its
/// number if members are reordered. ResultCode reports how an operation ended: 0 is Success and
/// every other value names one particular failure.
/// </summary>
public enum ResultCode : int
{
    Success = 0,
    DBAccessError = 1,
    NoRightsForOperation = 2,
    RecordBlocked = 3,
    DeletedRecordHaveReferenced = 4,
    DuplicateUniqueKey = 5,
    NoDataLoaded = 6,
    NoUserOrPassword = 7,
    ThisUserAlreadyLoggined = 8,
    CantLoginMoreThatUsers = 9,
    UserNotConnected = 10,
    NoLockError = 11,
    RecursiveDependencyFound = 12,
    RecordCanBeBusy = 13,
    NetError = 14,
    NotSupportedInNetVersion = 15,
    NotSupportedInLocalVersion = 16,
    InvalidResponse = 17,
    InvalidRequest = 18,
    NoLicence = 19,
    SpecialError = 20,
    OneCConnectionError = 21,
    UnforeseenBranch = 22,
    OperationNotImplemented = 23,
    DecimalOperationOverflow = 24,
}

/// <summary>
/// Numbering starts at 1, so 0 matches no import field, and the default value of this enum is not a
/// real field. Fields are grouped by their prefix: Account, Budget, Contractor, FMA, FRC and
/// Project.
/// </summary>
public enum ImportField : int
{
    AccountName = 1,
    AccountBank = 2,
    AccountSettlement = 3,
    AccountCorrespondent = 4,
    AccountIsDefault = 5,
    AccountComment = 6,
    AccountBIK = 7,
    BudgetName = 8,
    BudgetComment = 9,
    ContractorName = 10,
    ContractorFullName = 11,
    ContractorINN = 12,
    ContractorKPP = 13,
    ContractorAddress = 14,
    ContractorBank = 15,
    ContractorBIK = 16,
    ContractorSettlementAccount = 17,
    ContractorCorrespondentAccount = 18,
    ContractorInHolding = 19,
    ContractorComment = 20,
    FMAName = 21,
    FMACode = 22,
    FMAFRC = 23,
    FMABudget = 24,
    FMADirection = 25,
    FMAComment = 26,
    FRCName = 27,
    FRCCode = 28,
    FRCRespPerson = 29,
    FRCComment = 30,
    ProjectName = 31,
    ProjectContractor = 32,
    ProjectComment = 33,
}

/// <summary>
/// SelectAll is 0, so it is the default. The other four pair an in-holding or not-in-holding choice
/// with an optional OrEmpty variant.
/// </summary>
public enum SelectionMode : int
{
    SelectAll = 0,
    SelectInHolding = 1,
    SelectNotInHolding = 2,
    SelectInHoldingOrEmpty = 3,
    SelectNotInHoldingOrEmpty = 4,
}

public enum ViewMode2 : int
{
    Single = 0,
    Table = 1,
}

/// <summary>
/// Names the text encodings available for reading or writing; UTF8 is 0 and is therefore the
/// default.
/// </summary>
public enum CodePage : int
{
    UTF8 = 0,
    KOI8R = 1,
    CP855 = 2,
    WIN1251 = 3,
    CP866 = 4,
    UTF16 = 5,
    UTF32 = 6,
}
