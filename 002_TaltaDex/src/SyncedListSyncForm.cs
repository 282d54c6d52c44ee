namespace TaltaDex
{
    /// <summary>
    /// Runs a SyncedListService sync and shows its progress.
    /// </summary>
    public class SyncedListSyncForm : SyncProgressForm
    {
        public SyncedListSyncForm(LauncherProfile lp, SyncedListService service)
            : base("همگام سازی " + service.title + " - " + lp.name, "در حال دریافت فهرست " + service.itemTitle + " ها از سرور، لطفا صبر کنید...",
                worker => service.beginSyncInfoWithServer(lp, worker, true))
        {
        }
    }
}
