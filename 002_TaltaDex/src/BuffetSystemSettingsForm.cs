/*
 * The generic synced-list settings dialog, bound to the buffet's shared service.
 */
namespace TaltaDex
{
    public class BuffetSystemSettingsForm : SyncedListSettingsForm
    {
        public BuffetSystemSettingsForm(LauncherProfile lp) : base(lp, BuffetSystemInterface.service)
        {
        }
    }
}
