/*
 * A sync window bound to the food service; SyncedListSyncForm supplies everything else.
 */
namespace TaltaDex
{
    public class FoodAutomationSystemSyncForm : SyncedListSyncForm
    {
        public FoodAutomationSystemSyncForm(LauncherProfile lp) : base(lp, FoodAutomationSystemInterface.service)
        {
        }
    }
}
