using System.Drawing;
using System.Globalization;
using System.Resources;

namespace TaltaDex.Properties
{
    /// <summary>
    /// Typed access to Resources.resx; every image there is a blank placeholder.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("TaltaDex.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Bitmap add_school_profile
        {
            get { return (Bitmap)ResourceManager.GetObject("add_school_profile", resourceCulture); }
        }

        internal static Bitmap admin_panel
        {
            get { return (Bitmap)ResourceManager.GetObject("admin_panel", resourceCulture); }
        }

        internal static Bitmap attendance_panel
        {
            get { return (Bitmap)ResourceManager.GetObject("attendance_panel", resourceCulture); }
        }

        internal static Bitmap buffet_kiosk
        {
            get { return (Bitmap)ResourceManager.GetObject("buffet_kiosk", resourceCulture); }
        }

        internal static Bitmap buffet_reserve
        {
            get { return (Bitmap)ResourceManager.GetObject("buffet_reserve", resourceCulture); }
        }

        internal static Bitmap change_URL
        {
            get { return (Bitmap)ResourceManager.GetObject("change_URL", resourceCulture); }
        }

        internal static Bitmap class_worksheet
        {
            get { return (Bitmap)ResourceManager.GetObject("class_worksheet", resourceCulture); }
        }

        internal static Bitmap class_worksheet_panel
        {
            get { return (Bitmap)ResourceManager.GetObject("class_worksheet_panel", resourceCulture); }
        }

        internal static Bitmap exit
        {
            get { return (Bitmap)ResourceManager.GetObject("exit", resourceCulture); }
        }

        internal static Bitmap food
        {
            get { return (Bitmap)ResourceManager.GetObject("food", resourceCulture); }
        }

        internal static Bitmap homepage
        {
            get { return (Bitmap)ResourceManager.GetObject("homepage", resourceCulture); }
        }

        internal static Bitmap importFromDana
        {
            get { return (Bitmap)ResourceManager.GetObject("importFromDana", resourceCulture); }
        }

        internal static Bitmap library
        {
            get { return (Bitmap)ResourceManager.GetObject("library", resourceCulture); }
        }

        internal static Bitmap melvivia
        {
            get { return (Bitmap)ResourceManager.GetObject("melvivia", resourceCulture); }
        }

        internal static Bitmap melvivia_logo
        {
            get { return (Bitmap)ResourceManager.GetObject("melvivia_logo", resourceCulture); }
        }

        internal static Bitmap OMR
        {
            get { return (Bitmap)ResourceManager.GetObject("OMR", resourceCulture); }
        }

        internal static Bitmap POS
        {
            get { return (Bitmap)ResourceManager.GetObject("POS", resourceCulture); }
        }

        internal static Bitmap quick_restart
        {
            get { return (Bitmap)ResourceManager.GetObject("quick_restart", resourceCulture); }
        }

        internal static Bitmap remove_school_profile
        {
            get { return (Bitmap)ResourceManager.GetObject("remove_school_profile", resourceCulture); }
        }

        internal static Bitmap scanner
        {
            get { return (Bitmap)ResourceManager.GetObject("scanner", resourceCulture); }
        }

        internal static Bitmap settings
        {
            get { return (Bitmap)ResourceManager.GetObject("settings", resourceCulture); }
        }

        internal static Bitmap sync
        {
            get { return (Bitmap)ResourceManager.GetObject("sync", resourceCulture); }
        }

        internal static Bitmap upgrade
        {
            get { return (Bitmap)ResourceManager.GetObject("upgrade", resourceCulture); }
        }

        internal static Bitmap upload
        {
            get { return (Bitmap)ResourceManager.GetObject("upload", resourceCulture); }
        }

        internal static Bitmap upload_custom_info
        {
            get { return (Bitmap)ResourceManager.GetObject("upload_custom_info", resourceCulture); }
        }

        internal static Bitmap upload_first_class_info
        {
            get { return (Bitmap)ResourceManager.GetObject("upload_first_class_info", resourceCulture); }
        }

        internal static Bitmap upload_new_info
        {
            get { return (Bitmap)ResourceManager.GetObject("upload_new_info", resourceCulture); }
        }

        internal static Bitmap upload_today_info
        {
            get { return (Bitmap)ResourceManager.GetObject("upload_today_info", resourceCulture); }
        }

        internal static Bitmap utils
        {
            get { return (Bitmap)ResourceManager.GetObject("utils", resourceCulture); }
        }

        internal static Bitmap workbook
        {
            get { return (Bitmap)ResourceManager.GetObject("workbook", resourceCulture); }
        }
    }
}
