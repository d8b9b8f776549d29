using System.Windows.Forms;

/// <summary>
/// 名称の表示コラム
/// </summary>
internal sealed class NameColumn :
    DataGridViewTextBoxColumn
{
    /// <summary>
    /// アイコンイメージ
    /// </summary>
    internal System.Drawing.Image image;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public NameColumn()
    {
        // Every cell in this column is created from this template.
        this.CellTemplate = new TreeIndentCell();
    }

    /// <summary>
    /// セルの複写
    /// </summary>
    /// <returns></returns>
    public override object Clone()
    {
        // DataGridView clones columns internally, so the image field must be copied by hand or
        // clones lose their icon.
        NameColumn clonedColumn = (NameColumn)base.Clone();
        clonedColumn.image = this.image;
        return clonedColumn;
    }

    /// <summary>
    /// アイコンイメージ
    /// </summary>
    /// <returns></returns>
    public System.Drawing.Image GetImage()
    {
        return this.image;
    }

    /// <summary>
    /// アイコンイメージの登録
    /// </summary>
    /// <param name="image"></param>
    public void SetImage(System.Drawing.Image image)
    {
        this.image = image;
    }
}
