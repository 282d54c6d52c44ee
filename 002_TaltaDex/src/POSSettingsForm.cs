/*
 * Edits the shared POS values: address, port and protocol. The constructor loads the values from
 * the registry. The test button sends a real purchase with the values on screen without saving
 * them. Save checks the port and the protocol, writes the three values and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Protocol.Enums;

namespace TaltaDex
{
    /// <summary>
    /// The card terminal's address and protocol (POS subkey), with a test purchase of an amount
    /// that the user enters.
    /// </summary>
    public class POSSettingsForm : DialogForm
    {
        /// <summary>
        /// Used here only for the window captions; the settings themselves are not per profile.
        /// </summary>
        private LauncherProfile lp;
        private TextBox ip = new TextBox();
        private TextBox port = new TextBox();
        private ComboBox protocol = new ComboBox();
        private TextBox amount = new TextBox();
        private Button test = new Button();

        public POSSettingsForm(LauncherProfile lp)
            : base("تنظیمات کارتخوان - " + lp.name, 320, 190)
        {
            this.lp = lp;

            // Labels and fields are paired by index, and each row sits 35 pixels below the one
            // before.
            string[] labels = { "آدرس IP کارتخوان", "پورت", "پروتکل", "مبلغ آزمایشی (ریال)" };
            Control[] fields = { ip, port, protocol, amount };
            for (int i = 0; i < fields.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(180, 15 + i * 35), Size = new Size(130, 20) });
                fields[i].Location = new Point(15, 12 + i * 35);
                fields[i].Size = new Size(160, 20);
                Controls.Add(fields[i]);
            }
            protocol.DropDownStyle = ComboBoxStyle.DropDownList;
            // The items are the enum names, so the selection can be parsed back with Enum.Parse
            // and stored as the same string.
            protocol.Items.AddRange(Enum.GetNames(typeof(Protocols)));
            amount.Text = "1000";

            test.Text = "آزمایش";
            test.Location = new Point(15, 155);
            test.Click += test_Click;
            Controls.Add(test);
            addSaveCancelButtons(235, 155, 155, save_Click);

            RegistryKey rk = POSInterface.getRegistryKey(lp, false);
            ip.Text = rk.GetValue("POSDeviceIP", "").ToString();
            port.Text = rk.GetValue("POSDevicePort", POSInterface.POS_DEFAULT_PORT).ToString();
            // A stored name that is not in the list leaves no selection, and test and save then
            // refuse to go on.
            protocol.SelectedItem = rk.GetValue("POSProtocol", Protocols.TLV.ToString()).ToString();
            rk.Close();
        }

        private void test_Click(object sender, EventArgs e)
        {
            int portNo;
            long amountValue;
            // The port and the amount must parse as integers and a protocol must be selected; the
            // IP text is passed on as entered.
            if (!int.TryParse(port.Text.Trim(), out portNo) || !long.TryParse(amount.Text.Trim(), out amountValue) || protocol.SelectedItem == null)
            {
                MessageBox.Show("پورت، پروتکل یا مبلغ وارد شده نامعتبر است", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // purchase blocks the UI thread for up to 5 seconds to connect and then for the
                // reply; the finally block always restores the cursor.
                Cursor = Cursors.WaitCursor;
                string code = POSInterface.purchase(ip.Text.Trim(), portNo,
                    (Protocols)Enum.Parse(typeof(Protocols), protocol.SelectedItem.ToString()), amountValue);
                MessageBox.Show("کد پاسخ کارتخوان: " + code, lp.name, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "خطای کارتخوان", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void save_Click(object sender, EventArgs e)
        {
            int portNo;
            if (!int.TryParse(port.Text.Trim(), out portNo) || protocol.SelectedItem == null)
            {
                MessageBox.Show("پورت یا پروتکل وارد شده نامعتبر است", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            RegistryKey rk = POSInterface.getRegistryKey(lp, true);
            rk.SetValue("POSDeviceIP", ip.Text.Trim(), RegistryValueKind.String);
            // Written as a DWord, the same kind that initialize uses for the default.
            rk.SetValue("POSDevicePort", portNo, RegistryValueKind.DWord);
            rk.SetValue("POSProtocol", protocol.SelectedItem.ToString(), RegistryValueKind.String);
            rk.Close();
            MessageBox.Show("تنظیمات با موفقیت ذخیره شد", lp.name, MessageBoxButtons.OK, MessageBoxIcon.Information);
            Close();
        }
    }
}
