using System;

/// <summary>
/// 項目情報
/// </summary>
internal sealed class Item : NodeBase
{
    /// <summary>
    /// 有効フラグ
    /// </summary>
    internal bool active;

    /// <summary>
    /// コード
    /// </summary>
    internal string code;

    /// <summary>
    /// 番号
    /// </summary>
    internal int number;

    /// <summary>
    /// 名称
    /// </summary>
    internal string label;

    /// <summary>
    /// 上位の項目ID
    /// </summary>
    internal System.Nullable<int> parentId;

    /// <summary>
    /// 備考
    /// </summary>
    internal string note;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public Item()
    { }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="active"></param>
    /// <param name="code"></param>
    /// <param name="number"></param>
    /// <param name="label"></param>
    /// <param name="parentId"></param>
    /// <param name="note"></param>
    public Item(
        bool active,
        string code,
        int number,
        string label,
        int? parentId,
        string note)
    {
        // The parent ID is null for a top-level item.
        this.active = active;
        this.code = code;
        this.number = number;
        this.label = label;
        this.parentId = parentId;
        this.note = note;
    }

    /// <summary>
    /// 有効フラグ
    /// </summary>
    /// <returns></returns>
    public bool GetActive()
    {
        return active;
    }

    /// <summary>
    /// コード
    /// </summary>
    /// <returns></returns>
    public string GetCode()
    {
        return code;
    }

    /// <summary>
    /// 番号
    /// </summary>
    /// <returns></returns>
    public int GetNumber()
    {
        return number;
    }

    /// <summary>
    /// 名称
    /// </summary>
    /// <returns></returns>
    public string GetLabel()
    {
        return label;
    }

    /// <summary>
    /// 上位の項目ID
    /// </summary>
    /// <returns></returns>
    public int? GetParentId()
    {
        return parentId;
    }

    /// <summary>
    /// 備考
    /// </summary>
    /// <returns></returns>
    public string GetNote()
    {
        return note;
    }
}
