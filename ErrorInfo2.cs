/// <summary>
/// IDを保持するノード
/// </summary>
internal sealed class ErrorInfo2 : NodeBase
{
    /// <summary>
    /// ID
    /// </summary>
    internal int map_id;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ErrorInfo2()
    { }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="map_id"></param>
    public ErrorInfo2(int map_id)
    {
        // This value is returned unchanged by GetValue.
        this.map_id = map_id;
    }

    /// <summary>
    /// ID
    /// </summary>
    /// <returns></returns>
    public int GetValue()
    {
        return map_id;
    }
}
