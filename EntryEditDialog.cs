/*
 * A modal form for entering one line item: name, category, summary, contractor, unit price,
 * quantity, a computed amount, payer, project and note. Callers use ShowNewEntry or
 * ShowExistingEntry. Each one fills the initial-value fields, calls InitializeInputs to copy them
 * into the controls, and runs ShowDialog. On OK, it turns the controls' contents into an
 * EntryResult through CreateResult. The unit price and quantity boxes filter keystrokes in KeyDown
 * and KeyPress, keep focus while their text fails to parse, and trigger Recalculate once
 * validated. OK closes the dialog only when ValidateInputs passes, and CreateResult depends on
 * that when it reads the category and payer ids with .Value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// 内訳登録入力ダイアログ
/// </summary>
public sealed class EntryEditDialog : Form
{
    #region メンバ変数

    /// <summary>
    /// 選択欄を有効にするか
    /// </summary>
    private bool _isCategoryEditable = true;

    /// <summary>
    /// Set by the Show methods and read only by InitializeInputs, which copies it into the payer
    /// picker.
    /// </summary>
    private int _initialPayerId;

    private string _initialPayerName;

    /// <summary>
    /// Passed to the category lookup when the picker's browse is requested; ShowExistingEntry sets
    /// it to null.
    /// </summary>
    private ItemPredicate _categoryFilter;

    /// <summary>
    /// Null for a new entry, so the category must be chosen in the dialog before ValidateInputs
    /// lets OK through.
    /// </summary>
    private int? _initialCategoryId;

    private string _initialCategoryName;

    /// <summary>
    /// 発生日
    /// </summary>
    private DateTime _entryDate;

    /// <summary>
    /// キー入力チェックを行わないフラグ
    /// </summary>
    private bool _skipKeyCheck = true;

    /// <summary>
    /// コンテナ
    /// </summary>
    private System.ComponentModel.IContainer components;

    private TextBox _nameTextBox;

    private Label _nameLabel;

    private Label _categoryLabel;

    private ValuePicker _categoryPicker;

    private Label _summaryLabel;

    private TextBox _summaryTextBox;

    private Label _contractorLabel;

    private ValuePicker _contractorPicker;

    /// <summary>
    /// 単価ラベル
    /// </summary>
    private Label _unitPriceLabel;

    /// <summary>
    /// 単価入力ボックス
    /// </summary>
    private TextBox _unitPriceTextBox;

    /// <summary>
    /// 数量ラベル
    /// </summary>
    private Label _quantityLabel;

    /// <summary>
    /// 数量入力ボックス
    /// </summary>
    private TextBox _quantityTextBox;

    /// <summary>
    /// 金額ラベル
    /// </summary>
    private Label _amountLabel;

    /// <summary>
    /// 金額入力ボックス
    /// </summary>
    private TextBox _amountTextBox;

    private Label _payerLabel;

    private ValuePicker _payerPicker;

    private Label _projectLabel;

    private ValuePicker _projectPicker;

    private Label _noteLabel;

    private TextBox _noteTextBox;

    /// <summary>
    /// 取消ボタン
    /// </summary>
    private Button _cancelButton;

    /// <summary>
    /// 登録ボタン
    /// </summary>
    private Button _okButton;
    #endregion

    #region コンストラクタ・デストラクタ・Dispose

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public EntryEditDialog()
    {
        // AlignControls reads the labels and inputs, so it must run after InitializeComponent has
        // created them.
        InitializeComponent();

        AlignControls();
    }

    /// <summary>
    /// 自動整列
    /// </summary>
    private void AlignControls()
    {
        //コントロールを自動整列
        SuspendLayout();

        // Each binding pairs a caption with its input so ControlLayout can line the captions up
        // against their inputs.
        ControlLayout.AlignLabels(new ControlBinding[]
            {
                CreateBinding(_nameLabel, _nameTextBox),
                CreateBinding(_categoryLabel, _categoryPicker),
                CreateBinding(_summaryLabel, _summaryTextBox),
                CreateBinding(_contractorLabel, _contractorPicker),
                CreateBinding(_unitPriceLabel, _unitPriceTextBox),
                CreateBinding(_quantityLabel, _quantityTextBox),
                CreateBinding(_amountLabel, _amountTextBox),
                CreateBinding(_payerLabel, _payerPicker),
                CreateBinding(_projectLabel, _projectPicker),
                CreateBinding(_noteLabel, _noteTextBox),
            });

        // Passing true makes the layout suspended above run at once instead of waiting for the
        // next layout request.
        ResumeLayout(true);
    }

    /// <summary>
    /// ラベルと入力コントロールの組を作成する
    /// </summary>
    private static ControlBinding CreateBinding(Label label, Control control)
    {
        ControlBinding binding = new ControlBinding();
        binding.SetLabel(label);
        binding.SetControl(control);
        return binding;
    }

    /// <summary>
    /// Dispose
    /// </summary>
    /// <param name="disposing">マネージオブジェクトの解放をする場合にtrue</param>
    protected override void Dispose(bool disposing)
    {
        // components is disposed only on the disposing path, and base.Dispose still runs in both
        // cases.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion

    #region イベントハンドラ
    /// <summary>
    /// キャンセルボタン押下時
    /// </summary>
    private void OnCancelClick(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    /// <summary>
    /// OKボタン押下時
    /// </summary>
    private void OnOkClick(object sender, EventArgs e)
    {
        // On a failed check the dialog stays open with its result unchanged; the failing check has
        // already shown its own message.
        if (!ValidateInputs()) return;

        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// フォーム読み込み時
    /// </summary>
    private void OnFormLoad(object sender, EventArgs e)
    {
        // Puts the caret in the name box when the form first appears, whatever the tab order would
        // otherwise pick.
        ActiveControl = _nameTextBox;
    }

    /// <summary>
    /// 数値入力ボックスのKeyDown時
    /// </summary>
    private void OnNumberKeyDown(object sender, KeyEventArgs e)
    {
        // KeyDown fires before KeyPress for the same key, so this flag tells the next KeyPress
        // whether to skip filtering; keys that AppContext.IsControlKey accepts are let through.
        _skipKeyCheck = AppContext.IsControlKey(e);
    }

    /// <summary>
    /// 数値入力ボックスのKeyPress時
    /// </summary>
    private void OnNumberKeyPress(object sender, KeyPressEventArgs e)
    {
        if (_skipKeyCheck) return;

        // Setting Handled drops the character, so only characters that IsDecimalChar accepts reach
        // the box.
        if (!AppContext.IsDecimalChar(e.KeyChar)) e.Handled = true;
    }

    /// <summary>
    /// 数値入力ボックスでFocusが離れる際のバリデーションチェックのイベント<br />
    /// TextBoxの入力値が文字列化Decimalが否かを判定する<br />
    /// 文字列化された10進数でない場合、メッセージを表示しフォーカスを移動しない<br />
    /// </summary>
    private void OnNumberValidating(object sender, System.ComponentModel.CancelEventArgs e)
    {
        decimal value = 0;
        // Both the unit price and quantity boxes share this handler, so the box comes from sender.
        TextBox textBox = (TextBox)sender;

        //「単価」「数量」時
        if (!AppContext.TryParseDecimal(textBox.Text, out value))
        {
            AppContext.ShowError(UiText.GetInvalidNumberMessage());
            // Cancelling keeps focus in the box and also stops Validated from firing, so
            // Recalculate only runs after the text has parsed.
            e.Cancel = true;
            return;
        }

        e.Cancel = false;
    }

    /// <summary>
    /// （数値入力ボックスから）Focusが抜けた時に実行。金額を再計算する
    /// </summary>
    private void Recalculate()
    {
        decimal unitPrice = 0;
        AppContext.TryParseDecimal(_unitPriceTextBox.Text, out unitPrice);
        decimal quantity = 0;
        AppContext.TryParseDecimal(_quantityTextBox.Text, out quantity);

        decimal amount = 0;

        //例外チェック
        try
        {
            // Decimal multiplication throws OverflowException when the product is beyond the
            // decimal range, for example 1e20 × 1e10.
            amount = unitPrice * quantity;
        }
        catch (OverflowException)
        {
            AppContext.ShowError(UiText.GetOverflowMessage());
            // After an overflow the boxes keep their typed text and the amount box keeps its
            // previous value.
            return;
        }

        // For example, unit price 1200 and quantity 3 give amount 3600, and all three boxes are
        // rewritten in their display formats.
        SetNumbers(unitPrice, quantity, amount);
    }

    /// <summary>
    /// 数量・単価・金額の確認更新
    /// </summary>
    /// <param name="unitPrice">単価</param>
    /// <param name="quantity">数量</param>
    /// <param name="amount">金額</param>
    private void SetNumbers(decimal unitPrice, decimal quantity, decimal amount)
    {
        // Unit price and quantity share the format from GetNumberFormat(true), while the amount
        // uses the false variant.
        _unitPriceTextBox.Text = unitPrice.ToString(DateComboHelper.GetNumberFormat(true));
        _quantityTextBox.Text = quantity.ToString(DateComboHelper.GetNumberFormat(true));
        _amountTextBox.Text = amount.ToString(DateComboHelper.GetNumberFormat(false));
    }

    /// <summary>
    /// （単価欄から）Focusが抜けた時に実行。
    /// </summary>
    private void OnUnitPriceValidated(object sender, EventArgs e)
    {
        //処理を呼び出す
        Recalculate();
    }

    /// <summary>
    /// （数量欄から）Focusが抜けた時に実行。
    /// </summary>
    private void OnQuantityValidated(object sender, EventArgs e)
    {
        //処理を呼び出す
        Recalculate();
    }
    #endregion

    #region メソッド

    #region レイアウト
    /// <summary>
    /// Creates, places and wires every control. Each picker's browse handler opens a lookup and
    /// acts only when the user confirmed a choice. The category lookup reopens with an error for as
    /// long as the choice is null. A null contractor or project clears that picker. A null payer
    /// shows a not-found error and keeps the current payer.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntryEditDialog));
        this._nameTextBox = new System.Windows.Forms.TextBox();
        this._nameLabel = new System.Windows.Forms.Label();
        this._categoryLabel = new System.Windows.Forms.Label();
        this._categoryPicker = new ValuePicker();
        this._summaryLabel = new System.Windows.Forms.Label();
        this._summaryTextBox = new System.Windows.Forms.TextBox();
        this._contractorLabel = new System.Windows.Forms.Label();
        this._contractorPicker = new ValuePicker();
        this._unitPriceLabel = new System.Windows.Forms.Label();
        this._unitPriceTextBox = new System.Windows.Forms.TextBox();
        this._quantityLabel = new System.Windows.Forms.Label();
        this._quantityTextBox = new System.Windows.Forms.TextBox();
        this._amountLabel = new System.Windows.Forms.Label();
        this._amountTextBox = new System.Windows.Forms.TextBox();
        this._payerLabel = new System.Windows.Forms.Label();
        this._payerPicker = new ValuePicker();
        this._projectLabel = new System.Windows.Forms.Label();
        this._projectPicker = new ValuePicker();
        this._noteLabel = new System.Windows.Forms.Label();
        this._noteTextBox = new System.Windows.Forms.TextBox();
        this._cancelButton = new System.Windows.Forms.Button();
        this._okButton = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // _nameTextBox
        // 
        this._nameTextBox.Location = new System.Drawing.Point(101, 6);
        this._nameTextBox.MaxLength = 100;
        this._nameTextBox.Name = ResourceStore.ResolveString(-415532200);
        this._nameTextBox.Size = new System.Drawing.Size(349, 20);
        this._nameTextBox.TabIndex = 0;
        // 
        // _nameLabel
        // 
        this._nameLabel.AutoSize = true;
        this._nameLabel.Location = new System.Drawing.Point(12, 9);
        this._nameLabel.Name = ResourceStore.ResolveString(-415538653);
        this._nameLabel.Size = new System.Drawing.Size(83, 13);
        this._nameLabel.TabIndex = 1;
        this._nameLabel.Text = UiText.GetNameCaption();
        // 
        // _categoryLabel
        // 
        this._categoryLabel.AutoSize = true;
        this._categoryLabel.Location = new System.Drawing.Point(5, 36);
        this._categoryLabel.Name = ResourceStore.ResolveString(-415538640);
        this._categoryLabel.Size = new System.Drawing.Size(90, 13);
        this._categoryLabel.TabIndex = 2;
        this._categoryLabel.Text = UiText.GetCategoryCaption();
        // 
        // _categoryPicker
        // 
        this._categoryPicker.Location = new System.Drawing.Point(101, 32);
        this._categoryPicker.Name = ResourceStore.ResolveString(-415505051);
        this._categoryPicker.SetSuppressClick(false);
        this._categoryPicker.SetSelectedId(null);
        this._categoryPicker.SetText(string.Empty);
        this._categoryPicker.Size = new System.Drawing.Size(349, 20);
        this._categoryPicker.TabIndex = 3;
        this._categoryPicker.AddBrowseRequested(new System.EventHandler(delegate(object sender, System.EventArgs args)
        {
            bool selected;
            TableDefinition3 category = FmaListForm.ShowRecordDialogWithFilter(_categoryPicker.GetSelectedId(), null, out selected, _categoryFilter);
            if (selected)
            {
                while (category == null)
                {
                    AppContext.ShowError(UiText.GetSelectRequiredMessage());
                    category = FmaListForm.ShowRecordDialogWithFilter(_categoryPicker.GetSelectedId(), null, out selected, _categoryFilter);
                    if (!selected) break;
                }
                if (selected)
                {
                    _categoryPicker.SetSelectedId(category.GetId());
                    _categoryPicker.SetText(category.GetName());
                }
            }
        }));
        // 
        // _summaryLabel
        // 
        this._summaryLabel.AutoSize = true;
        this._summaryLabel.Location = new System.Drawing.Point(44, 61);
        this._summaryLabel.Name = ResourceStore.ResolveString(-415536109);
        this._summaryLabel.Size = new System.Drawing.Size(51, 13);
        this._summaryLabel.TabIndex = 4;
        this._summaryLabel.Text = UiText.GetSummaryCaption();
        // 
        // _summaryTextBox
        // 
        this._summaryTextBox.Location = new System.Drawing.Point(101, 58);
        this._summaryTextBox.MaxLength = 100;
        this._summaryTextBox.Name = ResourceStore.ResolveString(-415505140);
        this._summaryTextBox.Size = new System.Drawing.Size(349, 20);
        this._summaryTextBox.TabIndex = 5;
        // 
        // _contractorLabel
        // 
        this._contractorLabel.AutoSize = true;
        this._contractorLabel.Location = new System.Drawing.Point(30, 87);
        this._contractorLabel.Name = ResourceStore.ResolveString(-415537029);
        this._contractorLabel.Size = new System.Drawing.Size(65, 13);
        this._contractorLabel.TabIndex = 6;
        this._contractorLabel.Text = UiText.GetContractorCaption();
        // 
        // _contractorPicker
        // 
        this._contractorPicker.Location = new System.Drawing.Point(101, 84);
        this._contractorPicker.Name = ResourceStore.ResolveString(-415505126);
        this._contractorPicker.SetSuppressClick(false);
        this._contractorPicker.SetSelectedId(null);
        this._contractorPicker.SetText(string.Empty);
        this._contractorPicker.Size = new System.Drawing.Size(349, 20);
        this._contractorPicker.TabIndex = 7;
        this._contractorPicker.AddBrowseRequested(new System.EventHandler(delegate(object sender, System.EventArgs args)
        {
            bool selected;
            AccountChoice choice = ContractorForm.SelectItem(_contractorPicker.GetSelectedId(), null, out selected);
            if (selected)
            {
                if (choice == null)
                {
                    _contractorPicker.SetSelectedId(null);
                    _contractorPicker.SetText(string.Empty);
                }
                else
                {
                    _contractorPicker.SetSelectedId(choice.GetId());
                    _contractorPicker.SetText(choice.GetName());
                }
            }
        }));
        // 
        // _unitPriceLabel
        // 
        this._unitPriceLabel.AutoSize = true;
        this._unitPriceLabel.Location = new System.Drawing.Point(29, 113);
        this._unitPriceLabel.Name = ResourceStore.ResolveString(-415537119);
        this._unitPriceLabel.Size = new System.Drawing.Size(66, 13);
        this._unitPriceLabel.TabIndex = 8;
        this._unitPriceLabel.Text = UiText.GetUnitPriceCaption();
        // 
        // _unitPriceTextBox
        // 
        this._unitPriceTextBox.Location = new System.Drawing.Point(101, 110);
        this._unitPriceTextBox.Name = ResourceStore.ResolveString(-415505096);
        this._unitPriceTextBox.Size = new System.Drawing.Size(349, 20);
        this._unitPriceTextBox.TabIndex = 9;
        this._unitPriceTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnNumberKeyDown);
        this._unitPriceTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnNumberKeyPress);
        this._unitPriceTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnNumberValidating);
        this._unitPriceTextBox.Validated += new System.EventHandler(this.OnUnitPriceValidated);
        // 
        // _quantityLabel
        // 
        this._quantityLabel.AutoSize = true;
        this._quantityLabel.Location = new System.Drawing.Point(62, 139);
        this._quantityLabel.Name = ResourceStore.ResolveString(-415536918);
        this._quantityLabel.Size = new System.Drawing.Size(33, 13);
        this._quantityLabel.TabIndex = 10;
        this._quantityLabel.Text = UiText.GetQuantityCaption();
        // 
        // _quantityTextBox
        // 
        this._quantityTextBox.Location = new System.Drawing.Point(101, 136);
        this._quantityTextBox.Name = ResourceStore.ResolveString(-415504949);
        this._quantityTextBox.Size = new System.Drawing.Size(349, 20);
        this._quantityTextBox.TabIndex = 11;
        this._quantityTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnNumberKeyDown);
        this._quantityTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnNumberKeyPress);
        this._quantityTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnNumberValidating);
        this._quantityTextBox.Validated += new System.EventHandler(this.OnQuantityValidated);
        // 
        // _amountLabel
        // 
        this._amountLabel.AutoSize = true;
        this._amountLabel.Location = new System.Drawing.Point(33, 165);
        this._amountLabel.Name = ResourceStore.ResolveString(-415536956);
        this._amountLabel.Size = new System.Drawing.Size(62, 13);
        this._amountLabel.TabIndex = 12;
        this._amountLabel.Text = UiText.GetAmountCaption();
        // 
        // _amountTextBox
        // 
        this._amountTextBox.Location = new System.Drawing.Point(101, 162);
        this._amountTextBox.Name = ResourceStore.ResolveString(-415504938);
        this._amountTextBox.ReadOnly = true;
        this._amountTextBox.Size = new System.Drawing.Size(349, 20);
        this._amountTextBox.TabIndex = 13;
        // 
        // _payerLabel
        // 
        this._payerLabel.AutoSize = true;
        this._payerLabel.Location = new System.Drawing.Point(65, 191);
        this._payerLabel.Name = ResourceStore.ResolveString(-415537016);
        this._payerLabel.Size = new System.Drawing.Size(30, 13);
        this._payerLabel.TabIndex = 14;
        this._payerLabel.Text = UiText.GetPayerCaption();
        // 
        // _payerPicker
        // 
        this._payerPicker.Location = new System.Drawing.Point(101, 188);
        this._payerPicker.Name = ResourceStore.ResolveString(-415504928);
        this._payerPicker.SetSuppressClick(false);
        this._payerPicker.SetSelectedId(null);
        this._payerPicker.SetText(string.Empty);
        this._payerPicker.Size = new System.Drawing.Size(349, 20);
        this._payerPicker.TabIndex = 15;
        this._payerPicker.AddBrowseRequested(new System.EventHandler(delegate(object sender, System.EventArgs args)
        {
            bool selected;
            ItemDetails details = CategoryLookup.SelectItem(_payerPicker.GetSelectedId(), null, out selected);
            if (selected)
            {
                if (details == null)
                {
                    AppContext.ShowError(UiText.GetNotFoundMessage());
                }
                else
                {
                    _payerPicker.SetSelectedId(details.GetNumber());
                    _payerPicker.SetText(details.GetLabel());
                }
            }
        }));
        // 
        // _projectLabel
        // 
        this._projectLabel.AutoSize = true;
        this._projectLabel.Location = new System.Drawing.Point(51, 217);
        this._projectLabel.Name = ResourceStore.ResolveString(-415532073);
        this._projectLabel.Size = new System.Drawing.Size(44, 13);
        this._projectLabel.TabIndex = 16;
        this._projectLabel.Text = UiText.GetProjectCaption();
        // 
        // _projectPicker
        // 
        this._projectPicker.Location = new System.Drawing.Point(101, 214);
        this._projectPicker.Name = ResourceStore.ResolveString(-415505013);
        this._projectPicker.SetSuppressClick(false);
        this._projectPicker.SetSelectedId(null);
        this._projectPicker.SetText(string.Empty);
        this._projectPicker.Size = new System.Drawing.Size(349, 20);
        this._projectPicker.TabIndex = 17;
        this._projectPicker.AddBrowseRequested(new System.EventHandler(delegate(object sender, System.EventArgs args)
        {
            bool selected;
            ReportRow row = ProjectBrowserForm.SelectItem(_projectPicker.GetSelectedId(), null, out selected);
            if (selected)
            {
                if (row == null)
                {
                    _projectPicker.SetSelectedId(null);
                    _projectPicker.SetText(string.Empty);
                }
                else
                {
                    _projectPicker.SetSelectedId(row.GetId());
                    _projectPicker.SetText(row.GetTitle());
                }
            }
        }));
        // 
        // _noteLabel
        // 
        this._noteLabel.AutoSize = true;
        this._noteLabel.Location = new System.Drawing.Point(18, 243);
        this._noteLabel.Name = ResourceStore.ResolveString(-415545893);
        this._noteLabel.Size = new System.Drawing.Size(77, 13);
        this._noteLabel.TabIndex = 18;
        this._noteLabel.Text = UiText.GetNoteCaption();
        // 
        // _noteTextBox
        // 
        this._noteTextBox.Location = new System.Drawing.Point(101, 240);
        this._noteTextBox.MaxLength = 1000;
        this._noteTextBox.Multiline = true;
        this._noteTextBox.Name = ResourceStore.ResolveString(-415594085);
        this._noteTextBox.Size = new System.Drawing.Size(349, 58);
        this._noteTextBox.TabIndex = 19;
        // 
        // _cancelButton
        // 
        this._cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this._cancelButton.Image = Images.GetCancelImage();
        this._cancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this._cancelButton.Location = new System.Drawing.Point(357, 310);
        this._cancelButton.Name = ResourceStore.ResolveString(-415536895);
        this._cancelButton.Size = new System.Drawing.Size(93, 23);
        this._cancelButton.TabIndex = 23;
        this._cancelButton.Text = UiText.GetCancelCaption();
        this._cancelButton.UseVisualStyleBackColor = true;
        this._cancelButton.Click += new EventHandler(OnCancelClick);
        // 
        // _okButton
        // 
        this._okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this._okButton.Image = Images.GetOkImage();
        this._okButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this._okButton.Location = new System.Drawing.Point(258, 310);
        this._okButton.Name = ResourceStore.ResolveString(-415536442);
        this._okButton.Size = new System.Drawing.Size(93, 23);
        this._okButton.TabIndex = 21;
        this._okButton.Text = UiText.GetOkCaption();
        this._okButton.UseVisualStyleBackColor = true;
        this._okButton.Click += new EventHandler(OnOkClick);
        // 
        // EntryEditDialog
        // 
        this.AcceptButton = this._okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this._cancelButton;
        this.ClientSize = new System.Drawing.Size(462, 345);
        this.Controls.Add(this._okButton);
        this.Controls.Add(this._cancelButton);
        this.Controls.Add(this._noteTextBox);
        this.Controls.Add(this._noteLabel);
        this.Controls.Add(this._projectPicker);
        this.Controls.Add(this._projectLabel);
        this.Controls.Add(this._payerPicker);
        this.Controls.Add(this._payerLabel);
        this.Controls.Add(this._amountTextBox);
        this.Controls.Add(this._amountLabel);
        this.Controls.Add(this._quantityTextBox);
        this.Controls.Add(this._quantityLabel);
        this.Controls.Add(this._unitPriceTextBox);
        this.Controls.Add(this._unitPriceLabel);
        this.Controls.Add(this._contractorPicker);
        this.Controls.Add(this._contractorLabel);
        this.Controls.Add(this._summaryTextBox);
        this.Controls.Add(this._summaryLabel);
        this.Controls.Add(this._categoryPicker);
        this.Controls.Add(this._categoryLabel);
        this.Controls.Add(this._nameLabel);
        this.Controls.Add(this._nameTextBox);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStore.ResolveString(-415536972))));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = ResourceStore.ResolveString(-415504978);
        this.Text = UiText.GetDialogTitle();
        this.Load += new EventHandler(OnFormLoad);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion

    #region 確認

    /// <summary>
    /// 必須項目が正しいか、文法チェックを行う
    /// </summary>
    private bool ValidateInputs()
    {
        //必須
        if (!_categoryPicker.GetSelectedId().HasValue)
        {
            // Checks run in this order: category, unit price, quantity, product overflow, then
            // payer. The first failure shows its message at the offending control and stops the
            // checks.
            AppContext.ShowErrorAt(_categoryPicker, UiText.GetCategoryRequiredMessage());
            return false;
        }

        //単価
        decimal unitPrice = 0;
        if (!AppContext.TryParseDecimal(_unitPriceTextBox.Text, out unitPrice))
        {
            AppContext.ShowErrorAt(_unitPriceTextBox, UiText.GetInvalidNumberMessage());
            return false;
        }

        //数量
        decimal quantity = 0;
        if (!AppContext.TryParseDecimal(_quantityTextBox.Text, out quantity))
        {
            AppContext.ShowErrorAt(_quantityTextBox, UiText.GetInvalidNumberMessage());
            return false;
        }

        try
        {
            // The product is computed only to detect overflow and is then discarded; CreateResult
            // computes it again.
            decimal amount = unitPrice * quantity;
        }
        catch (OverflowException)
        {
            AppContext.ShowError(UiText.GetOverflowMessage());
            return false;
        }

        // The payer starts filled from the caller's id, and this check confirms it still has a
        // value when OK is pressed.
        if (!_payerPicker.GetSelectedId().HasValue)
        {
            AppContext.ShowErrorAt(_payerPicker, UiText.GetPayerRequiredMessage());
            return false;
        }
        return true;
    }

    #endregion
    #endregion

    #region クラスメソッド
    /// <summary>
    /// 内訳情報を設定し、ダイアログを開く
    /// </summary>
    /// <param name="payerId">初期選択ID</param>
    /// <param name="payerName">初期表示名称</param>
    /// <param name="categoryFilter">選択リスト作成用条件</param>
    /// <param name="entryDate">発生日</param>
    /// <returns>OK押下時EntryResult・キャンセル押下時null</returns>
    internal static EntryResult ShowNewEntry(int payerId, string payerName, ItemPredicate categoryFilter, DateTime entryDate)
    {
        // Close on a modal form hides it without disposing it, so CreateResult can still read the
        // controls; the using block disposes the dialog afterwards.
        using (EntryEditDialog dialog = new EntryEditDialog())
        {
            dialog._initialPayerId = payerId;
            dialog._initialPayerName = payerName;
            dialog._isCategoryEditable = true;
            dialog._categoryFilter = categoryFilter;
            dialog._initialCategoryId = null;
            dialog._initialCategoryName = string.Empty;
            dialog._entryDate = entryDate;
            // Must come after the fields above are set, because InitializeInputs copies them into
            // the pickers and boxes.
            dialog.InitializeInputs();

            // Cancel, Escape or closing the window all yield a result other than OK, and the
            // caller gets null.
            if (DialogResult.OK != dialog.ShowDialog()) return null;

            return dialog.CreateResult();
        }
    }

    /// <summary>
    /// 入力欄の初期化
    /// </summary>
    private void InitializeInputs()
    {
        _payerPicker.SetSelectedId(_initialPayerId);
        _payerPicker.SetText(_initialPayerName);
        _categoryPicker.SetSelectedId(_initialCategoryId);
        _categoryPicker.SetText(_initialCategoryName);
        // The category picker is enabled only for a new entry; ShowExistingEntry locks it to the
        // category passed in.
        if (_isCategoryEditable)
        {
            _categoryPicker.Enabled = true;
        }
        else
        {
            _categoryPicker.Enabled = false;
        }
        // The starting values are consistent with each other: unit price 1 × quantity 0 = amount
        // 0.
        _unitPriceTextBox.Text = 1.ToString();
        _quantityTextBox.Text = 0.ToString();
        _amountTextBox.Text = 0.ToString();
    }

    /// <summary>
    /// 選択済みの項目で内訳情報を設定し、ダイアログを開く
    /// </summary>
    /// <param name="category">初期表示項目</param>
    /// <param name="payerId">初期選択ID</param>
    /// <param name="payerName">初期表示名称</param>
    /// <param name="entryDate">発生日</param>
    /// <returns>内訳情報・null</returns>
    internal static EntryResult ShowExistingEntry(TableDefinition3 category, int payerId, string payerName, DateTime entryDate)
    {
        using (EntryEditDialog dialog = new EntryEditDialog())
        {
            dialog._initialPayerId = payerId;
            dialog._initialPayerName = payerName;
            // With the picker disabled, the category given here is the one that ends up in the
            // result.
            dialog._isCategoryEditable = false;
            dialog._categoryFilter = null;
            // category must not be null, because GetId and GetName are called on it directly.
            dialog._initialCategoryId = category.GetId();
            dialog._initialCategoryName = category.GetName();
            dialog._entryDate = entryDate;
            dialog.InitializeInputs();

            if (DialogResult.OK != dialog.ShowDialog()) return null;

            return dialog.CreateResult();
        }
    }

    /// <summary>
    /// 入力値から内訳情報を作成して返す
    /// </summary>
    /// <returns>入力値を保持するEntryResult</returns>
    private EntryResult CreateResult()
    {
        //単価
        decimal unitPrice = 0;
        // The parse result is ignored because ValidateInputs already accepted both texts before OK
        // closed the dialog.
        AppContext.TryParseDecimal(_unitPriceTextBox.Text, out unitPrice);

        //数量
        decimal quantity = 0;
        AppContext.TryParseDecimal(_quantityTextBox.Text, out quantity);

        //金額
        decimal amount = unitPrice * quantity;

        // Category and payer ids are unwrapped with .Value because ValidateInputs required both;
        // contractor and project ids are passed on as nullable.
        return new EntryResult(
                    _categoryPicker.GetSelectedId().Value, _categoryPicker.GetText(), _entryDate,
                    _contractorPicker.GetSelectedId(), _contractorPicker.GetText(), unitPrice,
                    quantity, amount, _noteTextBox.Text,
                    _nameTextBox.Text, _summaryTextBox.Text, _projectPicker.GetSelectedId(),
                    _projectPicker.GetText(), _payerPicker.GetSelectedId().Value, _payerPicker.GetText()
                    );
    }
    #endregion
}
