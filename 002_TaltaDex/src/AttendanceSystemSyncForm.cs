/*
 * Builds the progress dialog for one profile's attendance sync by giving the base form a title, a
 * waiting message and the work to run on its worker.
 */
namespace TaltaDex
{
    /// <summary>
    /// Runs AttendanceSystemInterface.beginSyncInfoWithServer and shows its progress.
    /// </summary>
    public class AttendanceSystemSyncForm : SyncProgressForm
    {
        /// <summary>
        /// The profile's name is added to the title, and the work passes the dialog's worker
        /// through so the sync can report progress; explicitCall is true, so results are reported
        /// as for a user request.
        /// </summary>
        public AttendanceSystemSyncForm(LauncherProfile lp)
            : base("همگام سازی سامانه حضور و غیاب " + lp.name, "در حال دریافت اطلاعات از سرور...",
                worker => AttendanceSystemInterface.beginSyncInfoWithServer(lp, worker, true))
        {
        }
    }
}
