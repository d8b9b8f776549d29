/*
 * Implements a modal Windows Forms card that creates or edits one of two record shapes. A
 * License-kind DetailRecord uses a fixed set of numeric property boxes; any other CatalogKind uses
 * a ColumnDefinition2 whose numeric boxes are built at run time for that kind. The static Prompt*
 * methods load data through DelegateBridge, build the form, show it as a dialog, read
 * newDocumentId and dispose it. Constructors fill the controls while the loading flag is set;
 * afterwards, edits in Edit mode go to afterValueWasChanged, which compares the controls with the
 * loaded object to toggle the save button and title. Saving validates the input, then sends a
 * create or update request chosen by mode and kind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Карточка просмотра и редактирования элементов, используемых при разработке документов
/// <para>Контрагенты, бюджетные статьи, финансово-хозяйственные операции и проекты</para>
/// </summary>
public sealed class RecordEditorForm2 : Form
{
    /// <summary>
    /// Элемент списка кодировок файла выгрузки
    /// </summary>
    private sealed class EncodingOption
    {
        /// <summary>
        /// Code page this option stands for. setDefaultValues assigns CodePage.UTF8 to the combo's
        /// SelectedValue, and HasUnsavedChanges and saveDocument cast SelectedValue back to
        /// CodePage, so the value member the constructors configure has to resolve to a
        /// CodePage-typed property of this class.
        /// </summary>
        private CodePage encoding;
        private string name;

        /// <summary>
        /// Pairs a code page with its display text; neither can change afterwards because the class
        /// has no setters.
        /// </summary>
        public EncodingOption(CodePage encoding, string name)
        {
            this.encoding = encoding;
            this.name = name;
        }

        public CodePage Encoding { get { return encoding; } }

        public string Name { get { return name; } }

        /// <summary>
        /// Builds a new array on every call, so each form binds its own list as the combo box
        /// DataSource. The order of the Add calls is the order of the items in the drop-down.
        /// </summary>
        public static EncodingOption[] GetEncodingOptions()
        {
            List<EncodingOption> encodings = new List<EncodingOption>();
            encodings.Add(new EncodingOption(CodePage.UTF8, "UTF-8"));
            encodings.Add(new EncodingOption(CodePage.KOI8R, "KOI8-R"));
            encodings.Add(new EncodingOption(CodePage.CP855, "CP 855"));
            encodings.Add(new EncodingOption(CodePage.WIN1251, "Windows 1251"));
            encodings.Add(new EncodingOption(CodePage.CP866, "CP 866"));
            encodings.Add(new EncodingOption(CodePage.UTF16, "UTF-16"));
            encodings.Add(new EncodingOption(CodePage.UTF32, "UTF-32"));
            return encodings.ToArray();
        }
    }

    /// <summary>
    /// Поле свойства записи, добавляемое на форму динамически
    /// </summary>
    private sealed class DynamicField
    {
        /// <summary>
        /// Визуальное имя в интерфейсе
        /// </summary>
        private string caption;
        /// <summary>
        /// Тип свойства
        /// </summary>
        private ImportField key;
        /// <summary>
        /// Визуальный элемент отображения названия
        /// </summary>
        private Label captionLabel;
        /// <summary>
        /// Элемент ввода значения
        /// </summary>
        private NumericUpDown valueBox;

        public string GetCaption()
        {
            return this.caption;
        }

        public void SetCaption(string value)
        {
            this.caption = value;
        }

        public ImportField GetKey()
        {
            return this.key;
        }

        public void SetKey(ImportField value)
        {
            this.key = value;
        }

        /// <summary>
        /// The caption label and the value box stay null until setLayoutItems creates them.
        /// moveLables, checkControlsFilled, HasUnsavedChanges, loadDefinition and getProperty all
        /// dereference them, so those calls must come after layout.
        /// </summary>
        public Label GetCaptionLabel()
        {
            return this.captionLabel;
        }

        public void SetCaptionLabel(Label value)
        {
            this.captionLabel = value;
        }

        public NumericUpDown GetValueBox()
        {
            return this.valueBox;
        }

        public void SetValueBox(NumericUpDown value)
        {
            this.valueBox = value;
        }
    }

    /// <summary>
    /// Record loaded into the form for the License kind in Edit mode. It stays null on catalog
    /// paths and on every Create path, where nothing reads it.
    /// </summary>
    private DetailRecord editedRecord;
    /// <summary>
    /// Catalog definition being edited for kinds other than License. HasUnsavedChanges, the Edit
    /// save path and FormClosed all read it, so it must be non-null whenever mode is Edit and the
    /// kind is not License.
    /// </summary>
    private ColumnDefinition2 editedDefinition;
    /// <summary>
    /// Switches the whole form between its two shapes: License uses the fixed designer boxes and
    /// editedRecord, any other kind uses recordFormFieldItems and editedDefinition.
    /// </summary>
    private CatalogKind catalogKind;
    /// <summary>
    /// Property fields built by getDynamicFields for non-License kinds. For License the array stays
    /// null, which is why moveLables checks for null before looping.
    /// </summary>
    private DynamicField[] recordFormFieldItems;
    /// <summary>
    /// Create or Edit. Only Edit turns on the change comparison, the unsaved-changes prompt on
    /// close and the request sent after close.
    /// </summary>
    private EditMode mode;
    /// <summary>
    /// Caption shown while unsaved edits exist. It is built once from the kind-specific title, so
    /// it changes with the kind.
    /// </summary>
    private string modifiedTitle;
    /// <summary>
    /// Set by afterValueWasChanged when the controls differ from the loaded object and cleared
    /// after a successful save. FormClosing reads it to decide whether to ask before closing.
    /// </summary>
    private bool hasChanges;
    /// <summary>
    /// True while a constructor fills the controls. The TextChanged and ValueChanged events raised
    /// by that filling then return early instead of marking the form as changed.
    /// </summary>
    private bool loading;
    private IContainer components;
    private Label lblName;
    private TextBox tbName;
    private Label lblResponsiblePerson;
    private ValuePicker catalogSelectControl;
    private Label lblComment;
    private TextBox tbComment;
    private Label lblInnerCode;
    private NumericUpDown udInnerCode;
    private Label lblAddress;
    private Button btnSave;
    private TextBox tbAddress;
    private Label lblBankBIK;
    private TextBox tbBankBIK;
    private Label lblBank;
    private TextBox tbBank;
    private Label lblSettlementAccount;
    private TextBox tbSettlementAcc;
    private Button btnOk;
    private Label lblFileEncoding;
    private ComboBox cbFileEncoding;
    private GroupBox gbProps;
    private Label lblCaption;
    private NumericUpDown udLevel;
    private Label lblLevel;
    private Label lblPosition;
    private NumericUpDown udAccType;
    private Label lblAccType;
    private NumericUpDown udKPP;
    private Label lblKPP;
    private NumericUpDown udINN;
    private Label lblINN;
    private NumericUpDown udFinSrc;
    private Label lblFinSrc;
    private NumericUpDown udPosition;
    private NumericUpDown udPeriod;
    private Label lblPeriod;
    private NumericUpDown udRate;
    private Label lblRate;
    private NumericUpDown udRecLimit;
    private Label lblRecLimit;
    private NumericUpDown udExpLimit;
    private Label lblExpLimit;
    private NumericUpDown udControl;
    private Label lblControl;
    private TextBox tbGRBSCode;
    private Label lblChartOfAccount;
    private CheckBox cbIsMemberOfHolding;
    private Label lblFinSrcDetail;
    private NumericUpDown udFinSrcDetail;
    /// <summary>
    /// Identifier handed back to the Prompt* callers after a successful save; it stays -1 unless
    /// saveDocument succeeds.
    /// </summary>
    private int newDocumentId = -1;

    /// <summary>
    /// Builds only the controls. No record is loaded, catalogKind keeps its default value and
    /// recordFormFieldItems stays null.
    /// </summary>
    public RecordEditorForm2()
    {
        this.initializeComponent();
    }

    /// <summary>
    /// Main constructor for the Create and Edit dialogs. initializeComponent must run first so the
    /// controls exist, and loading is raised before any value is assigned so change handlers ignore
    /// the filling.
    /// </summary>
    internal RecordEditorForm2(DetailRecord record, CatalogKind kind, ColumnDefinition2 definition, EditMode mode)
    {
        this.catalogKind = kind;
        this.editedRecord = record;
        this.editedDefinition = definition;
        this.mode = mode;
        this.initializeComponent();
        this.loading = true;
        if (this.catalogKind != CatalogKind.License)
        {
            this.Text = UiText.CatalogRecordTitle();
            // The dynamic field objects are created here, but their controls appear only later, in
            // setLayoutItems.
            this.recordFormFieldItems = getDynamicFields(this.catalogKind);
        }
        else
        {
            this.Text = UiText.DetailRecordTitle();
        }
        // Taken after Text is set, so the modified caption keeps the kind-specific title.
        this.modifiedTitle = this.Text + UiText.ModifiedTitleSuffix();
        // The data source is bound before any load method assigns SelectedValue, because selecting
        // by value needs the items to be present.
        this.cbFileEncoding.DataSource = EncodingOption.GetEncodingOptions();
        // The value and display member names come from the resource store and have to name
        // properties of EncodingOption.
        this.cbFileEncoding.ValueMember = ResourceStore.ResolveString(-415532892);
        this.cbFileEncoding.DisplayMember = ResourceStore.ResolveString(-415602742);
        // Hidden by default. Only loadDetailRecord shows it, so it appears only when an existing
        // License record is loaded into the form.
        this.cbIsMemberOfHolding.Visible = false;
        if (this.catalogKind != CatalogKind.License)
        {
            // For catalog kinds the fixed License boxes are hidden first. setLayoutItems then
            // hides every control left in the property group and adds the kind's own boxes.
            this.hideDetailControls();
            this.setLayoutItems();
        }
        // In Edit mode the object matching the kind is loaded. The same object is later compared
        // by HasUnsavedChanges and identified in the update request.
        if (this.mode == EditMode.Edit)
        {
            if (this.catalogKind != CatalogKind.License)
                this.loadDefinition(this.editedDefinition);
            else
                this.loadDetailRecord(this.editedRecord);
        }
        else
        {
            // Create mode loads nothing: the shared controls get fixed defaults, and the numeric
            // property boxes keep their initial value of zero.
            this.setDefaultValues();
        }
        // From here on, every control event counts as a user edit and reaches
        // afterValueWasChanged.
        this.loading = false;
    }

    /// <summary>
    /// Create-mode constructor that pre-fills the form from an existing record or definition;
    /// PromptCreateFromRequest and PromptCreateFromContract use it. The source objects go into the
    /// controls but are not stored, so saving creates a new item instead of updating the source.
    /// Because mode is always Create, the change comparison never runs and the null editedRecord
    /// and editedDefinition are never read.
    /// </summary>
    public RecordEditorForm2(DetailRecord record, CatalogKind kind, ColumnDefinition2 definition)
    {
        this.catalogKind = kind;
        this.editedRecord = null;
        this.editedDefinition = null;
        this.mode = EditMode.Create;
        this.initializeComponent();
        this.loading = true;
        if (this.catalogKind != CatalogKind.License)
        {
            this.Text = UiText.CatalogRecordTitle();
            this.recordFormFieldItems = getDynamicFields(this.catalogKind);
        }
        else
        {
            this.Text = UiText.DetailRecordTitle();
        }
        this.cbFileEncoding.DataSource = EncodingOption.GetEncodingOptions();
        this.cbFileEncoding.ValueMember = ResourceStore.ResolveString(-415532892);
        this.cbFileEncoding.DisplayMember = ResourceStore.ResolveString(-415602742);
        this.cbIsMemberOfHolding.Visible = false;
        // Here the kind alone decides what is loaded. record must be non-null for License, and
        // definition must be non-null for every other kind, since both load methods dereference
        // their argument.
        if (this.catalogKind == CatalogKind.License)
        {
            this.loadDetailRecord(record);
        }
        else
        {
            this.hideDetailControls();
            this.setLayoutItems();
            this.loadDefinition(definition);
        }
        this.loading = false;
    }

    /// <summary>
    /// Hides the eleven fixed numeric boxes and their eleven labels that only License uses.
    /// udFinSrcDetail, its label, the caption label and the holding checkbox stay visible here;
    /// setLayoutItems hides them along with every other group control.
    /// </summary>
    private void hideDetailControls()
    {
        this.udLevel.Visible = false;
        this.udAccType.Visible = false;
        this.udPosition.Visible = false;
        this.udFinSrc.Visible = false;
        this.udINN.Visible = false;
        this.udKPP.Visible = false;
        this.udExpLimit.Visible = false;
        this.udRecLimit.Visible = false;
        this.udRate.Visible = false;
        this.udPeriod.Visible = false;
        this.udControl.Visible = false;
        this.lblLevel.Visible = false;
        this.lblAccType.Visible = false;
        this.lblPosition.Visible = false;
        this.lblFinSrc.Visible = false;
        this.lblINN.Visible = false;
        this.lblKPP.Visible = false;
        this.lblExpLimit.Visible = false;
        this.lblRecLimit.Visible = false;
        this.lblRate.Visible = false;
        this.lblControl.Visible = false;
    }

    /// <summary>
    /// Copies every field of a License record into the fixed controls. HasUnsavedChanges compares
    /// the same getter-and-control pairs and saveDocument sends them, so a new field has to be
    /// added in all three places. Each numeric value is cast to decimal and assigned to
    /// NumericUpDown.Value, which throws ArgumentOutOfRangeException when the value is outside the
    /// box's Minimum and Maximum.
    /// </summary>
    private void loadDetailRecord(DetailRecord record)
    {
        this.tbName.Text = record.GetSummary();
        // The owner id and the text shown for it are set separately. HasUnsavedChanges compares
        // only the id, not the text.
        this.catalogSelectControl.SetSelectedId(record.GetPriority());
        this.catalogSelectControl.SetText(record.GetRemark());
        this.tbComment.Text = record.GetReason();
        this.udInnerCode.Value = (decimal)record.GetWeight();
        this.tbAddress.Text = record.GetOwner();
        this.tbBankBIK.Text = record.GetGroup();
        this.tbBank.Text = record.GetTag();
        this.tbSettlementAcc.Text = record.GetLabel();
        // Selects the EncodingOption whose value member equals the stored code page.
        this.cbFileEncoding.SelectedValue = record.GetOptions();
        this.udLevel.Value = (decimal)record.GetWidth();
        this.udAccType.Value = (decimal)record.GetHeight();
        this.udPosition.Value = (decimal)record.GetDepth();
        this.udFinSrc.Value = (decimal)record.GetOffset();
        this.udINN.Value = (decimal)record.GetLimit();
        this.udKPP.Value = (decimal)record.GetMinimum();
        this.udExpLimit.Value = (decimal)record.GetMaximum();
        this.udRecLimit.Value = (decimal)record.GetStep();
        this.udRate.Value = (decimal)record.GetMode();
        this.udPeriod.Value = (decimal)record.GetStart();
        this.udControl.Value = (decimal)record.GetEnd();
        this.tbGRBSCode.Text = record.GetToken();
        this.udFinSrcDetail.Value = (decimal)record.GetCount();
        // The holding checkbox is made visible and set only on this path, which loads an existing
        // License record.
        this.cbIsMemberOfHolding.Visible = true;
        this.cbIsMemberOfHolding.Checked = record.GetIsLocked();
    }

    /// <summary>
    /// Fills the shared controls from a catalog definition, then matches each stored KindValue to
    /// the dynamic field with the same ImportField key. A stored value whose key has no field, for
    /// example because a Permissions check left that field out, is skipped. A field with no stored
    /// value keeps zero.
    /// </summary>
    private void loadDefinition(ColumnDefinition2 definition)
    {
        this.tbName.Text = definition.GetCaption();
        this.udInnerCode.Value = (decimal)definition.GetScale();
        this.tbAddress.Text = definition.GetPrefix();
        this.tbBankBIK.Text = definition.GetSuffix();
        this.tbBank.Text = definition.GetFormat();
        this.tbSettlementAcc.Text = definition.GetPattern();
        this.cbFileEncoding.SelectedValue = definition.GetOrder();
        this.tbComment.Text = definition.GetAlias();
        this.tbGRBSCode.Text = definition.GetLabel();
        this.catalogSelectControl.SetSelectedId(definition.GetPrecision());
        this.catalogSelectControl.SetText(definition.GetComment());
        foreach (KindValue value in definition.GetIndexes())
        {
            // Each kind's field list holds a key at most once, so FirstOrDefault finds the only
            // match or returns null.
            DynamicField field = this.recordFormFieldItems.Where(f => f.GetKey() == value.GetKind()).FirstOrDefault();
            if (field != null)
                field.GetValueBox().Value = (decimal)value.GetValue();
        }
    }

    /// <summary>
    /// Create-mode defaults for the shared controls. udInnerCode is set to 1, which is also its
    /// Minimum in the designer. The encoding default needs the data source bound first, and both
    /// constructors bind it before reaching this call.
    /// </summary>
    private void setDefaultValues()
    {
        this.udInnerCode.Value = 1;
        this.tbAddress.Text = UiText.DefaultAddress();
        this.tbBankBIK.Text = UiText.DefaultBankBIK();
        this.tbBank.Text = UiText.DefaultBank();
        this.tbSettlementAcc.Text = UiText.DefaultSettlementAccount();
        this.cbFileEncoding.SelectedValue = CodePage.UTF8;
        this.tbGRBSCode.Text = ResourceStore.ResolveString(-415565613);
    }

    /// <summary>
    /// Creates a field that holds only its caption and key. setLayoutItems attaches the label and
    /// the value box later.
    /// </summary>
    private static DynamicField createField(string caption, ImportField key)
    {
        DynamicField field = new DynamicField();
        field.SetCaption(caption);
        field.SetKey(key);
        return field;
    }

    /// <summary>
    /// Формирование набора полей свойств для типа записи
    /// </summary>
    /// <param name="kind">Тип записи</param>
    /// <returns>Набор полей</returns>
    private static DynamicField[] getDynamicFields(CatalogKind kind)
    {
        switch (kind)
        {
            // Pages and Contractors build a List because some entries depend on Permissions
            // checks. The number of fields, and so the form height that setLayoutItems computes,
            // can therefore differ from one session to another.
            case CatalogKind.Pages:
                {
                    List<DynamicField> list = new List<DynamicField>();
                    list.Add(createField(UiText.NameProp(), ImportField.AccountName));
                    list.Add(createField(UiText.BankProp(), ImportField.AccountBank));
                    if (Permissions.ShowBIK())
                        list.Add(createField(UiText.BIKProp(), ImportField.AccountBIK));
                    if (Permissions.ShowSettlementAccount())
                        list.Add(createField(UiText.SettlementAccountProp(), ImportField.AccountSettlement));
                    if (Permissions.ShowCorrespondentAccount())
                        list.Add(createField(UiText.CorrespondentAccountProp(), ImportField.AccountCorrespondent));
                    // The entries that follow the permission-gated ones are always added, so they
                    // move up a row when a gated field is left out.
                    list.Add(createField(UiText.OnlyOneActiveAccount(), ImportField.AccountIsDefault));
                    list.Add(createField(UiText.CommentProp(), ImportField.AccountComment));
                    return list.ToArray();
                }
            case CatalogKind.BudgetTemplates:
                return new DynamicField[]
                {
                    createField(UiText.BudgetProp(), ImportField.BudgetName),
                    createField(UiText.CommentProp(), ImportField.BudgetComment)
                };
            case CatalogKind.Contractors:
                {
                    List<DynamicField> list2 = new List<DynamicField>();
                    list2.Add(createField(UiText.ContractorNameProp(), ImportField.ContractorName));
                    list2.Add(createField(UiText.FullNameProp(), ImportField.ContractorFullName));
                    if (Permissions.ShowINN())
                        list2.Add(createField(UiText.INNProp(), ImportField.ContractorINN));
                    if (Permissions.ShowKPP())
                        list2.Add(createField(UiText.KPPProp(), ImportField.ContractorKPP));
                    list2.Add(createField(UiText.AddressProp(), ImportField.ContractorAddress));
                    list2.Add(createField(UiText.BankProp(), ImportField.ContractorBank));
                    if (Permissions.ShowBIK())
                        list2.Add(createField(UiText.BIKProp(), ImportField.ContractorBIK));
                    if (Permissions.ShowSettlementAccount())
                        list2.Add(createField(UiText.SettlementAccountProp(), ImportField.ContractorSettlementAccount));
                    if (Permissions.ShowCorrespondentAccount())
                        list2.Add(createField(UiText.CorrespondentAccountProp(), ImportField.ContractorCorrespondentAccount));
                    // Even this flag-like property gets a numeric box, because every DynamicField
                    // carries a NumericUpDown.
                    list2.Add(createField(UiText.IsMemberOfHolding(), ImportField.ContractorInHolding));
                    list2.Add(createField(UiText.CommentProp(), ImportField.ContractorComment));
                    return list2.ToArray();
                }
            case CatalogKind.Fma:
                return new DynamicField[]
                {
                    createField(UiText.FMANameProp(), ImportField.FMAName),
                    createField(UiText.CodeProp(), ImportField.FMACode),
                    createField(UiText.ExpFundsCenterProp(), ImportField.FMAFRC),
                    createField(UiText.BudgetProp(), ImportField.FMABudget),
                    createField(UiText.DirectionProp(), ImportField.FMADirection),
                    createField(UiText.CommentProp(), ImportField.FMAComment)
                };
            case CatalogKind.PaymentRegisterTemplate:
                return new DynamicField[]
                {
                    createField(UiText.FRCNameProp(), ImportField.FRCName),
                    createField(UiText.CodeProp(), ImportField.FRCCode),
                    createField(UiText.ResponsiblePersonLabel(), ImportField.FRCRespPerson),
                    createField(UiText.CommentProp(), ImportField.FRCComment)
                };
            case CatalogKind.Projects:
                return new DynamicField[]
                {
                    createField(UiText.ProjectNameProp(), ImportField.ProjectName),
                    createField(UiText.ContractorProp(), ImportField.ProjectContractor),
                    createField(UiText.CommentProp(), ImportField.ProjectComment)
                };
            // Any kind not listed gets an empty set, which leaves the property group without
            // inputs and the form at its base height.
            default:
                return new DynamicField[0];
        }
    }

    /// <summary>
    /// Places one value box and one caption label per dynamic field inside gbProps, stacking rows
    /// 26 pixels apart, then resizes the group and the form to fit. Each box's ValueChanged goes to
    /// textChanged, so dynamic edits feed the same change tracking as the fixed controls. It runs
    /// once per form, from a constructor; each further call would add another set of controls.
    /// </summary>
    private void setLayoutItems()
    {
        // Starting positions and tab index match the designer's first fixed row, udLevel at y 50
        // with tab index 21 and lblLevel at y 52. Each label therefore sits 2 pixels lower than
        // its box.
        int labelLocationY = 52;
        int valueLocationY = 50;
        int tabIndex = 21;
        this.SuspendLayout();

        // Hides every designer control in the group, the caption and the holding checkbox
        // included. This happens before the loop, so the new controls added below stay visible.
        foreach (Control control in gbProps.Controls)
        {
            control.Visible = false;
        }
        foreach (DynamicField fieldItem in recordFormFieldItems)
        {
            // Добавление на форму ввода реквизитов записи числового поля
            fieldItem.SetValueBox(new NumericUpDown());
            this.gbProps.Controls.Add(fieldItem.GetValueBox());
            fieldItem.GetValueBox().Location = new Point(152, valueLocationY);
            // Control names are built from the ImportField key, which makes them unique within one
            // kind's list.
            fieldItem.GetValueBox().Name = "udField" + fieldItem.GetKey().ToString();
            fieldItem.GetValueBox().Size = new Size(88, 20);
            fieldItem.GetValueBox().TabIndex = tabIndex;
            fieldItem.GetValueBox().ValueChanged += new EventHandler(this.textChanged);
            // Добавление на форму ввода реквизитов записи надписи
            fieldItem.SetCaptionLabel(new Label());
            this.gbProps.Controls.Add(fieldItem.GetCaptionLabel());
            fieldItem.GetCaptionLabel().AutoSize = true;
            // Labels start at x 146 with zero width. On Load, moveLables moves each one left by
            // its measured width, so its right edge ends at 146, 6 pixels before the box at 152.
            fieldItem.GetCaptionLabel().Location = new Point(146, labelLocationY);
            fieldItem.GetCaptionLabel().Name = "lblField" + fieldItem.GetKey().ToString();
            fieldItem.GetCaptionLabel().Size = new Size(0, 13);
            fieldItem.GetCaptionLabel().Text = fieldItem.GetCaption();

            // Worked example: for Projects with three fields the boxes sit at y 50, 76 and 102,
            // and valueLocationY ends at 128.
            valueLocationY += 26;
            labelLocationY += 26;
            tabIndex++;
        }
        // Group height is the final y plus 6, so 134 for three fields. Form height is 397 plus the
        // final y: 525 for Projects, or 447 for a kind with no fields.
        this.gbProps.Height = valueLocationY + 6;
        int height = 397 + valueLocationY;
        // A MaximumSize lower than the new height is raised first; otherwise the Height assignment
        // below would be limited to that maximum.
        if (!this.MaximumSize.IsEmpty && height > this.MaximumSize.Height)
            this.MaximumSize = new Size(this.MaximumSize.Width, height);
        this.Height = height;
        this.ResumeLayout();
        this.PerformLayout();
    }

    /// <summary>
    /// Runs from Load, once the AutoSize labels have measured their text, and moves each dynamic
    /// caption left by its own width so it ends next to its box. For License the list is null and
    /// nothing moves. Each extra call would move the labels left again by the same amount.
    /// </summary>
    private void moveLables()
    {
        if (this.recordFormFieldItems == null)
            return;
        this.SuspendLayout();
        foreach (DynamicField fieldItem in this.recordFormFieldItems)
            fieldItem.GetCaptionLabel().Left = fieldItem.GetCaptionLabel().Left - fieldItem.GetCaptionLabel().Width;
        this.ResumeLayout();
        this.PerformLayout();
    }

    /// <summary>
    /// Shared ValueChanged handler for every dynamic value box.
    /// </summary>
    private void textChanged(object sender, EventArgs e)
    {
        afterValueWasChanged();
    }

    /// <summary>
    /// Compares the controls with the loaded object field by field and returns true at the first
    /// difference. The catalog branch uses editedDefinition and the dynamic fields; the License
    /// branch uses editedRecord and the fixed boxes. The object for the current kind must not be
    /// null, and afterValueWasChanged calls this only in Edit mode, where the constructor has
    /// loaded that object.
    /// </summary>
    protected bool HasUnsavedChanges()
    {
        if (this.catalogKind != CatalogKind.License)
        {
            ColumnDefinition2 definition = this.editedDefinition;
            if (this.tbName.Text != definition.GetCaption())
                return true;
            int? selectedId = this.catalogSelectControl.GetSelectedId();
            int? savedId = definition.GetPrecision();
            // Two nullable ids are equal only when both are null or both hold the same number. For
            // example, a selected null against a saved 0 gives equal default values but different
            // HasValue, so it counts as a change.
            if (selectedId.GetValueOrDefault() != savedId.GetValueOrDefault() || selectedId.HasValue != savedId.HasValue)
                return true;
            if (this.tbComment.Text != definition.GetAlias())
                return true;
            if (this.udInnerCode.Value != (decimal)definition.GetScale())
                return true;
            if (this.tbAddress.Text != definition.GetPrefix())
                return true;
            if (this.tbBankBIK.Text != definition.GetSuffix())
                return true;
            if (this.tbBank.Text != definition.GetFormat())
                return true;
            if (this.tbSettlementAcc.Text != definition.GetPattern())
                return true;
            // The selected option is unboxed to CodePage and compared with the stored order value.
            if ((CodePage)this.cbFileEncoding.SelectedValue != definition.GetOrder())
                return true;
            if (this.tbGRBSCode.Text != definition.GetLabel())
                return true;
            DynamicField[] fieldItems = this.recordFormFieldItems;
            for (int index = 0; index < fieldItems.Length; ++index)
            {
                DynamicField fieldItem = fieldItems[index];
                // A field whose key has no stored value counts as changed only when its box is
                // non-zero. This mirrors loadDefinition, which leaves such boxes at zero.
                KindValue propertyValue = this.editedDefinition.GetIndexes().Where(value => value.GetKind() == fieldItem.GetKey()).FirstOrDefault();
                if (propertyValue == null)
                {
                    if (fieldItem.GetValueBox().Value != 0)
                        return true;
                }
                else if (fieldItem.GetValueBox().Value != (decimal)propertyValue.GetValue())
                    return true;
            }
            return false;
        }
        // License branch: every fixed control, the holding checkbox included, is compared with its
        // record getter in the same pairing that loadDetailRecord uses.
        DetailRecord record = this.editedRecord;
        if (this.tbName.Text != record.GetSummary())
            return true;
        int? ownerId = this.catalogSelectControl.GetSelectedId();
        int? recordOwnerId = record.GetPriority();
        if (ownerId.GetValueOrDefault() != recordOwnerId.GetValueOrDefault() || ownerId.HasValue != recordOwnerId.HasValue)
            return true;
        if (this.tbComment.Text != record.GetReason())
            return true;
        if (this.udInnerCode.Value != (decimal)record.GetWeight())
            return true;
        if (this.tbAddress.Text != record.GetOwner())
            return true;
        if (this.tbBankBIK.Text != record.GetGroup())
            return true;
        if (this.tbBank.Text != record.GetTag())
            return true;
        if (this.tbSettlementAcc.Text != record.GetLabel())
            return true;
        if ((CodePage)this.cbFileEncoding.SelectedValue != record.GetOptions())
            return true;
        if (this.udLevel.Value != (decimal)record.GetWidth())
            return true;
        if (this.udAccType.Value != (decimal)record.GetHeight())
            return true;
        if (this.udPosition.Value != (decimal)record.GetDepth())
            return true;
        if (this.udFinSrc.Value != (decimal)record.GetOffset())
            return true;
        if (this.udINN.Value != (decimal)record.GetLimit())
            return true;
        if (this.udKPP.Value != (decimal)record.GetMinimum())
            return true;
        if (this.udExpLimit.Value != (decimal)record.GetMaximum())
            return true;
        if (this.udRecLimit.Value != (decimal)record.GetStep())
            return true;
        if (this.udRate.Value != (decimal)record.GetMode())
            return true;
        if (this.udPeriod.Value != (decimal)record.GetStart())
            return true;
        if (this.udControl.Value != (decimal)record.GetEnd())
            return true;
        if (this.tbGRBSCode.Text != record.GetToken())
            return true;
        if (this.udFinSrcDetail.Value != (decimal)record.GetCount())
            return true;
        if (this.cbIsMemberOfHolding.Checked != record.GetIsLocked())
            return true;
        return false;
    }

    /// <summary>
    /// Checks one numeric property box. Empty text is an error. A non-zero value must not already
    /// have been claimed by another box during the same save attempt. alreadyUsedValues maps a
    /// value to the caption of the first box that used it: with udLevel at 3 and then udAccType at
    /// 3, the second check fails and the message names both captions. Zero means unset and may
    /// repeat.
    /// </summary>
    private bool checkEnableControl(NumericUpDown upDownControl, Label messLabel, Dictionary<int, string> alreadyUsedValues)
    {
        if (string.IsNullOrEmpty(upDownControl.Text))
        {
            AppContext.ShowErrorAt(upDownControl, UiText.MessageWrongPropertyValueFound());
            return false;
        }
        if (upDownControl.Value != 0)
        {
            string str = null;
            // The box value is truncated to int before it is used as the dictionary key.
            if (alreadyUsedValues.TryGetValue((int)upDownControl.Value, out str))
            {
                AppContext.ShowErrorAt(upDownControl, string.Format(UiText.MessageValueAlreadyUsed(), str, messLabel.Text));
                return false;
            }
            // The first box with a given value claims it; later boxes are compared against this
            // caption.
            alreadyUsedValues[(int)upDownControl.Value] = messLabel.Text;
        }
        return true;
    }

    /// <summary>
    /// Runs before every save. The six shared fields are checked in a fixed order, and the first
    /// empty one gets the error and ends validation. The numeric boxes are then checked with one
    /// dictionary, so a duplicated number is rejected across the whole property group and not just
    /// within one field.
    /// </summary>
    private bool checkControlsFilled()
    {
        if (string.IsNullOrEmpty(this.tbName.Text))
        {
            AppContext.ShowErrorAt(this.tbName, UiText.MessageTitleCanNotBeEmpty());
            return false;
        }
        if (string.IsNullOrEmpty(this.tbAddress.Text))
        {
            AppContext.ShowErrorAt(this.tbAddress, UiText.MessageAddressRequired());
            return false;
        }
        if (string.IsNullOrEmpty(this.tbBankBIK.Text))
        {
            AppContext.ShowErrorAt(this.tbBankBIK, UiText.MessageBankBIKRequired());
            return false;
        }
        if (string.IsNullOrEmpty(this.tbBank.Text))
        {
            AppContext.ShowErrorAt(this.tbBank, UiText.MessageBankRequired());
            return false;
        }
        if (string.IsNullOrEmpty(this.tbSettlementAcc.Text))
        {
            AppContext.ShowErrorAt(this.tbSettlementAcc, UiText.MessageSettlementAccountRequired());
            return false;
        }
        if (string.IsNullOrEmpty(this.udInnerCode.Text))
        {
            AppContext.ShowErrorAt(this.udInnerCode, UiText.MessageInnerCodeRequired());
            return false;
        }
        Dictionary<int, string> alreadyUsedValues = new Dictionary<int, string>();
        // Catalog kinds validate only their dynamic boxes; the fixed License boxes are hidden and
        // not checked.
        if (this.catalogKind != CatalogKind.License)
        {
            foreach (DynamicField fieldItem in this.recordFormFieldItems)
            {
                if (!this.checkEnableControl(fieldItem.GetValueBox(), fieldItem.GetCaptionLabel(), alreadyUsedValues))
                    return false;
            }
            return true;
        }
        // The License kind checks all twelve fixed boxes, udFinSrcDetail included, sharing one set
        // of used values.
        if (!this.checkEnableControl(this.udLevel, this.lblLevel, alreadyUsedValues))
            return false;
        if (!this.checkEnableControl(this.udAccType, this.lblAccType, alreadyUsedValues))
            return false;
        if (!this.checkEnableControl(this.udPosition, this.lblPosition, alreadyUsedValues))
            return false;
        if (!this.checkEnableControl(this.udFinSrc, this.lblFinSrc, alreadyUsedValues))
            return false;
        if (!this.checkEnableControl(this.udINN, this.lblINN, alreadyUsedValues))
            return false;
        if (!this.checkEnableControl(this.udKPP, this.lblKPP, alreadyUsedValues))
            return false;
        if (!this.checkEnableControl(this.udExpLimit, this.lblExpLimit, alreadyUsedValues))
            return false;
        if (!this.checkEnableControl(this.udRecLimit, this.lblRecLimit, alreadyUsedValues))
            return false;
        if (!this.checkEnableControl(this.udRate, this.lblRate, alreadyUsedValues))
            return false;
        if (!this.checkEnableControl(this.udPeriod, this.lblPeriod, alreadyUsedValues))
            return false;
        if (!this.checkEnableControl(this.udControl, this.lblControl, alreadyUsedValues))
            return false;
        if (!this.checkEnableControl(this.udFinSrcDetail, this.lblFinSrcDetail, alreadyUsedValues))
            return false;
        return true;
    }

    /// <summary>
    /// Turns each dynamic field into a KindValue made of its key and its box value truncated to
    /// int, in field-list order; zero values are included. It is called only on catalog paths,
    /// where recordFormFieldItems is set.
    /// </summary>
    private KindValue[] getProperty()
    {
        return this.recordFormFieldItems.Select(s => new KindValue(s.GetKey(), (int)s.GetValueBox().Value)).ToArray();
    }

    /// <summary>
    /// Validates, then sends one of four requests through DelegateBridge chosen by mode and kind,
    /// and shows the description of any result that is not Success. Address, BIK, bank and
    /// settlement account are trimmed before sending; name, comment and the chart-of-account text
    /// are sent as typed. On success it stores the id to hand back and clears hasChanges, which
    /// lets FormClosing close without asking.
    /// </summary>
    private bool saveDocument()
    {
        if (!this.checkControlsFilled())
            return false;
        switch (this.mode)
        {
            case EditMode.Create:
                if (this.catalogKind == CatalogKind.License)
                {
                    // License create: the session limit and owner id come first, then every shared
                    // and fixed control. The target id of the created item becomes newDocumentId.
                    RefItem created = DelegateBridge.ConvertDetailedRecord3ToRefItem(new DetailedRecord3(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), this.tbName.Text, this.catalogSelectControl.GetSelectedId(), this.tbComment.Text, (int)this.udInnerCode.Value, this.tbAddress.Text.Trim(), this.tbBankBIK.Text.Trim(), this.tbBank.Text.Trim(), this.tbSettlementAcc.Text.Trim(), (CodePage)this.cbFileEncoding.SelectedValue, (int)this.udLevel.Value, (int)this.udAccType.Value, (int)this.udPosition.Value, (int)this.udFinSrc.Value, (int)this.udINN.Value, (int)this.udKPP.Value, (int)this.udExpLimit.Value, (int)this.udRecLimit.Value, (int)this.udRate.Value, (int)this.udPeriod.Value, (int)this.udControl.Value, this.tbGRBSCode.Text, (int)this.udFinSrcDetail.Value, this.cbIsMemberOfHolding.Checked));
                    if (created.GetMode() != ResultCode.Success)
                    {
                        AppContext.ShowError(created.GetDescription());
                        return false;
                    }
                    this.newDocumentId = created.GetTarget().GetId();
                }
                else
                {
                    // Catalog create sends catalogKind and the values from getProperty in place of
                    // the fixed boxes, and returns the linked item's value as the new id.
                    RecordLink link = DelegateBridge.ConvertDetailedRecord2ToRecordLink(new DetailedRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), this.tbName.Text, this.catalogSelectControl.GetSelectedId(), this.tbComment.Text, (int)this.udInnerCode.Value, this.tbAddress.Text.Trim(), this.tbBankBIK.Text.Trim(), this.tbBank.Text.Trim(), this.tbSettlementAcc.Text.Trim(), (CodePage)this.cbFileEncoding.SelectedValue, this.tbGRBSCode.Text, this.catalogKind, this.getProperty()));
                    if (link.GetMode() != ResultCode.Success)
                    {
                        AppContext.ShowError(link.GetDescription());
                        return false;
                    }
                    this.newDocumentId = link.GetLinkedItem().GetValue();
                }
                // Cleared before returning, so the close that follows does not show the
                // unsaved-changes prompt.
                this.hasChanges = false;
                return true;
            case EditMode.Edit:
                if (this.catalogKind == CatalogKind.License)
                {
                    // License update identifies the record by editedRecord.GetLevel(), and the
                    // same value is reported as the id.
                    HolderNode updated = DelegateBridge.ConvertExtendedPayloadToHolderNode(new ExtendedPayload(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), this.editedRecord.GetLevel(), this.tbName.Text, this.catalogSelectControl.GetSelectedId(), this.tbComment.Text, (int)this.udInnerCode.Value, this.tbAddress.Text.Trim(), this.tbBankBIK.Text.Trim(), this.tbBank.Text.Trim(), this.tbSettlementAcc.Text.Trim(), (CodePage)this.cbFileEncoding.SelectedValue, (int)this.udLevel.Value, (int)this.udAccType.Value, (int)this.udPosition.Value, (int)this.udFinSrc.Value, (int)this.udINN.Value, (int)this.udKPP.Value, (int)this.udExpLimit.Value, (int)this.udRecLimit.Value, (int)this.udRate.Value, (int)this.udPeriod.Value, (int)this.udControl.Value, this.tbGRBSCode.Text, (int)this.udFinSrcDetail.Value, this.cbIsMemberOfHolding.Checked));
                    if (updated.GetMode() != ResultCode.Success)
                    {
                        AppContext.ShowError(updated.GetDescription());
                        return false;
                    }
                    this.newDocumentId = this.editedRecord.GetLevel();
                }
                else
                {
                    // Catalog update identifies the definition by GetLength() and sends no catalog
                    // kind; the id reported back is that same length value.
                    SegmentItem segment = DelegateBridge.ConvertTransferRequestToSegmentItem(new TransferRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), this.editedDefinition.GetLength(), this.tbName.Text, this.catalogSelectControl.GetSelectedId(), this.tbComment.Text, (int)this.udInnerCode.Value, this.tbAddress.Text.Trim(), this.tbBankBIK.Text.Trim(), this.tbBank.Text.Trim(), this.tbSettlementAcc.Text.Trim(), (CodePage)this.cbFileEncoding.SelectedValue, this.tbGRBSCode.Text, this.getProperty()));
                    if (segment.GetMode() != ResultCode.Success)
                    {
                        AppContext.ShowError(segment.GetDescription());
                        return false;
                    }
                    this.newDocumentId = this.editedDefinition.GetLength();
                }
                this.hasChanges = false;
                return true;
            // Any other mode saves nothing and keeps the dialog open.
            default:
                return false;
        }
    }

    /// <summary>
    /// Closes with OK only after a successful save. hasChanges is cleared by then, so FormClosing
    /// lets the form close without prompting.
    /// </summary>
    private void saveButtonHandler(object sender, EventArgs e)
    {
        if (!this.saveDocument())
            return;
        this.DialogResult = DialogResult.OK;
        this.Close();
    }

    /// <summary>
    /// Pairs a label with its input control for ControlLayout.
    /// </summary>
    private static ControlBinding createBinding(Label label, Control control)
    {
        ControlBinding binding = new ControlBinding();
        binding.SetLabel(label);
        binding.SetControl(control);
        return binding;
    }

    /// <summary>
    /// Passes three groups of label and input pairs to ControlLayout.AlignLabels: top fields,
    /// shared fields and the fixed property boxes. Load calls it after moveLables. The fixed group
    /// is passed even when its controls are hidden for catalog kinds.
    /// </summary>
    private void setControlLocations()
    {
        this.SuspendLayout();

        // The name and owner labels are first aligned to a common right edge, before the first
        // group is processed.
        Control[] controls = new Control[2] { this.lblName, this.lblResponsiblePerson };
        ControlLayout.AlignRightEdges(controls);

        ControlBinding[] definitions1 = new ControlBinding[]
        {
            createBinding(this.lblName, this.tbName),
            createBinding(this.lblResponsiblePerson, this.catalogSelectControl),
            createBinding(this.lblComment, this.tbComment)
        };
        ControlLayout.AlignLabels(definitions1);

        ControlBinding[] definitions2 = new ControlBinding[]
        {
            createBinding(this.lblInnerCode, this.udInnerCode),
            createBinding(this.lblAddress, this.tbAddress),
            createBinding(this.lblBankBIK, this.tbBankBIK),
            createBinding(this.lblChartOfAccount, this.tbGRBSCode),
            createBinding(this.lblBank, this.tbBank),
            createBinding(this.lblSettlementAccount, this.tbSettlementAcc),
            createBinding(this.lblFileEncoding, this.cbFileEncoding)
        };
        ControlLayout.AlignLabels(definitions2);

        ControlBinding[] definitions3 = new ControlBinding[]
        {
            createBinding(this.lblLevel, this.udLevel),
            createBinding(this.lblAccType, this.udAccType),
            createBinding(this.lblPosition, this.udPosition),
            createBinding(this.lblFinSrc, this.udFinSrc),
            createBinding(this.lblINN, this.udINN),
            createBinding(this.lblKPP, this.udKPP),
            createBinding(this.lblExpLimit, this.udExpLimit),
            createBinding(this.lblRecLimit, this.udRecLimit),
            createBinding(this.lblRate, this.udRate),
            createBinding(this.lblPeriod, this.udPeriod),
            createBinding(this.lblControl, this.udControl),
            createBinding(this.lblFinSrcDetail, this.udFinSrcDetail)
        };
        ControlLayout.AlignLabels(definitions3);
        this.ResumeLayout(true);
    }

    /// <summary>
    /// Создание записи с указанным владельцем
    /// </summary>
    /// <param name="owner">Выбранный владелец записи</param>
    /// <param name="new_id">Идентификатор созданной записи</param>
    /// <returns>Результат</returns>
    public static bool PromptCreate(HierarchyNode owner, out int new_id)
    {
        new_id = -1;
        // Built in Create mode with no record, so setDefaultValues fills the controls and no
        // change comparison runs.
        RecordEditorForm2 form = new RecordEditorForm2(null, CatalogKind.License, null, EditMode.Create);
        try
        {
            // The owner is applied after construction, so it replaces the empty picker that
            // initializeComponent set up.
            if (owner != null)
            {
                form.catalogSelectControl.SetSelectedId(owner.GetId());
                form.catalogSelectControl.SetText(owner.GetCode());
            }
            if (form.ShowDialog() == DialogResult.OK)
            {
                new_id = form.newDocumentId;
                return true;
            }
        }
        finally
        {
            // The form is disposed whether or not the dialog was confirmed; newDocumentId is read
            // before disposal.
            form.Dispose();
        }
        return false;
    }

    /// <summary>
    /// Создание записи справочника указанного типа
    /// </summary>
    /// <param name="owner">Выбранный владелец записи</param>
    /// <param name="kind">Тип справочника</param>
    /// <param name="new_id">Идентификатор созданной записи</param>
    /// <returns>Результат</returns>
    public static bool PromptCreateOfKind(CacheNode owner, CatalogKind kind, out int new_id)
    {
        new_id = -1;
        RecordEditorForm2 form = new RecordEditorForm2(null, kind, null, EditMode.Create);
        try
        {
            if (owner != null)
            {
                form.catalogSelectControl.SetSelectedId(owner.GetId());
                form.catalogSelectControl.SetText(owner.GetCode());
            }
            if (form.ShowDialog() == DialogResult.OK)
            {
                new_id = form.newDocumentId;
                return true;
            }
        }
        finally
        {
            form.Dispose();
        }
        return false;
    }

    /// <summary>
    /// Loads an existing License record by the given id and opens a Create-mode copy of it; saving
    /// creates a new record and leaves the loaded one unchanged. A failed load shows its
    /// description and returns false without opening the form.
    /// </summary>
    public static bool PromptCreateFromRequest(ValidatedValue data, out int new_id)
    {
        new_id = -1;
        ExtendedRecord loaded = DelegateBridge.ConvertVersionedRecordToExtendedRecordAlt(new VersionedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), data.GetId()));
        if (loaded.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(loaded.GetDescription());
            return false;
        }
        // The three-argument constructor loads the record into the controls but does not keep it,
        // and it does not call setDefaultValues.
        RecordEditorForm2 form = new RecordEditorForm2(loaded.GetData(), CatalogKind.License, null);
        try
        {
            if (form.ShowDialog() == DialogResult.OK)
            {
                new_id = form.newDocumentId;
                return true;
            }
        }
        finally
        {
            form.Dispose();
        }
        return false;
    }

    /// <summary>
    /// Catalog counterpart of PromptCreateFromRequest: the loaded detail supplies both the catalog
    /// kind, through GetDescriptor, and the values to pre-fill.
    /// </summary>
    public static bool PromptCreateFromContract(RecordEntry2 data, out int new_id)
    {
        new_id = -1;
        DetailRecord4 loaded = DelegateBridge.ConvertBalanceRequestToDetailRecord4Alt(new BalanceRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), data.GetEntryId()));
        if (loaded.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(loaded.GetDescription());
            return false;
        }
        RecordEditorForm2 form = new RecordEditorForm2(null, loaded.GetDetail().GetDescriptor(), loaded.GetDetail());
        try
        {
            if (form.ShowDialog() == DialogResult.OK)
            {
                new_id = form.newDocumentId;
                return true;
            }
        }
        finally
        {
            form.Dispose();
        }
        return false;
    }

    /// <summary>
    /// Создание записи
    /// </summary>
    /// <param name="new_id">Идентификатор созданной записи</param>
    /// <returns>Результат</returns>
    public static bool PromptCreateBlank(out int new_id)
    {
        // Same as PromptCreate with no owner preselected, so the picker starts empty.
        return PromptCreate(null, out new_id);
    }

    /// <summary>
    /// Создание записи справочника указанного типа
    /// </summary>
    /// <param name="new_id">Идентификатор созданной записи</param>
    /// <param name="kind">Тип справочника</param>
    /// <returns>Результат</returns>
    public static bool PromptCreateBlankOfKind(out int new_id, CatalogKind kind)
    {
        return PromptCreateOfKind(null, kind, out new_id);
    }

    /// <summary>
    /// Редактирование записи
    /// </summary>
    /// <param name="documentId">Идентификатор записи</param>
    /// <returns>Результат</returns>
    public static bool PromptEdit(int documentId)
    {
        // Loads the record to edit; a failed load shows its description and no form is opened.
        ExtendedRecord loaded = DelegateBridge.ConvertVersionedRecordToExtendedRecord(new VersionedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), documentId));
        if (loaded.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(loaded.GetDescription());
            return false;
        }
        // Edit returns only whether the dialog closed with OK. The caller already has the id, so
        // newDocumentId is not read.
        RecordEditorForm2 form = new RecordEditorForm2(loaded.GetData(), CatalogKind.License, null, EditMode.Edit);
        try
        {
            if (form.ShowDialog() == DialogResult.OK)
                return true;
        }
        finally
        {
            form.Dispose();
        }
        return false;
    }

    /// <summary>
    /// Редактирование записи справочника указанного типа
    /// </summary>
    /// <param name="documentId">Идентификатор записи</param>
    /// <param name="kind">Тип справочника</param>
    /// <returns>Результат</returns>
    public static bool PromptEditOfKind(int documentId, CatalogKind kind)
    {
        // Loads the catalog definition to edit through the BalanceRequest path.
        DetailRecord4 loaded = DelegateBridge.ConvertBalanceRequestToDetailRecord4(new BalanceRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), documentId));
        if (loaded.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(loaded.GetDescription());
            return false;
        }
        // The caller's kind, not the loaded detail's descriptor, decides which dynamic fields are
        // built and matched.
        RecordEditorForm2 form = new RecordEditorForm2(null, kind, loaded.GetDetail(), EditMode.Edit);
        try
        {
            if (form.ShowDialog() == DialogResult.OK)
                return true;
        }
        finally
        {
            form.Dispose();
        }
        return false;
    }

    /// <summary>
    /// Central change tracker, ignored while loading and outside Edit mode. When the controls
    /// differ from the loaded object, it shows modifiedTitle, sets hasChanges and enables Save.
    /// When the user returns every value to its original, the base title comes back and Save is
    /// disabled again. It calls the full comparison on every keystroke or value step.
    /// </summary>
    private void afterValueWasChanged()
    {
        if (this.loading)
            return;
        if (this.mode != EditMode.Edit)
            return;
        if (this.HasUnsavedChanges())
        {
            this.Text = this.modifiedTitle;
            this.hasChanges = true;
            this.btnOk.Enabled = true;
            return;
        }
        if (this.catalogKind == CatalogKind.License)
            this.Text = UiText.DetailRecordTitle();
        else
            this.Text = UiText.CatalogRecordTitle();
        this.hasChanges = false;
        this.btnOk.Enabled = false;
    }

    /// <summary>
    /// Named handlers wired in initializeComponent; each one forwards to afterValueWasChanged, as
    /// the lambda handlers on the other controls do.
    /// </summary>
    private void udInnerCode_ValueChanged(object sender, EventArgs e)
    {
        this.afterValueWasChanged();
    }

    private void tbBankBIK_TextChanged(object sender, EventArgs e)
    {
        this.afterValueWasChanged();
    }

    private void udLevel_ValueChanged(object sender, EventArgs e)
    {
        this.afterValueWasChanged();
    }

    private void udAccType_ValueChanged(object sender, EventArgs e)
    {
        this.afterValueWasChanged();
    }

    private void udFinSrc_ValueChanged(object sender, EventArgs e)
    {
        this.afterValueWasChanged();
    }

    private void udINN_ValueChanged(object sender, EventArgs e)
    {
        this.afterValueWasChanged();
    }

    private void udExpLimit_ValueChanged(object sender, EventArgs e)
    {
        this.afterValueWasChanged();
    }

    private void udControl_ValueChanged(object sender, EventArgs e)
    {
        this.afterValueWasChanged();
    }

    private void cbIsMemberOfHolding_CheckedChanged(object sender, EventArgs e)
    {
        this.afterValueWasChanged();
    }

    /// <summary>
    /// initializeComponent never assigns components, so it stays null here; the child controls are
    /// disposed by base.Dispose through the Controls collection.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and positions every fixed control, and wires the change events and the form's Load,
    /// FormClosing and FormClosed handlers. The fixed License boxes sit in gbProps at x 152 from y
    /// 50 in 26-pixel steps, a grid that setLayoutItems reuses for dynamic fields.
    /// </summary>
    private void initializeComponent()
    {
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(RecordEditorForm2));
        this.lblName = new Label();
        this.tbName = new TextBox();
        this.lblResponsiblePerson = new Label();
        this.lblComment = new Label();
        this.tbComment = new TextBox();
        this.lblInnerCode = new Label();
        this.udInnerCode = new NumericUpDown();
        this.lblAddress = new Label();
        this.btnSave = new Button();
        this.tbAddress = new TextBox();
        this.lblBankBIK = new Label();
        this.tbBankBIK = new TextBox();
        this.lblBank = new Label();
        this.tbBank = new TextBox();
        this.lblSettlementAccount = new Label();
        this.tbSettlementAcc = new TextBox();
        this.btnOk = new Button();
        this.lblFileEncoding = new Label();
        this.cbFileEncoding = new ComboBox();
        this.gbProps = new GroupBox();
        this.cbIsMemberOfHolding = new CheckBox();
        this.lblFinSrcDetail = new Label();
        this.udFinSrcDetail = new NumericUpDown();
        this.udControl = new NumericUpDown();
        this.lblControl = new Label();
        this.udPeriod = new NumericUpDown();
        this.lblPeriod = new Label();
        this.udRate = new NumericUpDown();
        this.lblRate = new Label();
        this.udRecLimit = new NumericUpDown();
        this.lblRecLimit = new Label();
        this.udExpLimit = new NumericUpDown();
        this.lblExpLimit = new Label();
        this.udKPP = new NumericUpDown();
        this.lblKPP = new Label();
        this.udINN = new NumericUpDown();
        this.lblINN = new Label();
        this.udFinSrc = new NumericUpDown();
        this.lblFinSrc = new Label();
        this.udPosition = new NumericUpDown();
        this.lblPosition = new Label();
        this.udAccType = new NumericUpDown();
        this.lblAccType = new Label();
        this.udLevel = new NumericUpDown();
        this.lblLevel = new Label();
        this.lblCaption = new Label();
        this.catalogSelectControl = new ValuePicker();
        this.tbGRBSCode = new TextBox();
        this.lblChartOfAccount = new Label();
        ((ISupportInitialize)this.udInnerCode).BeginInit();
        // BeginInit on the numeric boxes and the suspended layouts hold back layout and
        // initialization work until the matching EndInit and ResumeLayout calls at the end.
        this.gbProps.SuspendLayout();
        ((ISupportInitialize)this.udFinSrcDetail).BeginInit();
        ((ISupportInitialize)this.udControl).BeginInit();
        ((ISupportInitialize)this.udPeriod).BeginInit();
        ((ISupportInitialize)this.udRate).BeginInit();
        ((ISupportInitialize)this.udRecLimit).BeginInit();
        ((ISupportInitialize)this.udExpLimit).BeginInit();
        ((ISupportInitialize)this.udKPP).BeginInit();
        ((ISupportInitialize)this.udINN).BeginInit();
        ((ISupportInitialize)this.udFinSrc).BeginInit();
        ((ISupportInitialize)this.udPosition).BeginInit();
        ((ISupportInitialize)this.udAccType).BeginInit();
        ((ISupportInitialize)this.udLevel).BeginInit();
        this.SuspendLayout();
        this.lblName.AutoSize = true;
        this.lblName.Location = new Point(12, 9);
        this.lblName.Name = "lblName";
        this.lblName.Size = new Size(57, 13);
        this.lblName.TabIndex = 0;
        this.lblName.Text = UiText.NameLabel();
        this.tbName.Location = new Point(75, 6);
        this.tbName.MaxLength = 100;
        this.tbName.Name = "tbName";
        this.tbName.Size = new Size(312, 20);
        this.tbName.TabIndex = 1;
        // Text edits feed change tracking; during construction the loading flag makes them return
        // early.
        this.tbName.TextChanged += new EventHandler((sender, e) => this.afterValueWasChanged());
        this.lblResponsiblePerson.AutoSize = true;
        this.lblResponsiblePerson.Location = new Point(21, 35);
        this.lblResponsiblePerson.Name = "lblResponsiblePerson";
        this.lblResponsiblePerson.Size = new Size(42, 13);
        this.lblResponsiblePerson.TabIndex = 2;
        this.lblResponsiblePerson.Text = UiText.ResponsiblePersonCaption();
        this.lblComment.AutoSize = true;
        this.lblComment.Location = new Point(12, 61);
        this.lblComment.Name = "lblComment";
        this.lblComment.Size = new Size(77, 13);
        this.lblComment.TabIndex = 4;
        this.lblComment.Text = UiText.CommentProp();
        this.tbComment.Location = new Point(95, 58);
        this.tbComment.MaxLength = 1000;
        this.tbComment.Multiline = true;
        this.tbComment.Name = "tbComment";
        this.tbComment.Size = new Size(292, 59);
        this.tbComment.TabIndex = 5;
        this.tbComment.TextChanged += new EventHandler((sender, e) => this.afterValueWasChanged());
        this.lblInnerCode.AutoSize = true;
        this.lblInnerCode.Location = new Point(43, 133);
        this.lblInnerCode.Name = "lblInnerCode";
        this.lblInnerCode.Size = new Size(231, 13);
        this.lblInnerCode.TabIndex = 6;
        this.lblInnerCode.Text = UiText.InnerCodeLabel();
        this.udInnerCode.Location = new Point(280, 131);
        // udInnerCode never goes below 1, so the weight or scale that a load method assigns must
        // be at least 1.
        this.udInnerCode.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.udInnerCode.Name = "udInnerCode";
        this.udInnerCode.Size = new Size(84, 20);
        this.udInnerCode.TabIndex = 7;
        this.udInnerCode.Value = new decimal(new int[] { 1, 0, 0, 0 });
        this.udInnerCode.ValueChanged += new EventHandler(this.udInnerCode_ValueChanged);
        this.lblAddress.AutoSize = true;
        this.lblAddress.Location = new Point(142, 160);
        this.lblAddress.Name = ResourceStore.ResolveString(-415537119);
        this.lblAddress.Size = new Size(132, 13);
        this.lblAddress.TabIndex = 8;
        this.lblAddress.Text = UiText.AddressLabel();
        // This button's DialogResult is Cancel and it is the form's CancelButton, so a click or
        // Esc closes without OK; FormClosing still asks about unsaved edits in Edit mode.
        this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnSave.DialogResult = DialogResult.Cancel;
        this.btnSave.Image = Images.GetCloseImage();
        this.btnSave.ImageAlign = ContentAlignment.MiddleLeft;
        this.btnSave.Location = new Point(299, 701);
        this.btnSave.Name = "btnSave";
        this.btnSave.Size = new Size(93, 23);
        this.btnSave.TabIndex = 45;
        this.btnSave.Text = UiText.CloseButtonText();
        this.btnSave.UseVisualStyleBackColor = true;
        this.btnSave.Click += new EventHandler((sender, e) => this.Close());
        this.tbAddress.Location = new Point(280, 157);
        // MaxLength limits only typed input; text assigned from code by the load methods is not
        // cut.
        this.tbAddress.MaxLength = 10;
        this.tbAddress.Name = "tbAddress";
        this.tbAddress.Size = new Size(107, 20);
        this.tbAddress.TabIndex = 10;
        this.tbAddress.TextChanged += new EventHandler((sender, e) => this.afterValueWasChanged());
        this.lblBankBIK.AutoSize = true;
        this.lblBankBIK.Location = new Point(93, 186);
        this.lblBankBIK.Name = ResourceStore.ResolveString(-415536918);
        this.lblBankBIK.Size = new Size(181, 13);
        this.lblBankBIK.TabIndex = 11;
        this.lblBankBIK.Text = UiText.BankBIKLabel();
        this.tbBankBIK.Location = new Point(280, 183);
        this.tbBankBIK.MaxLength = 10;
        this.tbBankBIK.Name = "tbBankBIK";
        this.tbBankBIK.Size = new Size(107, 20);
        this.tbBankBIK.TabIndex = 12;
        this.tbBankBIK.TextChanged += new EventHandler(this.tbBankBIK_TextChanged);
        this.lblBank.AutoSize = true;
        this.lblBank.Location = new Point(12, 238);
        this.lblBank.Name = ResourceStore.ResolveString(-415536956);
        this.lblBank.Size = new Size(262, 13);
        this.lblBank.TabIndex = 13;
        this.lblBank.Text = UiText.BankLabel();
        this.tbBank.Location = new Point(280, 235);
        this.tbBank.MaxLength = 50;
        this.tbBank.Name = "tbBank";
        this.tbBank.Size = new Size(107, 20);
        this.tbBank.TabIndex = 14;
        this.tbBank.TextChanged += new EventHandler((sender, e) => this.afterValueWasChanged());
        this.lblSettlementAccount.AutoSize = true;
        this.lblSettlementAccount.Location = new Point(23, 265);
        this.lblSettlementAccount.Name = ResourceStore.ResolveString(-415537016);
        this.lblSettlementAccount.Size = new Size(251, 13);
        this.lblSettlementAccount.TabIndex = 15;
        this.lblSettlementAccount.Text = UiText.SettlementAccountLabel();
        this.tbSettlementAcc.Location = new Point(280, 262);
        this.tbSettlementAcc.MaxLength = 50;
        this.tbSettlementAcc.Name = "tbSettlementAcc";
        this.tbSettlementAcc.Size = new Size(107, 20);
        this.tbSettlementAcc.TabIndex = 16;
        this.tbSettlementAcc.TextChanged += new EventHandler((sender, e) => this.afterValueWasChanged());
        this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnOk.Image = Images.GetSaveImage();
        this.btnOk.ImageAlign = ContentAlignment.MiddleLeft;
        this.btnOk.Location = new Point(186, 701);
        this.btnOk.Name = "btnOk";
        this.btnOk.Size = new Size(107, 23);
        this.btnOk.TabIndex = 43;
        this.btnOk.Text = UiText.SaveButtonText();
        this.btnOk.UseVisualStyleBackColor = true;
        // btnOk is also the AcceptButton, so Enter runs the same save path.
        this.btnOk.Click += new EventHandler(this.saveButtonHandler);
        this.lblFileEncoding.AutoSize = true;
        this.lblFileEncoding.Location = new Point(153, 291);
        this.lblFileEncoding.Name = "lblFileEncoding";
        this.lblFileEncoding.Size = new Size(121, 13);
        this.lblFileEncoding.TabIndex = 18;
        this.lblFileEncoding.Text = UiText.FileEncodingLabel();
        // DropDownList allows no free text, so any selection is one of the listed EncodingOption
        // items.
        this.cbFileEncoding.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cbFileEncoding.FormattingEnabled = true;
        this.cbFileEncoding.Location = new Point(280, 288);
        this.cbFileEncoding.Name = "cbFileEncoding";
        this.cbFileEncoding.Size = new Size(107, 21);
        this.cbFileEncoding.TabIndex = 19;
        this.cbFileEncoding.SelectedIndexChanged += new EventHandler((sender, e) => this.afterValueWasChanged());
        // The fixed License boxes and the caption label live inside gbProps; for catalog kinds
        // setLayoutItems hides all of them and adds the dynamic rows.
        this.gbProps.Controls.Add(this.cbIsMemberOfHolding);
        this.gbProps.Controls.Add(this.lblFinSrcDetail);
        this.gbProps.Controls.Add(this.udFinSrcDetail);
        this.gbProps.Controls.Add(this.udControl);
        this.gbProps.Controls.Add(this.lblControl);
        this.gbProps.Controls.Add(this.udPeriod);
        this.gbProps.Controls.Add(this.lblPeriod);
        this.gbProps.Controls.Add(this.udRate);
        this.gbProps.Controls.Add(this.lblRate);
        this.gbProps.Controls.Add(this.udRecLimit);
        this.gbProps.Controls.Add(this.lblRecLimit);
        this.gbProps.Controls.Add(this.udExpLimit);
        this.gbProps.Controls.Add(this.lblExpLimit);
        this.gbProps.Controls.Add(this.udKPP);
        this.gbProps.Controls.Add(this.lblKPP);
        this.gbProps.Controls.Add(this.udINN);
        this.gbProps.Controls.Add(this.lblINN);
        this.gbProps.Controls.Add(this.udFinSrc);
        this.gbProps.Controls.Add(this.lblFinSrc);
        this.gbProps.Controls.Add(this.udPosition);
        this.gbProps.Controls.Add(this.lblPosition);
        this.gbProps.Controls.Add(this.udAccType);
        this.gbProps.Controls.Add(this.lblAccType);
        this.gbProps.Controls.Add(this.udLevel);
        this.gbProps.Controls.Add(this.lblLevel);
        this.gbProps.Controls.Add(this.lblCaption);
        this.gbProps.Location = new Point(9, 316);
        this.gbProps.Name = "gbProps";
        this.gbProps.Size = new Size(383, 366);
        this.gbProps.TabIndex = 20;
        this.gbProps.TabStop = false;
        this.gbProps.Text = UiText.PropertiesGroupTitle();
        this.cbIsMemberOfHolding.AutoSize = true;
        // The checkbox shares the row at y 79 with udAccType, to the right of its box.
        this.cbIsMemberOfHolding.Location = new Point(246, 79);
        this.cbIsMemberOfHolding.Name = "cbIsMemberOfHolding";
        this.cbIsMemberOfHolding.Size = new Size(113, 17);
        this.cbIsMemberOfHolding.TabIndex = 44;
        this.cbIsMemberOfHolding.Text = UiText.HoldingMemberCheckText();
        this.cbIsMemberOfHolding.UseVisualStyleBackColor = true;
        this.cbIsMemberOfHolding.CheckedChanged += new EventHandler(this.cbIsMemberOfHolding_CheckedChanged);
        this.lblFinSrcDetail.AutoSize = true;
        this.lblFinSrcDetail.Location = new Point(60, 338);
        this.lblFinSrcDetail.Name = "lblFinSrcDetail";
        this.lblFinSrcDetail.Size = new Size(86, 13);
        this.lblFinSrcDetail.TabIndex = 43;
        this.lblFinSrcDetail.Text = UiText.FinSrcDetailLabel();
        this.udFinSrcDetail.Location = new Point(152, 336);
        this.udFinSrcDetail.Name = "udFinSrcDetail";
        this.udFinSrcDetail.Size = new Size(88, 20);
        this.udFinSrcDetail.TabIndex = 42;
        this.udFinSrcDetail.ValueChanged += new EventHandler((sender, e) => this.afterValueWasChanged());
        this.udControl.Location = new Point(152, 310);
        this.udControl.Name = "udControl";
        this.udControl.Size = new Size(88, 20);
        this.udControl.TabIndex = 41;
        this.udControl.ValueChanged += new EventHandler(this.udControl_ValueChanged);
        this.lblControl.AutoSize = true;
        this.lblControl.Location = new Point(69, 312);
        this.lblControl.Name = "lblControl";
        this.lblControl.Size = new Size(77, 13);
        this.lblControl.TabIndex = 21;
        this.lblControl.Text = UiText.CommentProp();
        this.udPeriod.Location = new Point(152, 284);
        this.udPeriod.Name = "udPeriod";
        this.udPeriod.Size = new Size(88, 20);
        this.udPeriod.TabIndex = 39;
        this.udPeriod.ValueChanged += new EventHandler((sender, e) => this.afterValueWasChanged());
        this.lblPeriod.AutoSize = true;
        this.lblPeriod.Location = new Point(95, 286);
        this.lblPeriod.Name = "lblPeriod";
        this.lblPeriod.Size = new Size(51, 13);
        this.lblPeriod.TabIndex = 19;
        this.lblPeriod.Text = UiText.PeriodLabel();
        this.udRate.Location = new Point(152, 258);
        this.udRate.Name = "udRate";
        this.udRate.Size = new Size(88, 20);
        this.udRate.TabIndex = 37;
        this.udRate.ValueChanged += new EventHandler((sender, e) => this.afterValueWasChanged());
        this.lblRate.AutoSize = true;
        this.lblRate.Location = new Point(45, 260);
        this.lblRate.Name = "lblRate";
        this.lblRate.Size = new Size(101, 13);
        this.lblRate.TabIndex = 17;
        this.lblRate.Text = UiText.ProjectNameProp();
        this.udRecLimit.Location = new Point(152, 232);
        this.udRecLimit.Name = "udRecLimit";
        this.udRecLimit.Size = new Size(88, 20);
        this.udRecLimit.TabIndex = 35;
        this.udRecLimit.ValueChanged += new EventHandler((sender, e) => this.afterValueWasChanged());
        this.lblRecLimit.AutoSize = true;
        this.lblRecLimit.Location = new Point(38, 234);
        this.lblRecLimit.Name = "lblRecLimit";
        this.lblRecLimit.Size = new Size(108, 13);
        this.lblRecLimit.TabIndex = 15;
        this.lblRecLimit.Text = UiText.RecLimitLabel();
        this.udExpLimit.Location = new Point(152, 206);
        this.udExpLimit.Name = "udExpLimit";
        this.udExpLimit.Size = new Size(88, 20);
        this.udExpLimit.TabIndex = 33;
        this.udExpLimit.ValueChanged += new EventHandler(this.udExpLimit_ValueChanged);
        this.lblExpLimit.AutoSize = true;
        this.lblExpLimit.Location = new Point(23, 208);
        this.lblExpLimit.Name = "lblExpLimit";
        this.lblExpLimit.Size = new Size(123, 13);
        this.lblExpLimit.TabIndex = 13;
        this.lblExpLimit.Text = UiText.ContractorNameProp();
        this.udKPP.Location = new Point(152, 180);
        this.udKPP.Name = "udKPP";
        this.udKPP.Size = new Size(88, 20);
        this.udKPP.TabIndex = 31;
        this.udKPP.ValueChanged += new EventHandler((sender, e) => this.afterValueWasChanged());
        this.lblKPP.AutoSize = true;
        this.lblKPP.Location = new Point(58, 182);
        this.lblKPP.Name = "lblKPP";
        this.lblKPP.Size = new Size(88, 13);
        this.lblKPP.TabIndex = 11;
        this.lblKPP.Text = UiText.KPPLabel();
        this.udINN.Location = new Point(152, 154);
        this.udINN.Name = "udINN";
        this.udINN.Size = new Size(88, 20);
        this.udINN.TabIndex = 29;
        this.udINN.ValueChanged += new EventHandler(this.udINN_ValueChanged);
        this.lblINN.AutoSize = true;
        this.lblINN.Location = new Point(84, 156);
        this.lblINN.Name = "lblINN";
        this.lblINN.Size = new Size(62, 13);
        this.lblINN.TabIndex = 9;
        this.lblINN.Text = UiText.INNLabel();
        this.udFinSrc.Location = new Point(152, 128);
        this.udFinSrc.Name = "udFinSrc";
        this.udFinSrc.Size = new Size(88, 20);
        this.udFinSrc.TabIndex = 27;
        this.udFinSrc.ValueChanged += new EventHandler(this.udFinSrc_ValueChanged);
        this.lblFinSrc.AutoSize = true;
        this.lblFinSrc.Location = new Point(80, 130);
        this.lblFinSrc.Name = "lblFinSrc";
        this.lblFinSrc.Size = new Size(66, 13);
        this.lblFinSrc.TabIndex = 7;
        this.lblFinSrc.Text = UiText.FinSrcLabel();
        this.udPosition.Location = new Point(152, 102);
        this.udPosition.Name = "udPosition";
        this.udPosition.Size = new Size(88, 20);
        this.udPosition.TabIndex = 25;
        this.udPosition.ValueChanged += new EventHandler((sender, e) => this.afterValueWasChanged());
        this.lblPosition.AutoSize = true;
        this.lblPosition.Location = new Point(113, 104);
        this.lblPosition.Name = "lblPosition";
        this.lblPosition.Size = new Size(33, 13);
        this.lblPosition.TabIndex = 5;
        this.lblPosition.Text = UiText.PositionLabel();
        this.udAccType.Location = new Point(152, 76);
        this.udAccType.Name = "udAccType";
        this.udAccType.Size = new Size(88, 20);
        this.udAccType.TabIndex = 23;
        this.udAccType.ValueChanged += new EventHandler(this.udAccType_ValueChanged);
        this.lblAccType.AutoSize = true;
        this.lblAccType.Location = new Point(24, 78);
        this.lblAccType.Name = "lblAccType";
        this.lblAccType.Size = new Size(122, 13);
        this.lblAccType.TabIndex = 3;
        this.lblAccType.Text = UiText.AccTypeLabel();
        this.udLevel.Location = new Point(152, 50);
        this.udLevel.Name = "udLevel";
        this.udLevel.Size = new Size(88, 20);
        this.udLevel.TabIndex = 21;
        this.udLevel.ValueChanged += new EventHandler(this.udLevel_ValueChanged);
        this.lblLevel.AutoSize = true;
        this.lblLevel.Location = new Point(42, 52);
        this.lblLevel.Name = "lblLevel";
        this.lblLevel.Size = new Size(104, 13);
        this.lblLevel.TabIndex = 1;
        this.lblLevel.Text = UiText.LevelLabel();
        this.lblCaption.AutoSize = true;
        this.lblCaption.Location = new Point(8, 16);
        this.lblCaption.Name = "lblCaption";
        this.lblCaption.Size = new Size(265, 26);
        this.lblCaption.TabIndex = 0;
        this.lblCaption.Text = UiText.PropertiesCaption();
        this.catalogSelectControl.Location = new Point(75, 32);
        this.catalogSelectControl.Name = "catalogSelectControl";
        this.catalogSelectControl.SetSuppressClick(false);
        this.catalogSelectControl.SetSelectedId(null);
        this.catalogSelectControl.SetText(string.Empty);
        this.catalogSelectControl.Size = new Size(312, 20);
        this.catalogSelectControl.TabIndex = 3;
        // Browse opens the selector for the current kind: HierarchyNodeSelector for License,
        // ImportFormatForm.SelectGroup for catalog kinds. Only a confirmed choice changes the
        // picker. A confirmed null clears both id and text, and either way change tracking runs
        // again.
        this.catalogSelectControl.AddBrowseRequested(new EventHandler((sender, e) =>
        {
            bool selected = false;
            if (this.catalogKind == CatalogKind.License)
            {
                // The current id is passed in as the starting selection.
                HierarchyNode node = HierarchyNodeSelector.Select(this.catalogSelectControl.GetSelectedId(), null, out selected);
                if (selected)
                {
                    if (node == null)
                    {
                        this.catalogSelectControl.SetSelectedId(null);
                        this.catalogSelectControl.SetText(string.Empty);
                    }
                    else
                    {
                        this.catalogSelectControl.SetSelectedId(node.GetId());
                        this.catalogSelectControl.SetText(node.GetCode());
                    }
                    this.afterValueWasChanged();
                }
                return;
            }
            // The catalog kind is passed on, so the selector lists groups of the same catalog.
            CacheNode cacheNode = ImportFormatForm.SelectGroup(this.catalogSelectControl.GetSelectedId(), null, out selected, this.catalogKind);
            if (selected)
            {
                if (cacheNode == null)
                {
                    this.catalogSelectControl.SetSelectedId(null);
                    this.catalogSelectControl.SetText(string.Empty);
                }
                else
                {
                    this.catalogSelectControl.SetSelectedId(cacheNode.GetId());
                    this.catalogSelectControl.SetText(cacheNode.GetCode());
                }
                this.afterValueWasChanged();
            }
        }));
        this.tbGRBSCode.Location = new Point(280, 209);
        this.tbGRBSCode.MaxLength = 10;
        this.tbGRBSCode.Name = "tbGRBSCode";
        this.tbGRBSCode.Size = new Size(107, 20);
        this.tbGRBSCode.TabIndex = 13;
        this.tbGRBSCode.TextChanged += new EventHandler((sender, e) => this.afterValueWasChanged());
        this.lblChartOfAccount.AutoSize = true;
        this.lblChartOfAccount.Location = new Point(66, 212);
        this.lblChartOfAccount.Name = ResourceStore.ResolveString(-415545940);
        this.lblChartOfAccount.Size = new Size(208, 13);
        this.lblChartOfAccount.TabIndex = 47;
        this.lblChartOfAccount.Text = UiText.ChartOfAccountLabel();
        AcceptButton = this.btnOk;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        CancelButton = this.btnSave;
        // Designer client height is 732; for catalog kinds, setLayoutItems later sets Height from
        // the number of dynamic rows.
        ClientSize = new Size(400, 732);
        this.Controls.Add(this.lblChartOfAccount);
        this.Controls.Add(this.tbGRBSCode);
        this.Controls.Add(this.gbProps);
        this.Controls.Add(this.cbFileEncoding);
        this.Controls.Add(this.lblFileEncoding);
        this.Controls.Add(this.btnOk);
        this.Controls.Add(this.tbSettlementAcc);
        this.Controls.Add(this.lblSettlementAccount);
        this.Controls.Add(this.tbBank);
        this.Controls.Add(this.lblBank);
        this.Controls.Add(this.tbBankBIK);
        this.Controls.Add(this.lblBankBIK);
        this.Controls.Add(this.tbAddress);
        this.Controls.Add(this.btnSave);
        this.Controls.Add(this.lblAddress);
        this.Controls.Add(this.udInnerCode);
        this.Controls.Add(this.lblInnerCode);
        this.Controls.Add(this.tbComment);
        this.Controls.Add(this.lblComment);
        this.Controls.Add(this.catalogSelectControl);
        this.Controls.Add(this.lblResponsiblePerson);
        this.Controls.Add(this.tbName);
        this.Controls.Add(this.lblName);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "RecordForm";
        this.Text = UiText.RecordFormTitle();
        // Close guard: only Edit mode with hasChanges asks the question. No discards the edits.
        // Cancel keeps the form open. Yes saves, and keeps the form open if saving fails; on
        // success DialogResult becomes OK so the Prompt* caller reports a save.
        this.FormClosing += (FormClosingEventHandler)((sender, e) =>
        {
            if (this.mode != EditMode.Edit)
            {
                e.Cancel = false;
            }
            else
            {
                if (!this.hasChanges)
                {
                    e.Cancel = false;
                }
                else
                {
                    DialogResult dialogResult = AppContext.AskYesNo(UiText.CloseFormWithoutSaveQuestion());
                    switch (dialogResult)
                    {
                        case DialogResult.No:
                            e.Cancel = false;
                            break;
                        case DialogResult.Cancel:
                            e.Cancel = true;
                            break;
                        case DialogResult.Yes:
                            // saveDocument shows its own error, so a failed save only needs to
                            // cancel the close.
                            e.Cancel = !(this.saveDocument());
                            if (!e.Cancel)
                                this.DialogResult = DialogResult.OK;
                            break;
                    }
                }
            }
        });
        // After an Edit dialog closes, by any route, one more request is sent for the edited id,
        // editedRecord.GetLevel() for License or editedDefinition.GetLength() otherwise; its
        // result is not checked.
        this.FormClosed += (FormClosedEventHandler)((sender, e) =>
        {
            if (this.mode != EditMode.Edit)
                return;
            if (this.catalogKind == CatalogKind.License)
            {
                DelegateBridge.ConvertVersionedRecordToKeyedTextEntry(new VersionedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), this.editedRecord.GetLevel()));
                return;
            }
            DelegateBridge.ConvertBalanceRequestToKeyedTextEntry(new BalanceRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), this.editedDefinition.GetLength()));
        });
        // Load runs once the controls exist. Focus goes to the name box, and Save starts disabled
        // in Edit mode until a change is detected. The dynamic labels are then moved before the
        // designer labels are aligned.
        this.Load += (EventHandler)((sender, e) =>
        {
            this.ActiveControl = this.tbName;
            if (this.mode == EditMode.Edit)
                this.btnOk.Enabled = false;
            this.moveLables();
            this.setControlLocations();
        });
        ((ISupportInitialize)this.udInnerCode).EndInit();
        // Group layout resumes before the form's own layout at the end, matching the order in
        // which they were suspended.
        this.gbProps.ResumeLayout(false);
        this.gbProps.PerformLayout();
        ((ISupportInitialize)this.udFinSrcDetail).EndInit();
        ((ISupportInitialize)this.udControl).EndInit();
        ((ISupportInitialize)this.udPeriod).EndInit();
        ((ISupportInitialize)this.udRate).EndInit();
        ((ISupportInitialize)this.udRecLimit).EndInit();
        ((ISupportInitialize)this.udExpLimit).EndInit();
        ((ISupportInitialize)this.udKPP).EndInit();
        ((ISupportInitialize)this.udINN).EndInit();
        ((ISupportInitialize)this.udFinSrc).EndInit();
        ((ISupportInitialize)this.udPosition).EndInit();
        ((ISupportInitialize)this.udAccType).EndInit();
        ((ISupportInitialize)this.udLevel).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
