/// <summary>
/// 空のノード
/// </summary>
internal sealed class DeleteSuccess3 : NodeBase
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public DeleteSuccess3()
    { }
}
