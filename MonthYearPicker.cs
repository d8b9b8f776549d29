/*
 * Shows a fixed-size control with month and year drop-downs and reports the chosen month as a
 * period through IPeriodProvider. GetFromDate builds the first day, GetToDate delegates to
 * FileHelpers.GetMonthEnd, and GetPeriodOwner packs both into a DateRange2 of PeriodType.Month.
 * The file also holds RecordKey, a NodeBase with one integer key, and PayloadRecord3, which writes
 * and reads a revision plus a length-prefixed byte array. PaymentEntryDialog creates or edits a
 * payment document through DelegateBridge calls. Its static entry points load the direction list,
 * build the dialog, show it modally and dispose it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TortaRo.Common;

/// <summary>
/// Both selection handlers pin the picker. The year handler puts back 2015 and the month handler
/// puts back index 10, each after a warning.
/// </summary>
public sealed class MonthYearPicker : UserControl, IPeriodProvider
{
    private IContainer components;
    private Label monthLabel;
    private Label yearLabel;
    private ComboBox monthComboBox;
    private ComboBox yearComboBox;

    public MonthYearPicker()
    {
        // InitializeComponent must run first, because ArrangeControls and the fill calls read the
        // label and combo fields it assigns, and those are null before it.
        InitializeComponent();
        ArrangeControls();

        // The same false argument is passed again in SelectedMonth, so filling and reading the
        // month combo use one setting.
        DateComboHelper.FillMonthCombo(monthComboBox, false);
        DateComboHelper.FillYearCombo(yearComboBox);
    }

    private void ArrangeControls()
    {
        // Layout is suspended while both label and control pairs are aligned, so the moves are
        // applied in one pass at ResumeLayout(true).
        this.SuspendLayout();

        ControlBinding monthBinding = new ControlBinding();
        monthBinding.SetLabel(monthLabel);
        monthBinding.SetControl(monthComboBox);

        ControlBinding yearBinding = new ControlBinding();
        yearBinding.SetLabel(yearLabel);
        yearBinding.SetControl(yearComboBox);

        ControlBinding[] bindings = new ControlBinding[]
                    {
                        monthBinding,
                        yearBinding
                    };

        ControlLayout.AlignLabels(bindings);

        this.ResumeLayout(true);
    }

    public int SelectedMonth() { return DateComboHelper.GetSelectedMonth(monthComboBox, false); }
    /// <summary>
    /// This unboxes the selected item as int. With no selection, SelectedItem is null and the cast
    /// throws NullReferenceException.
    /// </summary>
    public int SelectedYear() { return (int)yearComboBox.SelectedItem; }

    /// <summary>
    /// This is always the first day of the selected month and year.
    /// </summary>
    public DateTime GetFromDate() { return new DateTime(SelectedYear(), SelectedMonth(), 1); }

    public DateTime GetToDate() { return FileHelpers.GetMonthEnd(SelectedYear(), SelectedMonth()); }

    /// <summary>
    /// It returns true unconditionally, so callers always see this provider as having a period.
    /// </summary>
    public bool HasPeriod() { return true; }

    /// <summary>
    /// GetFromDate and GetToDate are called separately, and each reads the combos again.
    /// </summary>
    public DateRange2 GetPeriodOwner() { return new DateRange2(GetFromDate(), GetToDate(), PeriodType.Month); }

    /// <summary>
    /// Any year other than 2015 shows a warning and sets the selection back. That assignment raises
    /// SelectedIndexChanged again, which then passes the check, so the handler does not loop.
    /// </summary>
    private void OnYearChanged(object sender, EventArgs e)
    {
        if ((int)yearComboBox.SelectedItem != 2015)
        {
            AppContext.ShowWarning(UiText.WarnYearDependency());
            yearComboBox.SelectedItem = 2015;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Both combos use DropDownList, so only filled items can be chosen. Equal minimum and maximum
    /// sizes fix the control at 250 by 60.
    /// </summary>
    private void InitializeComponent()
    {
        monthLabel = new Label();
        yearLabel = new Label();
        monthComboBox = new ComboBox();
        yearComboBox = new ComboBox();
        this.SuspendLayout();
        monthLabel.AutoSize = true;
        monthLabel.Location = new Point(3, 9);
        monthLabel.Name = ResourceStore.ResolveString(-415538653);
        monthLabel.Size = new Size(40, 13);
        monthLabel.TabIndex = 0;
        monthLabel.Text = UiText.MonthLabel();
        yearLabel.AutoSize = true;
        yearLabel.Location = new Point(18, 36);
        yearLabel.Name = ResourceStore.ResolveString(-415538640);
        yearLabel.Size = new Size(25, 13);
        yearLabel.TabIndex = 1;
        yearLabel.Text = UiText.YearLabel();
        monthComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        monthComboBox.FormattingEnabled = true;
        monthComboBox.Location = new Point(49, 6);
        monthComboBox.Name = ResourceStore.ResolveString(-415535772);
        monthComboBox.Size = new Size(198, 21);
        monthComboBox.TabIndex = 2;
        monthComboBox.SelectedIndexChanged += delegate(object sender, EventArgs e)
        {
            if (monthComboBox.SelectedIndex != 10)
            {
                AppContext.ShowWarning(UiText.WarnMonthDependency());
                monthComboBox.SelectedIndex = 10;
            }
        };

        yearComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        yearComboBox.FormattingEnabled = true;
        yearComboBox.Location = new Point(49, 33);
        yearComboBox.Name = ResourceStore.ResolveString(-415535760);
        yearComboBox.Size = new Size(198, 21);
        yearComboBox.TabIndex = 3;
        yearComboBox.SelectedIndexChanged += new EventHandler(OnYearChanged);

        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(yearComboBox);
        this.Controls.Add(monthComboBox);
        this.Controls.Add(yearLabel);
        this.Controls.Add(monthLabel);
        this.MaximumSize = new Size(250, 60);
        this.MinimumSize = new Size(250, 60);
        this.Name = ResourceStore.ResolveString(-415535869);
        this.Size = new Size(250, 60);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}

/// <summary>
/// The parameterless constructor leaves Key at 0.
/// </summary>
internal sealed class RecordKey : NodeBase
{
    internal int Key;

    public RecordKey()
    {
    }

    public RecordKey(int key)
    {
        Key = key;
    }

    public int GetKey()
    {
        return Key;
    }
}

/// <summary>
/// The serialized layout is, in order: the revision as Int32, the payload length as Int32, then the
/// raw bytes. A length of -1 stands for a null payload, so null and an empty array (length 0) stay
/// distinct.
/// </summary>
internal sealed class PayloadRecord3 : BinaryPayload2
{
    public PayloadRecord3()
    {
    }

    public PayloadRecord3(int recordId, byte[] data) : base(recordId, data)
    {
    }

    /// <summary>
    /// Example: revision 3 with a 5-byte payload writes 4 + 4 + 5 = 13 bytes. A null payload writes
    /// 8 bytes, the last four holding -1.
    /// </summary>
    public void Write(BinaryWriter writer)
    {
        writer.Write(revision);
        if (payload == null)
        {
            writer.Write(-1);
            return;
        }
        writer.Write(payload.Length);
        writer.Write(payload, 0, payload.Length);
    }

    /// <summary>
    /// The reader must be positioned at a record written by Write, because fields are read back in
    /// the same order with no marker.
    /// </summary>
    public static PayloadRecord3 Read(BinaryReader reader)
    {
        PayloadRecord3 record = new PayloadRecord3();
        record.ReadFrom(reader);
        return record;
    }

    private void ReadFrom(BinaryReader reader)
    {
        revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        if (length < 0)
        {
            payload = null;
            return;
        }
        payload = new byte[length];
        // ReadBytes returns a shorter array if the stream ends early, so payload.Length can be
        // less than the stored length.
        payload = reader.ReadBytes(length);
    }
}

/// <summary>
/// This is a modal form for one payment document: number, date, direction and notes. SaveChanges
/// sends the fields through DelegateBridge and stores the resulting id in savedId, which the static
/// pickers hand back to callers.
/// </summary>
internal sealed class PaymentEntryDialog : DialogBase
{
    private DocumentHeader document;
    private PayDirection[] directions;
    private Listing listing;
    private IContainer components;
    private Label numberLabel;
    private TextBox numberTextBox;
    private Label dateLabel;
    private DateTimePicker datePicker;
    private Label directionLabel;
    private ComboBox directionComboBox;
    private Label notesLabel;
    private TextBox notesTextBox;
    /// <summary>
    /// It stays -1 until SaveChanges succeeds.
    /// </summary>
    private int savedId = -1;
    /// <summary>
    /// ApplyListing sets it only when a listing is attached. It is sent with new documents and
    /// stops the default direction from being applied.
    /// </summary>
    private Nullable<int> listingNumber = null;

    /// <summary>
    /// Edit mode reads the document, so it needs a non-null document. Its values are copied into
    /// the inputs, and the direction combo is then disabled, matching the edit save, which sends no
    /// direction.
    /// </summary>
    private PaymentEntryDialog(DocumentHeader document, PayDirection[] directions, EditMode mode)
    {
        this.document = document;
        this.directions = directions;
        SetEditMode(mode);

        InitializeComponent();

        TitleText = UiText.PaymentTitle();
        this.Text = TitleText;
        this.datePicker.Value = new DateTime(2015, 11, 30);

        this.Load += new EventHandler(this.OnDialogLoad);

        // Binding the array selects its first item, so SelectedIndex is reset to -1 to start with
        // no direction chosen.
        this.directionComboBox.DataSource = this.directions;
        this.directionComboBox.SelectedIndex = -1;

        if (GetEditMode() == EditMode.Edit)
        {
            this.numberTextBox.Text = this.document.GetTitle();
            this.datePicker.Value = this.document.GetDate();
            this.directionComboBox.SelectedValue = this.document.GetPayDirection();
            this.notesTextBox.Text = this.document.GetNotes();
        }

        if (GetEditMode() == EditMode.Edit)
        {
            this.directionComboBox.Enabled = false;
        }
    }

    /// <summary>
    /// This builds a Create-mode dialog prefilled from an appointment. The document stays null.
    /// </summary>
    private PaymentEntryDialog(AppointmentRecord appointment, PayDirection[] directions)
    {
        this.document = null;
        this.directions = directions;

        SetEditMode(EditMode.Create);

        InitializeComponent();

        TitleText = UiText.PaymentTitle();
        this.Text = TitleText;
        this.datePicker.Value = DateTime.Now.Date;

        this.Load += new EventHandler(this.OnDialogLoad);

        this.directionComboBox.DataSource = this.directions;
        this.directionComboBox.SelectedIndex = -1;

        this.numberTextBox.Text = appointment.GetName();
        this.datePicker.Value = appointment.GetDate();
        this.directionComboBox.SelectedValue = appointment.GetType();
        this.notesTextBox.Text = appointment.GetReference();
    }

    /// <summary>
    /// This applies when the user cannot edit everything and holds edit rights for only one side.
    /// Income-only users get the Receipts direction and expense-only users get Expenditure, and the
    /// combo is then disabled. Otherwise the combo stays enabled and its selection is unchanged. If
    /// no direction matches, index stays -1 and the selection is cleared. The two blocks never both
    /// apply, because each requires the other right to be None or View.
    /// </summary>
    public static void SetDefaultDirection(ComboBox comboBox, PayDirection[] directions)
    {
        comboBox.Enabled = true;

        if (!AppContext.GetSession().GetCanEditAll())
        {
            if (AppContext.GetSession().GetIncomeRights() == EditMode2.Edit || AppContext.GetSession().GetIncomeRights() == EditMode2.EditAndReady)
            {
                if (AppContext.GetSession().GetExpenseRights() == EditMode2.None || AppContext.GetSession().GetExpenseRights() == EditMode2.View)
                {
                    int index = -1;
                    int currentIndex = 0;
                    // This is a linear search for the first match. currentIndex tracks the
                    // position because foreach gives no index.
                    foreach (PayDirection direction in directions)
                    {
                        if (PayDirectionConverter.ToPayDirection(direction.FMAPayDirectionID) == FMAPayDirection.Receipts)
                        {
                            index = currentIndex;
                            break;
                        }

                        currentIndex++;
                    }

                    comboBox.SelectedIndex = index;
                    comboBox.Enabled = false;
                }
            }
        }
        if (!AppContext.GetSession().GetCanEditAll())
        {
            if (AppContext.GetSession().GetExpenseRights() == EditMode2.Edit || AppContext.GetSession().GetExpenseRights() == EditMode2.EditAndReady)
            {
                if (AppContext.GetSession().GetIncomeRights() == EditMode2.None || AppContext.GetSession().GetIncomeRights() == EditMode2.View)
                {
                    int index = -1;
                    int currentIndex = 0;
                    foreach (PayDirection direction in directions)
                    {
                        if (PayDirectionConverter.ToPayDirection(direction.FMAPayDirectionID) == FMAPayDirection.Expenditure)
                        {
                            index = currentIndex;
                            break;
                        }

                        currentIndex++;
                    }

                    comboBox.SelectedIndex = index;
                    comboBox.Enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Call this after listing is set and before ShowDialog, as both static pickers do. With a
    /// listing, the title includes the listing title and listingNumber is stored.
    /// </summary>
    private void ApplyListing()
    {
        if (this.listing == null)
        {
            TitleText = UiText.PaymentTitle();
            this.Text = TitleText;
        }
        else
        {
            this.listingNumber = new Nullable<int>(this.listing.GetNumber());
            TitleText = String.Format(UiText.PaymentTitleForListing(), this.listing.GetTitle());
            this.Text = TitleText;
        }

        if (GetEditMode() == EditMode.Create && !this.listingNumber.HasValue)
        {
            SetDefaultDirection(this.directionComboBox, this.directions);
        }
    }

    /// <summary>
    /// Each input is compared with the loaded document, and the method returns at the first
    /// difference.
    /// </summary>
    protected override bool HasChanges()
    {
        if (this.numberTextBox.Text != this.document.GetTitle())
            return true;

        if (this.datePicker.Value != this.document.GetDate())
            return true;

        if ((int)this.directionComboBox.SelectedValue != this.document.GetPayDirection())
            return true;

        if (this.notesTextBox.Text != this.document.GetNotes())
            return true;

        return false;
    }

    /// <summary>
    /// The date range is limited and focus goes to the number box when the form loads.
    /// </summary>
    private void OnDialogLoad(object sender, EventArgs e)
    {
        this.datePicker.MinDate = new DateTime(2015, 11, 1);
        this.datePicker.MaxDate = new DateTime(2015, 11, 30);
        this.ActiveControl = this.numberTextBox;
    }

    private bool ValidateNumber()
    {
        return true;
    }

    private bool ValidateDate()
    {
        return true;
    }

    private bool ValidateDirection()
    {
        return ValidateRequired(this.directionComboBox, UiText.DirectionLabel());
    }

    private bool ValidateNotes()
    {
        return true;
    }

    /// <summary>
    /// BeginValidation and EndValidation bracket the checks. The result comes from HasErrors, not
    /// from the values the checks return.
    /// </summary>
    private bool ValidateAll()
    {
        if (!BeginValidation())
            return false;

        ValidateNumber();

        ValidateDate();

        ValidateDirection();

        ValidateNotes();

        if (!EndValidation())
            return false;

        return !HasErrors();
    }

    /// <summary>
    /// Create sends a DocumentRecord and takes the new id from the returned ticket. Edit sends a
    /// DatedRecord without a direction and keeps the existing id. DataModified is cleared only on
    /// success. On failure the returned description is shown and false is returned.
    /// </summary>
    protected override bool SaveChanges()
    {
        if (!ValidateAll())
            return false;

        if (GetEditMode() == EditMode.Create)
        {
            int year = AppContext.GetSession().GetLimit();
            byte[] sessionToken = AppContext.GetSession().GetOwnerId();

            String number = this.numberTextBox.Text;
            DateTime date = this.datePicker.Value;

            TicketResult result = DelegateBridge.ConvertDocumentRecordToTicketResult(new DocumentRecord(year, sessionToken, number, date.Date, (int)this.directionComboBox.SelectedValue, this.notesTextBox.Text, this.listingNumber));

            if (result.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(result.GetDescription());
                return false;
            }

            this.savedId = result.GetTicket().GetValue();
            this.DataModified = false;
            return true;
        }

        if (GetEditMode() == EditMode.Edit)
        {
            int year = AppContext.GetSession().GetLimit();
            byte[] sessionToken = AppContext.GetSession().GetOwnerId();

            int documentId = this.document.GetId();
            String number = this.numberTextBox.Text;
            DateTime date = this.datePicker.Value;

            ReferenceNode result = DelegateBridge.ConvertDatedRecordToReferenceNode(new DatedRecord(year, sessionToken, documentId, number, date.Date, this.notesTextBox.Text));

            if (result.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(result.GetDescription());
                return false;
            }

            this.savedId = this.document.GetId();
            this.DataModified = false;

            // Only a changed date triggers NotifyEntriesSaved. The call passes the new and old
            // dates, plus the listing number when a listing is attached.
            DateTime newDate = this.datePicker.Value;
            if (newDate.Date != this.document.GetDate())
            {
                Nullable<int> ownerNumber = null;
                if (this.listing != null)
                {
                    ownerNumber = new Nullable<int>(this.listing.GetNumber());
                }

                AppContext.NotifyEntriesSaved(this.document.GetId(), this.datePicker.Value.Date, this.document.GetDate(), ownerNumber, false);
            }

            return true;
        }

        return false;
    }

    public static DateTime? PickNewDate(out int paymentId)
    {
        paymentId = -1;
        return PickNewDateLinked(out paymentId, null);
    }

    /// <summary>
    /// This loads directions with id -1, then shows a Create dialog. On OK it returns the picker's
    /// date and fills paymentId. On a failed load or cancel it returns null and leaves paymentId at
    /// -1.
    /// </summary>
    public static DateTime? PickNewDateLinked(out int paymentId, Listing listing)
    {
        paymentId = -1;

        GroupNode2 group = DelegateBridge.ConvertVersionedMessageToGroupNode2(new VersionedMessage(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), -1));

        if (group.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(group.GetDescription());
            return null;
        }

        PaymentEntryDialog dialog = new PaymentEntryDialog(null, group.GetItems(), EditMode.Create);
        // The finally block disposes the dialog even if ShowDialog throws. savedId and the date
        // are read before that happens.
        try
        {
            dialog.listing = listing;

            dialog.ApplyListing();

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                paymentId = dialog.savedId;
                return dialog.datePicker.Value;
            }
        }
        finally { dialog.Dispose(); }

        return null;
    }

    /// <summary>
    /// This works like PickNewDateLinked, but the dialog is prefilled from the appointment.
    /// </summary>
    public static DateTime? PickDateFor(AppointmentRecord appointment, out int paymentId, Listing listing)
    {
        paymentId = -1;

        GroupNode2 group = DelegateBridge.ConvertVersionedMessageToGroupNode2(new VersionedMessage(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), -1));

        if (group.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(group.GetDescription());
            return null;
        }

        PaymentEntryDialog dialog = new PaymentEntryDialog(appointment, group.GetItems());
        try
        {
            dialog.listing = listing;

            dialog.ApplyListing();

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                paymentId = dialog.savedId;
                return dialog.datePicker.Value;
            }
        }
        finally { dialog.Dispose(); }

        return null;
    }

    /// <summary>
    /// This loads the header and directions for documentId and opens the dialog in Edit mode. It
    /// returns true only when the user confirms with OK.
    /// </summary>
    public static bool EditById(int documentId)
    {
        GroupNode2 group = DelegateBridge.ConvertVersionedMessageToGroupNode2(new VersionedMessage(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), documentId));

        if (group.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(group.GetDescription());
            return false;
        }

        PaymentEntryDialog dialog = new PaymentEntryDialog(group.GetHeader(), group.GetItems(), EditMode.Edit);
        try
        {
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
        }
        finally { dialog.Dispose(); }

        return false;
    }

    /// <summary>
    /// This acts only in Edit mode, where document holds the id to send.
    /// </summary>
    protected override void DeleteRecord()
    {
        if (GetEditMode() == EditMode.Edit)
        {
            DelegateBridge.ConvertVersionedMessageToKeyedTextEntry(new VersionedMessage(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), this.document.GetId()));
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Each label goes into labelPanel and its input into inputPanel. Every input raises
    /// OnInputChanged, and MaxLength caps the number at 100 characters and the notes at 1024.
    /// ArrangeRows and RegisterInput run after all controls are added.
    /// </summary>
    private void InitializeComponent()
    {
        numberLabel = new Label();
        numberTextBox = new TextBox();
        notesLabel = new Label();
        notesTextBox = new TextBox();
        dateLabel = new Label();
        datePicker = new DateTimePicker();
        directionLabel = new Label();
        directionComboBox = new ComboBox();
        this.SuspendLayout();
        layoutTable.ColumnStyles[0].Width = 89f;
        numberLabel.AutoSize = true;
        numberLabel.Name = ResourceStore.ResolveString(-415590226);
        numberLabel.Text = UiText.NumberLabel();
        numberLabel.Location = new Point(25, 13);
        numberLabel.Size = new Size(100, 23);
        numberTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        numberTextBox.Location = new Point(5, 10);
        numberTextBox.Name = ResourceStore.ResolveString(-415589558);
        numberTextBox.Size = new Size(117, 20);
        numberTextBox.TabIndex = 0;
        numberTextBox.TextChanged += new EventHandler(OnInputChanged);
        numberTextBox.MaxLength = 100;
        dateLabel.AutoSize = true;
        dateLabel.Name = ResourceStore.ResolveString(-415589525);
        dateLabel.Text = UiText.DateLabel() + ResourceStore.ResolveString(-415594195);
        dateLabel.Location = new Point(50, 43);
        dateLabel.Size = new Size(100, 23);
        datePicker.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        datePicker.Location = new Point(5, 40);
        datePicker.Name = ResourceStore.ResolveString(-415589625);
        datePicker.Size = new Size(117, 20);
        datePicker.TabIndex = 1;
        datePicker.ValueChanged += new EventHandler(OnInputChanged);
        directionComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        directionComboBox.Location = new Point(5, 70);
        directionComboBox.Name = ResourceStore.ResolveString(-415589577);
        directionComboBox.Size = new Size(117, 20);
        directionComboBox.TabIndex = 2;
        directionComboBox.SelectedIndexChanged += new EventHandler(OnInputChanged);
        directionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        directionComboBox.ValueMember = ResourceStore.ResolveString(-415591841);
        directionComboBox.DisplayMember = ResourceStore.ResolveString(-415591833);
        directionLabel.AutoSize = true;
        directionLabel.Name = ResourceStore.ResolveString(-415589412);
        directionLabel.Text = UiText.DirectionLabel() + ResourceStore.ResolveString(-415594195);
        directionLabel.Location = new Point(5, 73);
        directionLabel.Size = new Size(100, 23);
        notesLabel.AutoSize = true;
        notesLabel.Name = ResourceStore.ResolveString(-415589399);
        notesLabel.Text = UiText.NotesLabel();
        notesLabel.Location = new Point(7, 103);
        notesLabel.Size = new Size(100, 23);
        notesTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        notesTextBox.Location = new Point(5, 100);
        notesTextBox.Name = ResourceStore.ResolveString(-415589493);
        notesTextBox.Size = new Size(117, 45);
        notesTextBox.TabIndex = 3;
        notesTextBox.TextChanged += new EventHandler(OnInputChanged);
        notesTextBox.MaxLength = 1024;
        notesTextBox.Multiline = true;
        labelPanel.Controls.Add(numberLabel);
        inputPanel.Controls.Add(numberTextBox);
        labelPanel.Controls.Add(dateLabel);
        inputPanel.Controls.Add(datePicker);
        labelPanel.Controls.Add(directionLabel);
        inputPanel.Controls.Add(directionComboBox);
        labelPanel.Controls.Add(notesLabel);
        inputPanel.Controls.Add(notesTextBox);
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        okButton.TabIndex = 4;
        cancelButton.TabIndex = 5;
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(450, 205);
        this.Name = ResourceStore.ResolveString(-415589465);
        this.Text = ResourceStore.ResolveString(-415589465);
        ArrangeRows();
        RegisterInput(numberTextBox);
        RegisterInput(datePicker);
        RegisterInput(directionComboBox);
        this.ResumeLayout(false);
    }
}
