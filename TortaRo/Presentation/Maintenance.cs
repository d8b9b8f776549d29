// The namespace RecordInfo and DefaultRecordPolicy name in a using directive. The class that
// SettingsDialog calls as Maintenance lives in TortaRo.Presentation, where SettingsDialog finds
// it before this namespace.
namespace Maintenance
{
}

namespace TortaRo.Presentation
{
    /// <summary>
    /// Database maintenance actions of the settings dialog.
    /// </summary>
    internal static class Maintenance
    {
        /// <summary>
        /// The import of local components. Its logic is not in this source, so the user is told
        /// the operation is not implemented.
        /// </summary>
        public static void ImportLocalComponents()
        {
            AppContext.ShowError(ResultCode.OperationNotImplemented.ToString());
        }
    }
}
