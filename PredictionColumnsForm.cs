/// <summary>
/// Dialog that collects report periods and then prediction dates for a report profile; RunDialogs
/// uses it as two passes of the same form. Built with null periods, it places one period editor per
/// segmentation group, and Apply gathers a DateRange2 from each editor. Built with the periods from
/// that first pass, it places a date picker for each month or year prediction column tied to a
/// group, and Apply gathers a DateStamp from each picker. Both passes stack their controls in group
/// boxes inside panel1 and resize the form to fit. The static entry points load or build the
/// segmentation, show the dialogs and wrap the results in a snapshot, returning null on failure or
/// cancel.
/// </summary>
public sealed class PredictionColumnsForm : System.Windows.Forms.Form {
  private ProfileEntry _profile;

  private ReportSegmentation _segmentation;

  private DateRange2[] _periods;

  private DateStamp[] _dates;

  /// <summary>
  /// Chooses which Apply branch runs: false for the period pass and true for the date pass.
  /// </summary>
  private bool _datesMode;

  private System.Collections.Generic.List<DateRangePicker2> _datePickers;

  private System.ComponentModel.IContainer components;

  private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;

  private System.Windows.Forms.Panel panel1;

  private System.Windows.Forms.Panel panel2;

  private System.Windows.Forms.Button bCancel;

  private System.Windows.Forms.Button bApply;

  private System.Collections.Generic.List<IPeriodProvider> _periodProviders = new System.Collections.Generic.List<IPeriodProvider>();

  public PredictionColumnsForm(ProfileEntry profile, ReportSegmentation segmentation, DateRange2[] periods) {
    InitializeComponent();
    _profile = profile;
    _segmentation = segmentation;
    Text = _profile.GetName();
    // Height of panel1 before any boxes are added; it is subtracted from the client height below
    // to find the space taken by everything else.
    var panelHeight = panel1.Height;

    SuspendLayout();
    panel1.SuspendLayout();

    var top = 0;

    var spacing = 10;

    var widthPadding = 10;

    var left = 5;

    var innerTop = 20;

    // Vertical room a box needs beyond its inner control: the control's top offset plus the
    // margin, 5 + 20 = 25.
    var heightPadding = left + innerTop;

    var number = 1;

    var tabIndex = 0;

    if (periods == null) {
      _datesMode = false;

      foreach (var group in _segmentation.GetGroups()) {
        var editor = ControlFactory.CreatePeriodEditor(group.GetPeriodTypeValue());
        editor.Location = new System.Drawing.Point(left, innerTop);
        editor.Name = ResourceStore.ResolveString(-415538554) + number;
        editor.TabIndex = tabIndex;

        var box = new System.Windows.Forms.GroupBox();
        box.Location = new System.Drawing.Point(0, top);
        box.Name = ResourceStore.ResolveString(-415535416) + number;
        box.Size = new System.Drawing.Size(editor.Width + widthPadding, editor.Height + heightPadding);
        box.Text = group.GetName();
        box.Controls.Add(editor);
        // Boxes stack downward. A 40-high editor gives a 65-high box, so the next box starts 75
        // pixels lower.
        top = top + box.Height + spacing;
        number++;
        tabIndex++;
        // Provider order follows group order, so the periods array built on Apply lines up with
        // GetGroups by index.
        _periodProviders.Add((IPeriodProvider) editor);
        panel1.Controls.Add(box);
      }
    } else {
      _datesMode = true;
      _periods = periods;
      _datePickers = new System.Collections.Generic.List<DateRangePicker2>();

      foreach (var column in _segmentation.GetColumns())
        if (column.GetColumnType() == TortaRo.Common.ReportColumnType.MonthPrediction || column.GetColumnType() == TortaRo.Common.ReportColumnType.YearPrediction) {
          var groups = _segmentation.GetGroups();

          // A prediction column is linked to the group whose Id equals the column's Order, and
          // that group's position selects the period from the first pass.
          var groupIndex = System.Array.FindIndex(groups, group => group.GetId() == column.GetOrder());

          // Columns with no matching group, or whose group lies past the end of the periods array,
          // get no picker.
          if (groupIndex >= 0 && groupIndex < _periods.Length) {
            var period = _periods[groupIndex];
            var isYear = false;

            if (column.GetColumnType() == TortaRo.Common.ReportColumnType.YearPrediction) isYear = true;

            var picker = new DateRangePicker2(period.GetStart(), period.GetEnd(), column.GetColumnId(), column.GetTitle(), isYear);
            picker.Location = new System.Drawing.Point(left, innerTop);
            picker.Name = ResourceStore.ResolveString(-415538554) + number;
            picker.TabIndex = tabIndex;

            var box = new System.Windows.Forms.GroupBox();
            box.Location = new System.Drawing.Point(0, top);
            box.Name = ResourceStore.ResolveString(-415535416) + number;
            box.Controls.Add(picker);
            box.Size = new System.Drawing.Size(picker.Width + widthPadding, picker.Height + heightPadding);
            box.Text = UiText.PredictionDate();
            top = top + box.Height + spacing;
            number++;
            tabIndex++;
            _datePickers.Add(picker);
            panel1.Controls.Add(box);
          }
        }
    }

    {
      var contentHeight = top + spacing;

      {
        var clientSize = ClientSize;

        {
          var clientHeight = clientSize.Height;

          {
            // Height used by everything except panel1, for example 166 - 100 = 66 with the
            // designer sizes. Adding the content height (the last top plus 10) gives the new
            // client height, and the form's minimum and maximum sizes still apply.
            var chromeHeight = clientHeight - panelHeight;

            {
              var newHeight = chromeHeight + contentHeight;
              ClientSize = new System.Drawing.Size(ClientSize.Width, newHeight);

              panel1.ResumeLayout(false);
              ResumeLayout(false);
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Loads the segmentation for the profile using the session's limit and owner; a non-Success
  /// result shows its description and returns null.
  /// </summary>
  public static PeriodSnapshot EditReportColumns(ProfileEntry profile) {
    var segmentation = DelegateBridge.ConvertListRequest3ToReportSegmentation(new ListRequest3(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), profile.GetIdentifier2()));

    if (segmentation.GetMode() != ResultCode.Success) {
      AppContext.ShowError(segmentation.GetDescription());
      return null;
    }

    return RunDialogs(profile, segmentation);
  }

  private static PeriodSnapshot RunDialogs(ProfileEntry profile, ReportSegmentation segmentation) {
    DateRange2[] periods = null;

    using (var periodDialog = new PredictionColumnsForm(profile, segmentation, null)) {
      // Cancelling the period pass ends the whole operation with null.
      if (periodDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return null;

      // Read after ShowDialog but inside the using block, before the form is disposed.
      periods = periodDialog._periods;
    }

    DateStamp[] dates = null;

    if (segmentation.GetColumns() == null || segmentation.GetColumns().Length == 0)
      dates = new DateStamp[0];
    else {
      var columns = segmentation.GetColumns();

      var predictionColumns = System.Linq.Enumerable.ToList<ReportColumnInfo>(System.Linq.Enumerable.Where<ReportColumnInfo>(columns, column => column.GetColumnType() == TortaRo.Common.ReportColumnType.MonthPrediction || column.GetColumnType() == TortaRo.Common.ReportColumnType.YearPrediction));

      // With no prediction columns, the date pass is skipped and an empty dates array is used.
      if (predictionColumns.Count == 0)
        dates = new DateStamp[0];
      else
        using (var dateDialog = new PredictionColumnsForm(profile, segmentation, periods)) {
          if (dateDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return null;

          dates = dateDialog._dates;
        }
    }

    var snapshot = new PeriodSnapshot(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), profile.GetIdentifier2(), periods, dates);
    return snapshot;
  }

  /// <summary>
  /// Filter for the profile picker. Null nodes and nodes that are not ProfileEntry pass, while a
  /// profile passes only if the session can access its identifier.
  /// </summary>
  private static bool CanSelectProfile(NodeBase node) {
    if (node == null)
      return true;

    var entry = node as ProfileEntry;

    if (entry == null) return true;

    var allowed = AppContext.GetSession().CanAccess(entry.GetIdentifier2());

    if (allowed)
      return true;

    return false;
  }

  public static PeriodSnapshot PickAndEditReport() {
    var selected = false;
    // Returns null when the picker is dismissed or yields no profile.
    var profile = ReportPicker.PickProfile(null, null, out selected, new ItemPredicate(CanSelectProfile));
    if (!selected) return null;

    if (profile == null) return null;

    return EditReportColumns(profile);
  }

  public static ReportSnapshot BuildDefaultReport() {
    var report = ReportEditorForm.PickAndEditReport();

    if (report == null) return null;

    var segmentation = new ReportSegmentation(ResultCode.Success, null, report.GetBlocks(), report.GetEntries());
    // Profile with id -1 built from the edited report's fields, used here to drive the dialogs.
    ProfileEntry profile = new ProfileEntry(-1, report.GetTitle(), report.GetParentId(), report.GetCaption(), report.GetCode(), true);

    var snapshot = RunDialogs(profile, segmentation);

    if (snapshot == null) return null;

    // Repackages the period and date entries together with the report itself.
    return new ReportSnapshot(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), snapshot.PeriodEntries(), report, snapshot.DateEntries());
  }

  private void OnCancelClick(object sender, System.EventArgs args) {
    DialogResult = System.Windows.Forms.DialogResult.Cancel;

    Close();
  }

  /// <summary>
  /// If any editor or picker lacks a valid value, Apply returns without closing and without setting
  /// the result, so the dialog stays open.
  /// </summary>
  private void OnApplyClick(object sender, System.EventArgs args) {
    if (!_datesMode) {
      var periods = new System.Collections.Generic.List<DateRange2>();

      foreach (var provider in _periodProviders)
        if (!provider.HasPeriod()) return;
        else periods.Add(provider.GetPeriodOwner());

      _periods = periods.ToArray();
      DialogResult = System.Windows.Forms.DialogResult.OK;
      Close();
    } else {
      var dates = new System.Collections.Generic.List<DateStamp>();

      foreach (var picker in _datePickers) {
        if (!picker.Validate()) return;

        dates.Add(new DateStamp(picker.GetSelectedDate(), picker.GetPeriod()));
      }

      _dates = dates.ToArray();
      DialogResult = System.Windows.Forms.DialogResult.OK;
      Close();
    }
  }

  protected override void Dispose(bool disposing) {
    if (disposing && components != null) components.Dispose();

    base.Dispose(disposing);
  }

  /// <summary>
  /// Lays out panel1 as a scrolling area filling the top row and panel2 as a 60-pixel bottom row
  /// holding the buttons. Cancel carries DialogResult.Cancel, while Apply has none, so only
  /// OnApplyClick decides whether the dialog closes with OK.
  /// </summary>
  private void InitializeComponent() {
    var resources = new System.ComponentModel.ComponentResourceManager(typeof(PredictionColumnsForm));
    tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
    panel1 = new System.Windows.Forms.Panel();
    panel2 = new System.Windows.Forms.Panel();
    bApply = new System.Windows.Forms.Button();
    bCancel = new System.Windows.Forms.Button();
    tableLayoutPanel.SuspendLayout();
    panel2.SuspendLayout();
    SuspendLayout();

    tableLayoutPanel.ColumnCount = 1;
    tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
    tableLayoutPanel.Controls.Add(panel1, 0, 0);
    tableLayoutPanel.Controls.Add(panel2, 0, 1);
    tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
    tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
    tableLayoutPanel.Name = ResourceStore.ResolveString(-415535620);
    tableLayoutPanel.RowCount = 2;
    tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
    tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
    tableLayoutPanel.Size = new System.Drawing.Size(292, 166);
    tableLayoutPanel.TabIndex = 0;

    panel1.AutoScroll = true;
    panel1.AutoSize = true;
    panel1.Dock = System.Windows.Forms.DockStyle.Fill;
    panel1.Location = new System.Drawing.Point(3, 3);
    panel1.Name = ResourceStore.ResolveString(-415500650);
    panel1.Size = new System.Drawing.Size(286, 100);
    panel1.TabIndex = 0;

    panel2.Controls.Add(bApply);
    panel2.Controls.Add(bCancel);
    panel2.Dock = System.Windows.Forms.DockStyle.Fill;
    panel2.Location = new System.Drawing.Point(3, 109);
    panel2.Name = ResourceStore.ResolveString(-415500612);
    panel2.Size = new System.Drawing.Size(286, 54);
    panel2.TabIndex = 1;

    bCancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
    bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    bCancel.Location = new System.Drawing.Point(202, 22);
    bCancel.Name = ResourceStore.ResolveString(-415536895);
    bCancel.Size = new System.Drawing.Size(75, 23);
    bCancel.TabIndex = 0;
    bCancel.Text = UiText.Cancel();
    bCancel.UseVisualStyleBackColor = true;
    bCancel.Click += OnCancelClick;

    bApply.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
    bApply.Location = new System.Drawing.Point(83, 22);
    bApply.Name = ResourceStore.ResolveString(-415536728);
    bApply.Size = new System.Drawing.Size(113, 23);
    bApply.TabIndex = 1;
    bApply.Text = UiText.Apply();
    bApply.UseVisualStyleBackColor = true;
    bApply.Click += OnApplyClick;

    AcceptButton = bApply;
    AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    CancelButton = bCancel;
    ClientSize = new System.Drawing.Size(292, 166);
    Controls.Add(tableLayoutPanel);
    Icon = (System.Drawing.Icon)resources.GetObject(ResourceStore.ResolveString(-415536972));
    MaximizeBox = false;
    MaximumSize = new System.Drawing.Size(300, 800);
    MinimizeBox = false;
    MinimumSize = new System.Drawing.Size(300, 200);
    Name = ResourceStore.ResolveString(-415502001);
    Text = ResourceStore.ResolveString(-415502001);
    tableLayoutPanel.ResumeLayout(false);
    tableLayoutPanel.PerformLayout();
    panel2.ResumeLayout(false);
    ResumeLayout(false);
  }
}
