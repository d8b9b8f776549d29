using System.Collections.Generic;

public partial class MainForm
{
    /// <summary>
    /// Main-menu entries of the report screens and of the user and access lists.
    /// </summary>
    partial void AddReportsMenuEntries()
    {
        this.AddMenuEntry(this.reportsMenu, "Cash-flow dashboard", MonthlyReportForm.ShowInstance);
        this.AddMenuEntry(this.reportsMenu, "Report editor", delegate
        {
            bool selected;
            ProfileEntry profile = ReportPicker.PickProfile(null, null, out selected, null);
            if (profile != null)
            {
                ReportEditorForm.ShowNewReport(profile.GetIdentifier2());
            }
        });
        this.AddMenuEntry(this.reportsMenu, "Report definition", delegate { ReportEditorForm.PickAndEditReport(); });
        this.AddMenuEntry(this.reportsMenu, "Prediction columns", delegate { PredictionColumnsForm.PickAndEditReport(); });
        this.AddMenuEntry(this.reportsMenu, "Report from a new definition", delegate { PredictionColumnsForm.BuildDefaultReport(); });
        this.AddMenuEntry(this.reportsMenu, "Report node options", delegate { ListEditorForm.ShowEditor(new List<ReportOptions2>(), true, delegate { }); });
        this.AddMenuEntry(this.serviceMenu, "Users and access", SegmentListForm.ShowOrActivate);
    }
}
