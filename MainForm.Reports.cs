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
        this.AddMenuEntry(this.reportsMenu, "Build report", delegate
        {
            PeriodSnapshot periods = PredictionColumnsForm.PickAndEditReport();
            if (periods != null)
            {
                ShowReportError(DelegateBridge.ConvertPeriodSnapshotToExchangeReply68(periods));
            }
        });
        this.AddMenuEntry(this.reportsMenu, "Build report from a new definition", delegate
        {
            ReportSnapshot report = PredictionColumnsForm.BuildDefaultReport();
            if (report != null)
            {
                ShowReportError(DelegateBridge.ConvertReportSnapshotToExchangeReply68(report));
            }
        });
        this.AddMenuEntry(this.reportsMenu, "Report node options", delegate { ListEditorForm.ShowEditor(new List<ReportOptions2>(), true, delegate { }); });
        this.AddMenuEntry(this.serviceMenu, "Users and access", SegmentListForm.ShowOrActivate);
    }

    /// <summary>
    /// Shows the server's message when building a report failed.
    /// </summary>
    private static void ShowReportError(ExchangeReply68 reply)
    {
        if (reply.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(reply.GetDescription());
        }
    }
}
