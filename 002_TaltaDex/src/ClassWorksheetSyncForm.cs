/*
 * Builds the progress dialog for one profile's class-worksheet sync; the work runs with the
 * dialog's worker, which gets progress reports of 5, 30, 60 and 100 percent.
 */
namespace TaltaDex
{
    /// <summary>
    /// Runs ClassWorksheetInterface.beginSyncInfoWithServer and shows its progress.
    /// </summary>
    public class ClassWorksheetSyncForm : SyncProgressForm
    {
        public ClassWorksheetSyncForm(LauncherProfile lp)
            : base("همگام سازی دفاتر کلاسی - " + lp.name, "در حال همگام سازی اطلاعات با سرور، لطفا صبر کنید...",
                worker => ClassWorksheetInterface.beginSyncInfoWithServer(lp, worker, true))
        {
        }
    }
}
