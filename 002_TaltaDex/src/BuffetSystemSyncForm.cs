/*
 * The generic synced-list sync dialog, bound to the buffet's shared service.
 */
namespace TaltaDex
{
    public class BuffetSystemSyncForm : SyncedListSyncForm
    {
        public BuffetSystemSyncForm(LauncherProfile lp) : base(lp, BuffetSystemInterface.service)
        {
        }
    }
}
