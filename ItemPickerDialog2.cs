/*
 * Modal dialog that lists catalog columns as checkboxes, all checked at first, and returns the
 * kinds the user leaves checked when confirming with the print button.
 */
#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014

using System.Windows.Forms;

public sealed class ItemPickerDialog2 : Form
{
  #region components

  private System.ComponentModel.IContainer components;

  #endregion components
  #region promptLabel

  private Label
  promptLabel;

  #endregion promptLabel
  #region cancelButton

  private Button
  cancelButton;

  #endregion cancelButton
  #region printButton

  private Button
  printButton;

  #endregion printButton
  #region columnList

  private CheckedListBox
  columnList;

  #endregion columnList

  public ItemPickerDialog2()
  {
    InitializeComponent();
  }

  #region SelectItems

  /// <summary>
  /// Returns an empty array for null or empty input without showing the form, and also when the
  /// dialog closes with anything but OK, such as the cancel button or the window's close box.
  /// Otherwise it returns the column of each checked label in list order: for three kinds with the
  /// second unchecked, the result has two entries.
  /// </summary>
  public static CatalogKind[] SelectItems(CatalogKind[] kinds)
  {
    var result = new System.Collections.Generic.List<CatalogKind>();

    if (
      kinds == null
      ||
      kinds.Length == 0
      )
    {
      return result.ToArray();
    }

    using
    (
      var dialog = new ItemPickerDialog2()
    )
    {
      foreach (var label in ColumnLabel.CreateLabels(kinds))
      {
        dialog.columnList.Items.Add(label, true);
      }

      if (DialogResult.OK != dialog.ShowDialog())
      {
        return result.ToArray();
      }

      foreach (ColumnLabel checkedLabel in dialog.columnList.CheckedItems)
      {
        result.Add(checkedLabel.GetColumn());
      }
    }

    return result.ToArray();
  }

  #endregion SelectItems
  protected override void Dispose(bool disposing)
  {
    if
    (
      disposing
      &&
      components != null
    )
    {
      components.Dispose();
    }

    base.Dispose(disposing);
  }

  #region InitializeComponent

  /// <summary>
  /// Builds the controls; both buttons are anchored bottom-right so they stay in the corner on
  /// resize, and each sets DialogResult before Close so SelectItems can tell confirm from cancel.
  /// </summary>
  private void InitializeComponent()
  {
    var
    resources =
    new System.ComponentModel.ComponentResourceManager(typeof(ItemPickerDialog2));

    promptLabel =
    new Label();

    cancelButton =
    new Button();

    printButton =
    new Button();

    columnList =
    new CheckedListBox();

    SuspendLayout();

    #region promptLabel
    
    promptLabel.AutoSize = true;
    promptLabel.Location = new System.Drawing.Point(12, 9);
    promptLabel.Name = "label1";
    promptLabel.Size = new System.Drawing.Size(223, 13);
    promptLabel.TabIndex = 0;
    promptLabel.Text = "Выводить результат в виде таблицы по следующим колонкам:";

    #endregion promptLabel
    #region cancelButton
    
    cancelButton.Anchor
    =
    ((System.Windows.Forms.AnchorStyles)(
    System.Windows.Forms.AnchorStyles.Bottom
    |
    System.Windows.Forms.AnchorStyles.Right));

    cancelButton.Location
    =
    new System.Drawing.Point(288, 141);

    cancelButton.Name = "mmHide";
    cancelButton.Size = new System.Drawing.Size(75, 23);
    cancelButton.TabIndex = 2;
    cancelButton.Text = "Отмена";

    cancelButton.UseVisualStyleBackColor = true;

    cancelButton.Click += ((o, e) =>
    {
      DialogResult = System.Windows.Forms.DialogResult.Cancel;

      Close();
    });

    #endregion cancelButton
    #region printButton

    printButton.Anchor
    =
    ((System.Windows.Forms.AnchorStyles)(
    System.Windows.Forms.AnchorStyles.Bottom
    |
    System.Windows.Forms.AnchorStyles.Right));

    printButton.Location = new System.Drawing.Point(179, 141);
    printButton.Name = "mmOk";
    printButton.Size = new System.Drawing.Size(103, 23);
    printButton.TabIndex = 3;
    printButton.Text = "Печать таблицы";
    printButton.UseVisualStyleBackColor = true;

    printButton.Click += ((o, e) =>
    {
      DialogResult = System.Windows.Forms.DialogResult.OK;

      Close();
    });

    #endregion printButton
    #region columnList

    columnList.FormattingEnabled = true;
    columnList.Location = new System.Drawing.Point(15, 35);
    columnList.Name = "clbColumnList";
    columnList.Size = new System.Drawing.Size(348, 94);
    columnList.TabIndex = 4;

    #endregion columnList

    AutoScaleDimensions
    =
    new System.Drawing.SizeF(6F, 13F);

    AutoScaleMode
    =
    System.Windows.Forms.AutoScaleMode.Font;

    ClientSize
    =
    new System.Drawing.Size(375, 176);

    this.Controls.Add(columnList);
    this.Controls.Add(printButton);
    this.Controls.Add(cancelButton);
    this.Controls.Add(promptLabel);

    FormBorderStyle
    =
    System.Windows.Forms.FormBorderStyle.FixedDialog;

    Icon
    =
    ((System.Drawing.Icon)
    (resources.GetObject("$this.Icon")));

    MaximizeBox = false;
    MinimizeBox = false;
    Name = "TableResultOutputColumnSelect";
    Text = "Печать результата";
    ResumeLayout(false);
    PerformLayout();
  }

  #endregion InitializeComponent
}
