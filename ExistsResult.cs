using System;

/// <summary>
/// 存在確認の結果
/// </summary>
internal sealed class ExistsResult : ResultBase
{
    /// <summary>
    /// 確認結果
    /// </summary>
    private bool flag;

    /// <summary>
    /// 処理失敗の情報セットするコンストラクタ
    /// </summary>
    /// <param name="code"></param>
    /// <param name="nete"></param>
    public ExistsResult(DatabaseErrorCode code, Exception nete) :
        base(code, nete)
    { }

    /// <summary>
    /// 確認結果と処理失敗の情報セットするコンストラクタ
    /// </summary>
    /// <param name="flag"></param>
    /// <param name="code"></param>
    /// <param name="nete"></param>
    public ExistsResult(bool flag, DatabaseErrorCode code, Exception nete) :
        base(code, nete)
    { this.flag = flag; }

    /// <summary>
    /// 処理成功と確認結果のコンストラクタ
    /// </summary>
    /// <param name="flag"></param>
    public ExistsResult(bool flag) :
        base(DatabaseErrorCode.NoError, null)
    { this.flag = flag; }

    /// <summary>
    /// 確認結果
    /// </summary>
    /// <returns></returns>
    public bool GetFlag()
    {
        return flag;
    }

    public override AccessPermission GetOperation()
    {
        // Permission and view settings differ from CreateResult3: single view with view
        // permission.
        return AccessPermission.FMAView;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.FMAView;
    }

    /// <summary>
    /// The boolean result is boxed as the result value, and is false in the failure-only
    /// constructor.
    /// </summary>
    public override object GetData()
    {
        return flag;
    }
}
