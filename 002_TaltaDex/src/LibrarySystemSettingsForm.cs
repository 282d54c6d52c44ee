/*
 * A settings window bound to the library service; SyncedListSettingsForm supplies everything else.
 */
namespace TaltaDex
{
    public class LibrarySystemSettingsForm : SyncedListSettingsForm
    {
        public LibrarySystemSettingsForm(LauncherProfile lp) : base(lp, LibrarySystemInterface.service)
        {
        }
    }
}
