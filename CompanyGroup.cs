/// <summary>
/// IDを保持するノード
/// </summary>
internal sealed class CompanyGroup : NodeBase
{
    /// <summary>
    /// ID
    /// </summary>
    internal int fma_id;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CompanyGroup()
    { }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="fma_id"></param>
    public CompanyGroup(int fma_id)
    {
        // This value is returned unchanged by GetValue.
        this.fma_id = fma_id;
    }

    /// <summary>
    /// ID
    /// </summary>
    /// <returns></returns>
    public int GetValue()
    {
        return fma_id;
    }
}
