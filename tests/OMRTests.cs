/*
 * Generates answer-sheet images from the Q60 template and runs them through TaltaDex's OMR
 * parsing, storing, folder processing, scanning and sending. Sheet draws an image to the
 * template's geometry with known marks, so the parser's output can be checked exactly. Profile
 * builds a profile for a port with an empty answer-sheet table and the HOMRS interface password.
 * All images go to one temporary folder per test run.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using TaltaDex;
using Xunit;

namespace Tests
{
    public class OMRTests
    {
        const string Q60 = "Melvivia_AnswerSheet_Q60A4_A5_FA";
        static readonly string bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// A new Guid gives each run its own folder, so concurrent runs keep their files apart.
        /// </summary>
        static readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "omrtests" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>A profile with its database and the HOMRS interface password.</summary>
        static LauncherProfile Profile(int port)
        {
            // The index and id come from the port: 9803 gives 8003 and "83", with the url on port
            // 9803.
            var lp = new LauncherProfile(8000 + port % 100, (80 + port % 100).ToString(), "omr" + port, "http://127.0.0.1:" + port);
            DBInterface.initialize(lp);
            OMRSystemInterface.initialize(lp);
            // Clears the stored sheets, so counts and repetition checks start from nothing.
            OMRSystemInterface.deleteAllAnswerSheets(lp);
            using (RegistryKey rk = OMRSystemInterface.getRegistryKey(lp, true))
                rk.SetValue("interfacePassword", SymmetricEncryption.encrypt("omr"));
            return lp;
        }

        /// <summary>A sheet image: ID digits marked in the number block, question q marked at option q % options.</summary>
        static string Sheet(string name, int[] digits)
        {
            // The template file holds an object under its own name with the image size and the
            // block geometry.
            JObject t = (JObject)JObject.Parse(File.ReadAllText(Path.Combine(bin, "OMRTemplates", Q60)))[Q60];
            string path = Path.Combine(dir, name + ".jpg");
            using (var bmp = new Bitmap((int)t["width"], (int)t["height"]))
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // Draws a 20-pixel black disc centred at x + col*dx, y + row*dy of a block.
                Action<JToken, int, int> dot = (b, row, col) => g.FillEllipse(Brushes.Black, (int)b["x"] + col * (int)b["dx"] - 10, (int)b["y"] + row * (int)b["dy"] - 10, 20, 20);
                // Digit d is marked in row d at the column of its value: {1, 2} marks row 0 column
                // 1 and row 1 column 2.
                for (int d = 0; d < digits.Length; d++)
                    dot(t["numberBlocks"][0], d, digits[d]);
                // q counts questions across all the answer blocks; with 4 columns, question 5 is
                // marked in column 1.
                int q = 0;
                foreach (JToken b in t["answerBlocks"])
                    for (int r = 0; r < (int)b["rows"]; r++, q++)
                        dot(b, r, q % (int)b["cols"]);
                bmp.Save(path, ImageFormat.Jpeg);
            }
            return path;
        }

        [Fact]
        public void ParserReadsGeneratedSheet()
        {
            MelviviaAnswerSheet sheet = OMRSystemInterface.parseAnswerSheet(Sheet("read", new[] { 1, 2, 3, 4, 5, 6, 7, 8 }), Q60, false);
            Assert.Equal(60, sheet.marks.Length);
            // With 4 options, each question has one mark at q % 4, and the eight ID rows read 1 to
            // 8.
            for (int q = 0; q < 60; q++)
                Assert.Equal(new[] { q % 4 == 0, q % 4 == 1, q % 4 == 2, q % 4 == 3 }, sheet.marks[q]);
            for (int d = 0; d < 8; d++)
                Assert.Equal(d + 1, Array.IndexOf(sheet.sheetIds[0][d], true));
        }

        [Fact]
        public void ParserFailsOnMissingTemplateOrUnreadableImage()
        {
            string image = Sheet("t", new int[0]), bad = Path.Combine(dir, "bad.jpg");
            File.WriteAllText(bad, "not an image");
            // An unknown template gives null instead of throwing, while an unreadable image throws
            // with the file name in its message.
            Assert.Null(OMRSystemInterface.parseAnswerSheet(image, "NoSuchTemplate", true));
            Assert.Contains("bad.jpg", Assert.ThrowsAny<Exception>(() => OMRSystemInterface.parseAnswerSheet(bad, Q60, false)).Message);
        }

        [Fact]
        public void ParserFormStoresTheFolderSheets()
        {
            string folder = Directory.CreateDirectory(Path.Combine(dir, "folder")).FullName, log = Path.Combine(folder, "3.jpg.error.log");
            // 2.JPG checks that an upper-case extension is picked up. 3.jpg is not an image and is
            // expected to produce 3.jpg.error.log.
            File.Copy(Sheet("f1", new[] { 2 }), Path.Combine(folder, "1.jpg"));
            File.Copy(Sheet("f2", new[] { 3 }), Path.Combine(folder, "2.JPG"));
            File.WriteAllText(Path.Combine(folder, "3.jpg"), "torn page");
            LauncherProfile lp = Profile(9803);
            Func<string[]> stored = () => DBInterface.selectTableContents(lp, "homrs_answerSheet", "fileName").Select(r => r["fileName"].ToString()).OrderBy(f => f).ToArray();
            using (var form = new OMRSystemParserForm(lp))
            {
                form.Show();
                Func<string, Control> c = name => form.Controls.Find(name, true)[0];
                // Sending is turned off, so the run only reads and stores. The wait below pumps
                // messages with DoEvents until both sheets are stored, the error log exists and
                // btnClose is enabled again, giving up after two minutes.
                c("tbProcessPath").Text = folder;
                ((CheckBox)c("chbSendInfo2Server")).Checked = false;
                ((Button)c("btnStartStop")).PerformClick();
                // the run ends: the form is idle again
                for (DateTime end = DateTime.Now.AddMinutes(2); (stored().Length < 2 || !File.Exists(log) || !c("btnClose").Enabled) && DateTime.Now < end; Thread.Sleep(100))
                    Application.DoEvents();
                Assert.True(c("btnClose").Enabled);
            }
            Assert.Equal(new[] { "1.jpg", "2.JPG" }, stored());
            Assert.True(File.Exists(log));
        }

        [Fact]
        public void StoredTwiceIsRepetitiveAndSendMarksSent()
        {
            using (var site = new SiteStandIn(9801))
            {
                LauncherProfile lp = Profile(9801);
                MelviviaAnswerSheet sheet = OMRSystemInterface.parseAnswerSheet(Sheet("store", new[] { 9, 9 }), Q60, false);
                bool repetitive;
                OMRSystemInterface.storeAnswerSheet(lp, sheet, out repetitive, "a.jpg");
                Assert.False(repetitive);
                // The same marks stored under another file name count as repetitive.
                OMRSystemInterface.storeAnswerSheet(lp, sheet, out repetitive, "b.jpg");
                Assert.True(repetitive);
                // Sending runs in the background, so isSent of the first row is polled for up to
                // 10 s; afterwards the site holds one answer sheet.
                OMRSystemInterface.sendInfoToServer(lp);
                for (int i = 0; i < 100 && Convert.ToInt32(DBInterface.selectTableContents(lp, "homrs_answerSheet", "isSent")[0]["isSent"]) == 0; i++)
                    Thread.Sleep(100);
                Assert.Equal(1, Convert.ToInt32(DBInterface.selectTableContents(lp, "homrs_answerSheet", "isSent")[0]["isSent"]));
                Assert.Single(((JObject)JObject.Parse(File.ReadAllText(Path.Combine(site.dataDir, "omr.json")))["answerSheets"]).Properties());
            }
        }

        [Fact]
        public void ScannerPagesAreReadStoredAndCounted()
        {
            string pages = Directory.CreateDirectory(Path.Combine(dir, "pages")).FullName;
            File.Copy(Sheet("p1", new[] { 1 }), Path.Combine(pages, "1.jpg"));
            File.Copy(Sheet("p2", new[] { 1 }), Path.Combine(pages, "2.jpg"));
            File.WriteAllText(Path.Combine(pages, "3.jpg"), "torn page");
            // scanSheets is expected to take its pages from the folder named by this variable.
            Environment.SetEnvironmentVariable("TALTADEX_SCANNER_PAGES", pages);
            LauncherProfile lp = Profile(9802);
            using (var form = new OMRSystemScannerForm(lp))
            {
                form.scanSheets(ScannerInterface.ScanSize.A5, Q60, false);
                // Three pages are scanned. The two valid sheets share ID 1, so one of them is
                // repetitive, and the torn page is invalid. The folder is expected to be empty
                // afterwards.
                Assert.Equal(new[] { 3, 2, 1, 1 }, new[] { form.scannedSheetCount, form.processedSheetCount, form.repetitiveSheetCount, form.invalidSheetCount });
            }
            Assert.Empty(Directory.GetFiles(pages));
        }
    }
}
