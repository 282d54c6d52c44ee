/*
 * A sync window bound to the library service; SyncedListSyncForm supplies everything else.
 */
namespace TaltaDex
{
    public class LibrarySystemSyncForm : SyncedListSyncForm
    {
        public LibrarySystemSyncForm(LauncherProfile lp) : base(lp, LibrarySystemInterface.service)
        {
        }
    }
}
