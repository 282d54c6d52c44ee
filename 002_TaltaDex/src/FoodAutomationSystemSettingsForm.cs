/*
 * A settings window bound to the food service; SyncedListSettingsForm supplies everything else.
 */
namespace TaltaDex
{
    public class FoodAutomationSystemSettingsForm : SyncedListSettingsForm
    {
        public FoodAutomationSystemSettingsForm(LauncherProfile lp) : base(lp, FoodAutomationSystemInterface.service)
        {
        }
    }
}
