/// <summary>
/// Result codes for database operations, one per failure kind, numbered contiguously from 0 through
/// 20 so each maps to a stable integer.
/// </summary>
enum DatabaseErrorCode
{
    /// <summary>
    /// NoError is 0, so a default-initialized code reads as success.
    /// </summary>
    NoError = 0
    , UnexpectedError = 1
    , OpenConnectionError = 2
    , CloseConnectionError = 3
    , GetDataReaderError = 4
    , UpdateError = 5
    , InsertError = 6
    , DeleteError = 7
    , GetIdentityError = 8
    , NoDataLoadedError = 9
    , DeletedRecordHaveReferenced = 10
    , DuplicateUniqueKeyExpectedError = 11
    , DataBaseFileNotFound = 12
    , CommitTransactionError = 13
    , RollbackTransactionError = 14
    , RequestError = 15
    , VersionDefinitionError = 16
    , DBNewerThanProgram = 17
    , ExecuteNonQueryError = 18
    , DecimalOperationOverflow = 19
    , UpdateDBEngineError = 20
}
