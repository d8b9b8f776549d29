/*
 * Carries the outcome of an operation as a ResultBase. The error code and exception go to the base
 * class, and a RangeKey array can be attached to either a failure or a success, where success
 * means code NoError and a null exception. GetErrors returns the same array reference that was
 * passed in, or null after the two-argument constructor.
 */
using System;

/// <summary>
/// 処理結果
/// </summary>
internal sealed class CreateResult3 : ResultBase
{
    /// <summary>
    /// 結果情報
    /// </summary>
    private RangeKey[] errors;

    /// <summary>
    /// 処理失敗の情報セットするコンストラクタ
    /// </summary>
    /// <param name="code"></param>
    /// <param name="nete"></param>
    public CreateResult3(DatabaseErrorCode code, Exception nete) :
        base(code, nete)
    { }

    /// <summary>
    /// 処理失敗の情報セットするコンストラクタ
    /// </summary>
    /// <param name="code"></param>
    /// <param name="nete"></param>
    /// <param name="errors"></param>
    public CreateResult3(DatabaseErrorCode code, Exception nete, RangeKey[] errors) :
        base(code, nete)
    { this.errors = errors; }

    /// <summary>
    /// 処理成功と取得情報のコンストラクタ
    /// </summary>
    public CreateResult3(RangeKey[] errors) :
        base(DatabaseErrorCode.NoError, null)
    { this.errors = errors; }

    /// <summary>
    /// 結果情報
    /// </summary>
    public RangeKey[] GetErrors() { return errors; }

    public override object GetData()
    {
        return null;
    }

    public override object[] GetParameters()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.Iternal;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }

    /// <summary>
    /// Returns false in every case, so any failure held here is reported as unexpected.
    /// </summary>
    public override bool IsExpectedError()
    {
        return false;
    }
}
