/*
 * Builds a per-profile settings dialog on top of a SyncedListService. The constructor reads the
 * stored selection and the locally stored list through the service and fills the drop-down from
 * them. It then loads the password, the automatic-sync flag and the sync time from the service's
 * registry subkey. Save checks the input and passes everything to service.saveSettings, which
 * writes the subkey and restarts the daily timer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TaltaDex
{
    /// <summary>
    /// The settings of a SyncedListService subsystem for a profile: interfacePassword, the item
    /// chosen from the list that the last sync stored locally, and the daily automatic sync.
    /// </summary>
    public class SyncedListSettingsForm : DialogForm
    {
        private LauncherProfile lp;
        private SyncedListService service;
        private TextBox interfacePassword = new TextBox { UseSystemPasswordChar = true, Location = new Point(20, 12), Width = 200 };
        private ComboBox selection = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(20, 47), Width = 200 };
        private CheckBox autoSyncInfo = new CheckBox { Text = "همگام سازی خودکار در ساعت:", Location = new Point(230, 82), AutoSize = true };
        private DateTimePicker autoSyncInfoTime = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true, Location = new Point(120, 80), Width = 100 };

        public SyncedListSettingsForm(LauncherProfile lp, SyncedListService service)
            : base("تنظیمات " + service.title + " - " + lp.name, 440, 190)
        {
            this.lp = lp;
            this.service = service;

            addSaveCancelButtons(250, 100, 150, save_Click);
            Controls.AddRange(new Control[] {
                new Label { Text = "رمز عبور ارتباط با سرور:", Location = new Point(230, 15), AutoSize = true },
                interfacePassword,
                new Label { Text = service.itemTitle + ":", Location = new Point(230, 50), AutoSize = true },
                selection, autoSyncInfo, autoSyncInfoTime });

            // This is read before the list is filled, so the matching item can be selected as it
            // is added.
            int selectedId = service.getSelectedId(lp);
            Dictionary<string, object>[] list;
            // Any failure reading the local table counts as an empty list, so the dialog still
            // opens and takes the empty-list branch below.
            try
            {
                list = service.getList(lp);
            }
            catch
            {
                list = new Dictionary<string, object>[0];
            }
            foreach (Dictionary<string, object> row in list)
            {
                // Each item holds the row's name as its text and the row's id as its value;
                // concatenating with "" turns a null name into an empty label.
                selection.Items.Add(new ComboboxItem(row["name"] + "", Convert.ToInt32(row["id"])));
                // Only an item whose id equals the stored id gets selected. With a stored 0 and no
                // row with id 0, the box starts with nothing selected.
                if (Convert.ToInt32(row["id"]) == selectedId)
                    selection.SelectedIndex = selection.Items.Count - 1;
            }
            if (list.Length == 0)
            {
                selection.Enabled = false;
                Controls.Add(new Label { Text = "فهرستی برای انتخاب وجود ندارد؛ ابتدا همگام سازی " + service.title + " را انجام دهید",
                    ForeColor = Color.Red, Location = new Point(20, 115), AutoSize = true });
            }

            RegistryKey rk = service.getRegistryKey(lp, false);
            interfacePassword.Text = SymmetricEncryption.decrypt((rk.GetValue("interfacePassword") ?? "").ToString());
            autoSyncInfo.Checked = 1.Equals(rk.GetValue("autoSyncInfo"));
            // Missing values default to 08:00, because there is no autoSyncInfoHour default of 8
            // and no autoSyncInfoMinute default of 0.
            autoSyncInfoTime.Value = DateTime.Today.AddHours(Convert.ToInt32(rk.GetValue("autoSyncInfoHour", 8))).AddMinutes(Convert.ToInt32(rk.GetValue("autoSyncInfoMinute", 0)));
            rk.Close();
        }

        private void save_Click(object sender, EventArgs e)
        {
            if (interfacePassword.Text.Trim().Length == 0)
            {
                MessageBox.Show("لطفا رمز عبور ارتباط با سرور را وارد کنید", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A choice is required only when the list has items, so with an empty list the save
            // still goes through.
            if (selection.Items.Count > 0 && selection.SelectedItem == null)
            {
                MessageBox.Show("لطفا " + service.itemTitle + " را انتخاب کنید", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // When nothing is selected, the id already stored is written back, so an earlier
            // choice survives a save made before any sync.
            service.saveSettings(lp, interfacePassword.Text.Trim(),
                selection.SelectedItem == null ? service.getSelectedId(lp) : (int)((ComboboxItem)selection.SelectedItem).Value,
                autoSyncInfo.Checked, autoSyncInfoTime.Value.Hour, autoSyncInfoTime.Value.Minute);
            DialogResult = DialogResult.OK;
        }
    }
}
