/*
 * Moves attendance data between a profile's attendance devices and a remote server. It keeps
 * per-profile state in static dictionaries keyed by profile id, and keeps device settings in a
 * per-profile registry key. Sending runs on a background STA thread: sendInfoToServer sets a busy
 * flag, then beginSendInfoToServer reads each configured device through readDeviceRecords, packs
 * the records into form fields, posts them with sendInfo2Server and stores the send time. Failures
 * tagged as transport or device errors start a retry thread. Synchronisation goes the other way:
 * beginSyncInfoWithServer posts the locally known class ids and student numbers, writes the
 * returned classes, students, user maps and deletions into the local database in a transaction,
 * and downloads student photos in parallel. initialize must run for a profile first, because the
 * other methods index the state dictionaries by its id directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Reflection;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using MySql.Data.MySqlClient;
using System.Data.SQLite;
using Timer = System.Threading.Timer;

namespace TaltaDex
{
	/// <summary>
	/// An interface to a selected attendance device. It can be a fingerprint reader
	/// that logs users' entry and exit and stores logs in its associated software, Or
	/// it can be a database where this entry and exit information is available.
	/// </summary>
	class AttendanceSystemInterface : ServiceInterface
	{
		#region Constants
		/// <summary>
		/// Default TCP ports for each supported device family; checkRegistry seeds the registry
		/// with two of them, and two families share 5005.
		/// </summary>
		public const int DEVICE_DEFAULT_PORT_BIOSTATION = 1470;
		public const int DEVICE_DEFAULT_PORT_BIOLITE = 1471;
		public const int DEVICE_DEFAULT_PORT_BIOSTAR_V2 = 51211;
		public const int DEVICE_DEFAULT_PORT_ZKEM = 4370;
		public const int DEVICE_DEFAULT_PORT_ELMOSANAT = 1001;
		public const int DEVICE_DEFAULT_PORT_MADAKTO = 5005;
		public const int DEVICE_DEFAULT_PORT_TIAM = 5005;
		#endregion
		#region Variables used
		/// <summary>
		/// Server endpoint per profile id, filled by loadSettings as "&lt;homepage
		/// URL&gt;/device.adi"; sendInfo2Server reads it without a check, so loadSettings must have
		/// succeeded first.
		/// </summary>
		protected static Dictionary<int, Uri> attendanceDeviceInterfaceURI = new Dictionary<int,Uri>();

		/// <summary>
		/// Per-profile busy flag for sending; set before the worker thread starts and cleared in
		/// the worker's finally, so a request made during a send is turned away.
		/// </summary>
		private static Dictionary<int, bool> isSendingInfo2Server = new Dictionary<int, bool>();

		/// <summary>
		/// Per-profile cache flag for loadSettings; it stays false after a failed load, so the next
		/// call tries again.
		/// </summary>
		private static Dictionary<int, bool> isSettingsLoaded = new Dictionary<int, bool>();
		/// <summary>
		/// Per-profile busy flag for synchronisation, set by syncInfoWithServer and cleared when
		/// beginSyncInfoWithServer finishes.
		/// </summary>
		private static Dictionary<int, bool> isSyncingInfo = new Dictionary<int, bool>();

		/// <summary>
		/// One retry thread shared by all profiles; a new send interrupts it, and
		/// handleSendInfoToServerException compares the current thread with it to tell a retry
		/// attempt from a first attempt.
		/// </summary>
		private static Thread retrySendInfoThread = null;
		
		// in case we're having several registered devices, we need more than one thread
		// which are triggered at appropriate times to send data to server. We then save
		// the respective iterators of the threads in an array below.
		private static Dictionary<int, Timer[]> pCurrentSendInfoTimer = new Dictionary<int, Timer[]>();

		//we use this dictionary to store instance of DeviceListeners with distinct keys to prevent runing multiple listeners for a device
		private static Dictionary<string, AttendanceDeviceListener> pDeviceListenerInterface = new Dictionary<string, AttendanceDeviceListener>();

		/// <summary>
		/// Guards only the all-profiles form of initialize; the single-profile form reinitialises
		/// regardless.
		/// </summary>
		private static bool isInitialized = false;
		#endregion

		/// <summary>
		/// The profile index is appended directly to the path, so each profile gets its own key
		/// under the current-user hive.
		/// </summary>
		public static string getRegistryKeyPath(LauncherProfile lp)
		{
			return "Software\\Selvotor\\Hamkelasi\\HSAS" + lp.index;
		}

		/// <summary>
		/// Tries to open the key up to ten times back to back with no pause, and returns null if
		/// every attempt fails; callers use the result directly, relying on checkRegistry having
		/// created the key.
		/// </summary>
		public static RegistryKey getRegistryKey(LauncherProfile lp, bool isWritable = true)
		{
			RegistryKey rk = null;
			for (int i = 0; i < 10 && rk == null; i++)
				rk = Registry.CurrentUser.OpenSubKey(getRegistryKeyPath(lp), isWritable);
			return rk;
		}

		#region Logging
		/// <summary>
		/// Writes a diagnostic entry under the profile's "log" subkey, named by the current time
		/// string, so two calls with the same time string overwrite one entry. Every call sleeps at
		/// least 100 ms, because the pause follows each creation attempt, including the successful
		/// one. Any failure is swallowed, so logging cannot break the caller.
		/// </summary>
		public static void log2reg(LauncherProfile lp, string logStr)
		{
			try
			{
				RegistryKey rk = null;
				for (int i = 0; i < 10 && rk == null; i++)
				{
					rk = Registry.CurrentUser.CreateSubKey(getRegistryKeyPath(lp) + "\\log");
					System.Threading.Thread.Sleep(100);
				}
				rk.SetValue(DateTime.Now.ToString(), logStr);
				rk.Close();
			}
			catch { }
		}
		#endregion

		/// <summary>
		/// Test validity of specified device ID and retrieve HSMS sign info data
		/// </summary>
		/// <param name="lp"></param>
		/// <param name="deviceId"></param>
		/// <param name="deviceUsername"></param>
		/// <param name="devicePassword"></param>
		public static void testDeviceInfo(LauncherProfile lp, string deviceId, string deviceUsername, string devicePassword)
		{
			// Settings must be loaded so that sendInfo2Server has an endpoint for this profile.
			if (!loadSettings(lp))
				throw new Exception("امکان خواندن تنظیمات دستگاه وجود ندارد");

			// talk with server
			Dictionary<string, string> vars = new Dictionary<string, string>();
			vars.Add("deviceId", deviceId);
			vars.Add("deviceUsername", deviceUsername);
			vars.Add("devicePassword", devicePassword);
			// Asks the server only to check the credentials. The password is sent exactly as
			// given, whereas beginSendInfoToServer decrypts stored passwords first.
			// sendInfo2Server throws on a transport failure or a non-OK result, which is how the
			// caller learns the check failed.
			vars.Add("validateDeviceInfoOnly", "1");

			sendInfo2Server(lp, vars);
		}

		/// <summary>
		/// Reads the log entries of the device and returns a ArrayList of arrays containing
		/// (respectively) DateTime, student# and userid
		/// </summary>
		/// <param name="deviceIndex"></param>
		/// <param name="from">Optional. Time constraint (lower-bound)</param>
		/// <param name="to">Optional. Time constraint (upper-bound)</param>
		/// <returns></returns>
		private static ArrayList readDeviceRecords(LauncherProfile lp, int deviceIndex, RegistryKey rk, DateTime? from, DateTime? to)
		{
			// Registry value names carry a suffix per device: none for device 0, then "2", "3", so
			// deviceIndex 1 reads "deviceType2".
			string index = "";
			AttendanceDeviceInterface adi = null;

			if (deviceIndex > 0)
				index = (deviceIndex + 1) + "";

			// A type starting with "Bio" reads host and port from one "host:port" value, e.g.
			// "host:1470" gives the host and 1470. A type that also contains "2" picks the first
			// constructor, otherwise the second.
			if ((rk.GetValue("deviceType" + index) + "").StartsWith("Bio"))
			{
				string[] devUrl = rk.GetValue("BSDeviceId" + index).ToString().Split(':');
				if ((rk.GetValue("deviceType" + index) + "").Contains("2"))
					adi = new BioStar2(devUrl[0], int.Parse(devUrl[1]), true);	// BioStar v2
				else
					adi = new BioStar(devUrl[0], int.Parse(devUrl[1]), true);	// BioStar v1
			}
			else if ("ZKEM".Equals(rk.GetValue("deviceType" + index)))
			{
				// Parsing device config
				JObject ZKDeviceConfig = null;
				// A missing or malformed JSON config is ignored, and null is passed on to the
				// constructor.
				try
				{
					ZKDeviceConfig = JObject.Parse(rk.GetValue("ZKDeviceConfig" + index).ToString());
				}
				catch { }

				adi = new ZKSDK(
					rk.GetValue("ZKDeviceIP" + index).ToString(), 
					int.Parse(rk.GetValue("ZKDevicePort" + index).ToString()),
					true, false,
					ZKDeviceConfig,
					null
					);
			}
			else if ("Elm-o-sanat".Equals(rk.GetValue("deviceType" + index)))
				adi = new EOS(
					rk.GetValue("EOSDeviceIP" + index).ToString(), 
					int.Parse(rk.GetValue("EOSDevicePort" + index).ToString()),
					true
					);
			else if ("Madakto".Equals(rk.GetValue("deviceType" + index)))
				adi = new Madakto(
					rk.GetValue("MadaktoDeviceIP" + index).ToString(),
					int.Parse(rk.GetValue("MadaktoDevicePort" + index).ToString()),
					true
					);
			else if ("Tiam".Equals(rk.GetValue("deviceType" + index)))
				adi = new Tiam(
					rk.GetValue("TiamDeviceIP" + index).ToString(),
					int.Parse(rk.GetValue("TiamDevicePort" + index).ToString()),
					deviceIndex + 1,
					true, false,
					null
					);
			else if ("Virtual".Equals(rk.GetValue("deviceType" + index)))
				adi = new VirtualAttendanceDevice(lp,
					rk.GetValue("VDeviceIP" + index).ToString(),
					int.Parse(rk.GetValue("VDevicePort" + index).ToString()),
					true
					);

			// Each record is an object array whose element 0 holds Unix seconds and whose elements
			// 1 to 3 are packed by beginSendInfoToServer. If the type matched no branch, adi is
			// still null and this line throws; beginSendInfoToServer tags that throw as a device
			// failure.
			return adi.readLog(-1, from, to);
		}

		/// <summary>
		/// Send readily available data at device to server
		/// </summary>
		/// <param name="explicitCall">False if sending info was triggered as an automatic event. True if it was triggered by user explicitly.</param>
		public static void sendTodayInfoToServer(LauncherProfile lp, bool explicitCall = false)
		{
			// Covers the span from local midnight today up to now; the constructed start equals
			// DateTime.Today.
			sendInfoToServer(lp, explicitCall, new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 0, 0, 0), DateTime.Now, null);
		}

		/// <summary>
		/// Show user with an input box to input alternate beginning datetime and alternate end datetime
		/// </summary>
		/// <param name="selectUsers"></param>
		/// <param name="explicitCall"></param>
		public static void sendCustomInfoToServer(LauncherProfile lp, bool selectUsers, bool explicitCall = true)
		{
			log2reg(lp, "sendCustomInfoToServer");

			// The suggested start is seven days ago, shown as a Persian-calendar "year/MM/dd"
			// string.
			PersianCalendar pc = new PersianCalendar();
			DateTime fromTime = DateTime.Now.AddDays(-7);
			InputBoxResult result = InputBox.ShowGetDate("ارسال اطلاعات دستگاه حضور و غیاب به سرور از تاریخ:", "دریافت تاریخ", string.Format("{0}/{1:00}/{2:00}", pc.GetYear(fromTime), pc.GetMonth(fromTime), pc.GetDayOfMonth(fromTime)), true);
			if (result.ReturnCode == System.Windows.Forms.DialogResult.OK)
			{
				try
				{
					// The reply must be three slash-separated numbers read as Persian year, month
					// and day. Anything else, such as a missing part, non-digits or an invalid
					// day, lands in the catch and aborts with a message.
					string[] pieces = result.Text.Split('/');
					fromTime = new DateTime(int.Parse(pieces[0]), int.Parse(pieces[1]), int.Parse(pieces[2]), pc);
				}
				catch
				{
					MessageBox.Show("تاریخ وارد شده نامعتبر است");
					return;
				}

				string[] userMapIds = null;
				if (selectUsers)
				{
					result = InputBox.Show("شناسه نگاشت کاربران موردنظر را با فاصله وارد کنید", "", "", true);
					if (result.ReturnCode != System.Windows.Forms.DialogResult.OK)
						return;

					// Ids are split on single spaces, so "12 7" gives two ids. An empty answer
					// leaves userMapIds null, meaning all users, while cancelling the dialog
					// aborts the send.
					if (result.Text.Trim().Length > 0)
						userMapIds = result.Text.Trim().Split(' ');
				}

				// The end bound is the moment of the call, so records logged later wait for the
				// next send.
				sendInfoToServer(lp, explicitCall, fromTime, DateTime.Now, userMapIds);
			}
		}

		/// <summary>
		/// Main method which sends info from attendance device since last time info was sent
		/// If needed, this method contacts server to inform it of device's configuration
		/// Then device logs are congregated & added to any log that has not been
		/// currently submitted to server. Once total info is assembled, this data is sent
		/// to server and any totally submitted rows deleted from device.
		/// </summary>
		/// <param name="explicitCall">False if sending info was triggered as an automatic event. True if it was triggered by user explicitly.</param>
		/// <param name="from">Optional constraint in the beginning of datetimes we're querying from all devices.</param>
		/// <param name="to">Optional constraint in the end of datetimes we're querying.</param>
		public static void sendInfoToServer(LauncherProfile lp, bool explicitCall = false, DateTime? from = null, DateTime? to = null, string[] userMapIds = null)
		{
			log2reg(lp, "sendInfoToServer:" + explicitCall);

			// Throws KeyNotFoundException if initialize never ran for this profile.
			if (isSendingInfo2Server[lp.id])
			{
				if (explicitCall)
					MessageBox.Show("برنامه قبلا در حال ارسال اطلاعات به سرور است و به محض اتمام عملیات به شما پیغام خواهد داد", lp.name);
				return;
			}
			
			// Set here on the calling thread, before the worker starts, so a second call made
			// before the worker runs is still rejected.
			isSendingInfo2Server[lp.id] = true;
			
			//if there're any traces of retrySendInfo thread, stop it
			if (retrySendInfoThread != null)
			{
				// Interrupting a sleeping retry thread makes Sleep throw
				// ThreadInterruptedException. Its catch finds no failure tag and leaves the loop,
				// so the pending retry is dropped in favour of this send.
				retrySendInfoThread.Interrupt();
				retrySendInfoThread = null;
			}
			
			// Captured on the caller's thread so the worker can later show its result dialog
			// through this context.
			SynchronizationContext sc = SynchronizationContext.Current;
			Thread t = new Thread(
				() =>
				{
					beginSendInfoToServer(sc, lp, explicitCall, from, to, userMapIds);
				}
			);
			// STA because the worker may show Windows Forms message boxes.
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
		}

		private static void handleSendInfoToServerException(SynchronizationContext synchronizationContext, Exception ex, LauncherProfile lp, bool explicitCall = false, DateTime? from = null, DateTime? to = null, string[] userMapIds = null)
		{
			log2reg(lp, "handleSendInfoToServerException: " + ex.Message);
			
			// Only failures tagged by sendInfo2Server (transport) or by the device-reading loop
			// are retried. Server-side errors and "no new records" are not.
			if (ex.Data["sendFailure"] != null || ex.Data["attendanceDeviceFailure"] != null)
			{
				// a failed retry is counted by the retry loop that made it
				if (Thread.CurrentThread == retrySendInfoThread)
					throw ex;
				retrySendInfoThread = new Thread(
					() =>
					{
						// Up to three attempts, each preceded by a 30-minute wait. A tagged
						// failure moves on to the next attempt; an untagged failure or an
						// interrupt ends the loop; success breaks out.
						int numRetries = 0;
						while (numRetries++ < 3)
						{
							try
							{
								Thread.Sleep(TimeSpan.FromMinutes(30));
								beginSendInfoToServer(synchronizationContext, lp, explicitCall, from, to, userMapIds);
								break;
							}
							catch (Exception retryException)
							{
								if (retryException.Data["sendFailure"] != null || retryException.Data["attendanceDeviceFailure"] != null)
									continue;
								else
									break;
							}
						}
					}
				);
				retrySendInfoThread.SetApartmentState(ApartmentState.STA);
				retrySendInfoThread.Start();
			}
		}

		public static void beginSendInfoToServer(SynchronizationContext synchronizationContext, LauncherProfile lp, bool explicitCall = false, DateTime? from = null, DateTime? to = null, string[] userMapIds = null)
		{
			log2reg(lp, "beginSendInfoToServer");

			RegistryKey rk = null;
			try
			{
				if (!loadSettings(lp))
					throw new Exception("امکان خواندن تنظیمات دستگاه وجود ندارد");

				// Set again because the retry thread calls this method directly, bypassing
				// sendInfoToServer; the finally block clears it.
				isSendingInfo2Server[lp.id] = true;

				rk = getRegistryKey(lp, true);
				// When the first device has no id, an automatic run stops quietly while an
				// explicit run reports the problem.
				if (rk.GetValue("deviceId") == null || rk.GetValue("deviceId").ToString().Trim().Length == 0)
				{
					if (explicitCall)
						throw new Exception("تنظیمات دستگاه حضور و غیاب به درستی ثبت نشده است");
					else
					{
						rk.Close();
						return;
					}
				}

				Dictionary<string, string> data = new Dictionary<string, string>();

				PersianCalendar pc = new PersianCalendar();
				DateTime now = DateTime.Now;
				// Persian-calendar "yyyy/MM/dd" for today, compared with the first ten characters
				// of lastSendInfoDatetime.
				string today = string.Format("{0}/{1:00}/{2:00}", pc.GetYear(now), pc.GetMonth(now), pc.GetDayOfMonth(now));

				bool replaceTodayInfo = false;
				bool isSchool = true;

				// If today's data was already sent, an explicit call asks for confirmation with No
				// as the default, while an automatic call goes ahead without asking. Either way,
				// the server is then told to replace today's earlier data.
				if (rk.GetValue("lastSendInfoDatetime") != null && rk.GetValue("lastSendInfoDatetime").ToString().Substring(0, 10).Equals(today))
				{
					if (explicitCall && System.Windows.Forms.MessageBox.Show(
						string.Format("اطلاعات امروز قبلا در ساعت {0} با موفقیت به سرور ارسال شده است\nآیا مجددا اطلاعات را ارسال می کنید؟\nاخطار: با ارسال اطلاعات جدید کلیه اطلاعات ارسالی قبلی مربوط به امروز از سرور پاک خواهند شد",
			rk.GetValue("lastSendInfoDatetime").ToString().Substring(11)),
						"تأییدیه ارسال مجدد اطلاعات حضور و غیاب", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button2)
						== System.Windows.Forms.DialogResult.No)
						return;
					else
					{
						replaceTodayInfo = true;
					}
				}

				// Without an explicit start, reading resumes from the last successful send time,
				// stored as "yyyy/MM/dd HH:mm:ss" in the Persian calendar. The seeded value
				// "0000/00/00 00:00:00" has year 0, which the calendar rejects, so from stays null
				// and no lower bound is passed to the devices.
				if (from == null)
				{
					try
					{
						string[] pieces = rk.GetValue("lastSendInfoDatetime").ToString().Substring(0, 10).Split('/');
						string[] time = rk.GetValue("lastSendInfoDatetime").ToString().Substring(11).Split(':');
						from = new DateTime(int.Parse(pieces[0]), int.Parse(pieces[1]), int.Parse(pieces[2]), int.Parse(time[0]), int.Parse(time[1]), int.Parse(time[2]), pc);
					}
					catch (Exception)
					{
						// probably first time
					}
				}

				// test if device info is actually available
				int numDevices = int.Parse(rk.GetValue("numDevices").ToString());
				// With a filter, only records whose user id (element 1) appears in userMapIds are
				// counted.
				ArrayList[] deviceRecords = new ArrayList[numDevices];
				int recordCount = 0;
				try
				{
					for (int i = 0; i < numDevices; i++)
					{
						// only new logs are read from device, filtered by time
						deviceRecords[i] = readDeviceRecords(lp, i, rk, from, to);

						// A null result from any one device aborts the whole send.
						if (deviceRecords[i] != null)
						{
							if (userMapIds == null)
								recordCount += deviceRecords[i].Count;
							else
								foreach (object[] rec in deviceRecords[i])
									if (Array.Find<string>(userMapIds, (string userId) => { return userId.Equals(rec[1].ToString()); }) != null)
										recordCount++;
						}
						else
							throw new Exception("امکان خواندن اطلاعات دستگاه شماره " + (i + 1) + " وجود ندارد"
								+ "\nارسال اطلاعات به سرور انجام نخواهد شد");
					}
				}
				catch (Exception ex)
				{
					// Tags every failure in this loop, including a null device object or a bad
					// registry value, so that handleSendInfoToServerException schedules retries.
					ex.Data.Add("attendanceDeviceFailure", true);
					throw ex;
				}

				// This exception is not tagged, so an empty read is not retried.
				if (recordCount == 0)
					throw new Exception("هیچ رکورد جدیدی توسط هیچ یک از دستگاه ها ثبت نشده است\nارسال اطلاعات به سرور انجام نخواهد شد");

				string errs = "";
				int insertedRows = 0, SMSCost = 0, numSMSReceivers = 0;
				for (int i = 0; i < numDevices; i++)
				{
					// Entries here are never null, since a null result already aborted the send
					// above.
					if (deviceRecords[i].Count == 0)
						continue;

					string strTraffic = "";
					string index;
					foreach (object[] rec in deviceRecords[i])
					{
						if (userMapIds == null || Array.Find<string>(userMapIds, (string userId) => { return userId.Equals(rec[1].ToString()); }) != null)
						{
							// rec[0] holds Unix seconds, e.g. 86400 is one day past the epoch, and
							// the result is formatted in the Persian calendar. Each record becomes
							// "yyyy/MM/dd HH:mm:ss|user|field2|field3", records are joined by
							// commas, and a null fourth element is written as NULL. long.Parse
							// makes a non-numeric user id throw here.
							DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(double.Parse(rec[0].ToString()));
							strTraffic += (strTraffic.Length > 0 ? "," : "")
								+ string.Format("{0}/{1:00}/{2:00} {3:00}:{4:00}:{5:00}|{6}|{7}|{8}",
								pc.GetYear(dt), pc.GetMonth(dt), pc.GetDayOfMonth(dt),
								pc.GetHour(dt), pc.GetMinute(dt), pc.GetSecond(dt),
								long.Parse(rec[1].ToString()), rec[2].ToString(), (rec[3] != null ? rec[3].ToString() : "NULL"));
						}
					}

					// A device whose records were all filtered out adds no fields.
					if (strTraffic.Length == 0)
						continue;

					// Field names follow the registry suffix scheme, so the third device's data
					// goes out as trafficInfo3, deviceId3 and so on.
					index = i <= 0 ? "" : (i + 1) + "";
					data.Add("trafficInfo" + index, strTraffic);

					data.Add("deviceId" + index, rk.GetValue("deviceId" + index).ToString());
					data.Add("deviceUsername" + index, rk.GetValue("deviceUsername" + index).ToString());
					// The stored password is decrypted just before it is sent.
					data.Add("devicePassword" + index, SymmetricEncryption.decrypt(rk.GetValue("devicePassword" + index).ToString()));
				}

				if (isSchool)
					data.Add("isSchool", "1");

				if (replaceTodayInfo)
					data.Add("replaceTodayInfo", "1");

				if (userMapIds != null)
					data.Add("isCustomUserInfo", "1");

				data.Add("isExplicitCall", explicitCall + "");
				// Added here, so sendInfo2Server does not add its own version field.
				data.Add("clientVersion", Assembly.GetExecutingAssembly().GetName().Version.ToString(4));
				data.Add("clientDatetime", string.Format("{0}/{1:00}/{2:00} {3:00}:{4:00}:{5:00}", pc.GetYear(now), pc.GetMonth(now), pc.GetDayOfMonth(now), pc.GetHour(now), pc.GetMinute(now), pc.GetSecond(now)));

				// talk with server
				string response = "";
				// Throws on a transport failure or a non-OK result, which skips the timestamp
				// update below, so the next run re-reads the same period.
				Dictionary<string, string> ret = sendInfo2Server(lp, data);
				if (ret.TryGetValue("insertedRows", out response))
					insertedRows += int.Parse(response);
				// SMS cost is read only when a receiver count came back. Otherwise an SMS error
				// text, if present, turns the final message into an error report.
				if (ret.TryGetValue("numSMSReceivers", out response))
				{
					numSMSReceivers += int.Parse(response);
					if (ret.TryGetValue("SMSCost", out response))
						SMSCost += int.Parse(response);
				}
				else if (ret.TryGetValue("sendSMSError", out response))
					errs += (errs.Length > 0 ? "\n" : "") + response;

				// Stored in the Persian-date format that the next run parses as its start time;
				// hour, minute and second are the same in both calendars.
				rk.SetValue("lastSendInfoDatetime", today + string.Format(" {0:00}:{1:00}:{2:00}", now.Hour, now.Minute, now.Second));
				rk.Close();

				string msg = "";
				if (errs.Length == 0)
					msg = string.Format("اطلاعات حضور و غیاب دانش آموزان مربوط به تاریخ {0} با موفقیت به سرور ارسال شد", today);
				else
					msg = "خطایی در ارسال اطلاعات برخی دستگاه ها به سرور رخ داده است:\n" + errs;
				if (insertedRows > 0)
					msg += "\n" + string.Format("در مجموع تعداد {0} رکورد با موفقیت توسط سرور ثبت شد", insertedRows);
				if (numSMSReceivers > 0)
					msg += "\n" + string.Format("تعداد {0} پیامک با هزینه {1} ریال برای اولیای دانش آموزان ارسال شد", numSMSReceivers, SMSCost);

				// Explicit runs show a dialog through the caller's context, while automatic runs
				// show only a tray balloon.
				if (explicitCall)
					synchronizationContext.Send(
						(callback) =>
						{
							MessageBox.Show(msg, "ارسال موفقیت آمیز اطلاعات " + lp.name + " به سرور");
						}
						, null
					);
				else
					Program.showBalloonTip(30, "ارسال موفقیت آمیز اطلاعات " + lp.name + " به سرور", msg, ToolTipIcon.Info);
			}
			catch (Exception ex)
			{
				// Every failure is logged and shown as a balloon, then passed on for a possible
				// retry.
				log2reg(lp, "beginSendInfoToServer ex:" + ex.Message);

				Program.showBalloonTip(30, "خطا در ارسال اطلاعات " + lp.name + " به سرور", ex.Message, ToolTipIcon.Error);
				handleSendInfoToServerException(synchronizationContext, ex, lp, explicitCall, from, to, userMapIds);
			}
			finally
			{
				if (rk != null)
					rk.Close();
				// Cleared on every exit, including the early returns, so the next send can start.
				isSendingInfo2Server[lp.id] = false;
			}
		}

		/// <summary>
		/// Formats a dictionary for error messages, e.g. a:1 and b:2 give "{a : 1, b : 2}", and an
		/// empty dictionary gives "{}".
		/// </summary>
		public static string dic2Str(Dictionary<string, string> dictionary)
		{
			string str = "{";
			foreach (KeyValuePair<string, string> kv in dictionary)
			{
				str += kv.Key + " : " + kv.Value + ", ";
			}
			return str.TrimEnd(',', ' ') + "}";
		}

		/// <summary>
		/// Posts the fields to the profile's endpoint and returns the reply fields. Transport
		/// errors and a null reply are rethrown tagged "sendFailure", which makes them retryable. A
		/// reply without "result", or with a result other than "OK", throws untagged, using the
		/// server's "error" text as the message.
		/// </summary>
		private static Dictionary<string, string> sendInfo2Server(LauncherProfile lp, Dictionary<string, string> vars)
		{
			Dictionary<string, string> ret = null;

			try
			{
				// set version no.
				if (!vars.ContainsKey("clientVersion"))
					vars.Add("clientVersion", Assembly.GetExecutingAssembly().GetName().Version.ToString());
				// A random number as query string makes each request URL differ, e.g.
				// ".../device.adi?12345"; the seed is the current tick count cast to int.
				if ((ret = HTTPHandler.doPost(lp, attendanceDeviceInterfaceURI[lp.id].OriginalString + "?" + new Random((int)DateTime.Now.Ticks).Next(), vars)) == null)
					throw new Exception();
			}
			catch (Exception ex)
			{
				throw new Exception("خطا در برقراری ارتباط با سرور\nلطفا اتصال اینترنت خود را بررسی نموده و مجددا تلاش کنید\n" + ex.Message) { Data = { { "sendFailure", true } } };
			}

			string result = null;
			if (ret != null)
				ret.TryGetValue("result", out result);
			if(result == null)
				throw new Exception("فرمت پاسخ بازگشتی از سرور نامعتبر است: " + dic2Str(ret));
			if (!result.Equals("OK"))
			{
				ret.TryGetValue("error", out result);
				throw new Exception(result);
			}
			return ret;
		}

		/// <summary>
		/// Resets/Starts a timer thread to periodically send device info to server
		/// </summary>
		public static void startSendInfoTimeThread(LauncherProfile lp, int i)
		{
			// Arms the daily timer for slot i, but only when the switch holds the DWORD 1. Slot 1
			// reads autoSendInfoHour2, following the suffix scheme. A missing switch value throws
			// and is only logged.
			try
			{
				log2reg(lp, "startSendInfoTimeThread");

				RegistryKey rk = getRegistryKey(lp, false);
				if (rk.GetValue("autoSendInfo2Server").Equals(1))	// send info to server automatically is on
				{
					try
					{
						resetSendInfoTimeThread(lp, i, int.Parse(rk.GetValue("autoSendInfoHour" + (i <= 0 ? "" : (i + 1) + "")).ToString()), int.Parse(rk.GetValue("autoSendInfoMinute" + (i <= 0 ? "" : (i + 1) + "")).ToString()));
					}
					catch (Exception)
					{
						// probably value is not saved in registry yet. this is the first time the program's running
					}
				}
				rk.Close();
			}
			catch (Exception ex)
			{
				log2reg(lp, "startSendInfoTimeThread ex: " + ex.Message);
			}
		}

		public static void startDeviceListenerThread(LauncherProfile lp, int i)
		{
			// One listener per profile and slot, keyed "profileId_slot"; an existing listener is
			// stopped before it is replaced, so two never run under one key.
			if (pDeviceListenerInterface.ContainsKey(lp.id + "_" + i))
				pDeviceListenerInterface[lp.id + "_" + i].stop();
			pDeviceListenerInterface[lp.id + "_" + i] = new AttendanceDeviceListener(lp, i);
			pDeviceListenerInterface[lp.id + "_" + i].start();
		}

		/// <summary>
		/// Stopping also removes the entry, so the start that follows creates a fresh listener.
		/// </summary>
		public static void resetDeviceListenerThread(LauncherProfile lp, int i)
		{
			stopDeviceListenerThread(lp, i);
			startDeviceListenerThread(lp, i);
		}

		public static void stopDeviceListenerThread(LauncherProfile lp, int i)
		{
			if (pDeviceListenerInterface.ContainsKey(lp.id + "_" + i))
			{
				pDeviceListenerInterface[lp.id + "_" + i].stop();
				pDeviceListenerInterface.Remove(lp.id + "_" + i);
			}
		}

		/// <summary>
		/// Seeds the per-profile state that other methods index without checks and creates registry
		/// defaults. It then starts a send timer and a device listener for each of three slots.
		/// Given a profile, it always reinitialises that profile; without one, it does all profiles
		/// once.
		/// </summary>
		public static void initialize(LauncherProfile lp = null)
		{
			if (lp != null)
			{
				// Three timer slots, matching the three autoSendInfoHour/Minute pairs in the
				// registry.
				pCurrentSendInfoTimer[lp.id] = new Timer[3];
				isSettingsLoaded[lp.id] = false;
				isSendingInfo2Server[lp.id] = false;
				isSyncingInfo[lp.id] = false;
				checkRegistry(lp);
				for (int i = 0; i < 3; i++)
				{
					startSendInfoTimeThread(lp, i);
					startDeviceListenerThread(lp, i);
				}
			}
			else
			{
				if (isInitialized)
					return;

				foreach (LauncherProfile p in Launcher.getProfiles())
				{
					pCurrentSendInfoTimer[p.id] = new Timer[3];
					isSettingsLoaded[p.id] = false;
					isSendingInfo2Server[p.id] = false;
					isSyncingInfo[p.id] = false;
					checkRegistry(p);
					for (int i = 0; i < 3; i++)
					{
						startSendInfoTimeThread(p, i);
						startDeviceListenerThread(p, i);
					}
				}
				isInitialized = true;
			}
		}

		/// <summary>
		/// When the key cannot be opened, the catch creates it with defaults; an existing key only
		/// gets numDevices added if that value is missing.
		/// </summary>
		public static void checkRegistry(LauncherProfile lp)
		{
			// check if registry has required keys set
			RegistryKey rk = null;
			try
			{
				rk = getRegistryKey(lp, true);

				if (rk == null)
					throw new Exception();
				if (rk.GetValue("numDevices") == null)
					rk.SetValue("numDevices", 1, RegistryValueKind.DWord);
			}
			catch
			{
				// Initialize registry with defaults:
				rk = Registry.CurrentUser.CreateSubKey(getRegistryKeyPath(lp));	// create (or open) a subkey belonging to this application
				// Only slot 0 is enabled by default, at 09:00; -1 disables the other two slots,
				// because resetSendInfoTimeThread ignores negative times.
				rk.SetValue("autoSendInfo2Server", 1, RegistryValueKind.DWord);
				rk.SetValue("autoSendInfoHour", 9, RegistryValueKind.DWord);
				rk.SetValue("autoSendInfoMinute", 0, RegistryValueKind.DWord);
				rk.SetValue("autoSendInfoHour2", -1, RegistryValueKind.DWord);
				rk.SetValue("autoSendInfoMinute2", -1, RegistryValueKind.DWord);
				rk.SetValue("autoSendInfoHour3", -1, RegistryValueKind.DWord);
				rk.SetValue("autoSendInfoMinute3", -1, RegistryValueKind.DWord);

				rk.SetValue("numDevices", 1, RegistryValueKind.DWord);

				rk.SetValue("deviceType", "", RegistryValueKind.String);	//e.g. BioStar
				rk.SetValue("connectionType", "", RegistryValueKind.String);	//e.g. Database | Device
				rk.SetValue("loginMethod", "", RegistryValueKind.String);	// e.g. 0: using password, 1: using finger print 

				rk.SetValue("dbHostname", "", RegistryValueKind.String);
				rk.SetValue("dbUsername", "", RegistryValueKind.String);
				rk.SetValue("dbPassword", "", RegistryValueKind.String);

				rk.SetValue("deviceId", "", RegistryValueKind.String);
				rk.SetValue("deviceUsername", "", RegistryValueKind.String);
				rk.SetValue("devicePassword", "", RegistryValueKind.String);

				rk.SetValue("BSDeviceId", "", RegistryValueKind.String);
				rk.SetValue("ZKDeviceIP", "", RegistryValueKind.String);
				rk.SetValue("ZKDevicePort", DEVICE_DEFAULT_PORT_ZKEM, RegistryValueKind.DWord);
				rk.SetValue("EOSDeviceIP", "", RegistryValueKind.String);
				rk.SetValue("EOSDevicePort", DEVICE_DEFAULT_PORT_ELMOSANAT, RegistryValueKind.DWord);
				rk.SetValue("VDeviceIP", "", RegistryValueKind.String);
				rk.SetValue("VDevicePort", MelviviaServer.getListeningPortNumber(), RegistryValueKind.DWord);

				// Seed timestamps that do not parse as a date, so the first send has no start
				// bound.
				rk.SetValue("lastSendInfoDatetime", "0000/00/00 00:00:00", RegistryValueKind.String);
				rk.SetValue("lastSyncInfoDatetime", "0000/00/00 00:00:00", RegistryValueKind.String);

				Launcher.RegisterComDlls();
			}

			rk.Close();
		}

		/// <summary>
		/// i == -1 disposes all three timers of the profile, and any other value disposes just that
		/// slot. Disposed slots are set to null so that resetSendInfoTimeThread builds a new timer.
		/// </summary>
		public static void stopSendInfoTimeThread(LauncherProfile lp, int i)
		{
			if (i == -1)
			{
				for (i = 0; i < 3; i++)
					if (pCurrentSendInfoTimer.ContainsKey(lp.id) && pCurrentSendInfoTimer[lp.id][i] != null)
					{
						pCurrentSendInfoTimer[lp.id][i].Dispose();
						pCurrentSendInfoTimer[lp.id][i] = null;
					}
			}
			else if (pCurrentSendInfoTimer.ContainsKey(lp.id) && pCurrentSendInfoTimer[lp.id][i] != null)
			{
				pCurrentSendInfoTimer[lp.id][i].Dispose();
				pCurrentSendInfoTimer[lp.id][i] = null;
			}
		}

		public static void resetSendInfoTimeThread(LauncherProfile lp, int i, int sendHour, int sendMinute)
		{
			log2reg(lp, "resetSendInfoTimeThread@" + sendHour + ":" + sendMinute);

			if (sendHour < 0 || sendMinute < 0)
				return;

			// Finds the next occurrence of hour:minute. At 10:30, a 09:00 send has passed, so the
			// first run is tomorrow at 09:00, 22.5 hours away, then every 24 hours. A time equal
			// to now fires at once.
			DateTime n = DateTime.Now;
			DateTime t = new DateTime(n.Year, n.Month, n.Day, sendHour, sendMinute, 0);
			if (t < n)
				t = t.AddDays(1);
			// The timer is created idle and then reused; Change re-arms it, so a reset moves the
			// existing schedule instead of adding a second one.
			if (pCurrentSendInfoTimer[lp.id][i] == null)
			{
				pCurrentSendInfoTimer[lp.id][i] = new Timer(
					state =>
					{
						// Automatic sends pass explicitCall as false, so they report through
						// balloons only.
						sendInfoToServer(lp);
					}
				);
			}
			pCurrentSendInfoTimer[lp.id][i].Change(t - n, TimeSpan.FromDays(1));
		}

		/// <summary>
		/// This function shouldn't throw an exception if not successfull
		/// It should simply let the user make a failed sync attempt happen
		/// </summary>
		protected static bool loadSettings(LauncherProfile lp)
		{
			// Builds the endpoint from the parent key's "appHomepageURL" value with the profile
			// index appended, trimming trailing slashes, e.g. "base/" becomes "base/device.adi".
			// Any failure, including an absent key or value, is logged and returned as false.
			if (!isSettingsLoaded[lp.id])
			{
				try
				{
					RegistryKey rk = null;
					for (int i = 0; i < 10 && rk == null; i++)
						rk = Registry.CurrentUser.OpenSubKey(@"Software\Selvotor\Hamkelasi");
					attendanceDeviceInterfaceURI[lp.id] = new Uri(string.Format("{0}/device.adi", rk.GetValue("appHomepageURL" + lp.index).ToString().TrimEnd('/')));
					isSettingsLoaded[lp.id] = true;
					rk.Close();
				}
				catch (Exception ex)
				{
					log2reg(lp, "loadSettings ex: " + ex.Message);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Checks the specified fields validity with registered Virtual Attendance Device settings
		/// </summary>
		public static bool validateVirtualAttendanceDevice(LauncherProfile lp, string deviceId, string deviceUsername, string devicePassword)
		{
			// In all three fields, '|' and single quotes are replaced by spaces before the fields
			// go into the value tuple, and the database hashes the password with MD5. Returns true
			// when at least one row was written.
			return DBInterface.replaceTableContents(lp, "hsas_device", "id, username, password",
				"('" + deviceId.Replace('|', ' ').Replace('\'', ' ') + "','" + deviceUsername.Replace('|', ' ').Replace('\'', ' ') + "'" +
				",MD5('" + devicePassword.Replace('|', ' ').Replace('\'', ' ') + "'))", true) > 0;
		}

		/// <summary>
		/// Is AAIS synchronizing?
		/// </summary>
		public static bool isSynchronizing(LauncherProfile lp)
		{
			// Throws KeyNotFoundException if initialize never ran for this profile.
			return isSyncingInfo[lp.id];
		}

		public static void syncInfoWithServer(LauncherProfile lp, BackgroundWorker worker = null, bool explicitCall = true)
		{
			if (isSyncingInfo[lp.id])
			{
				MessageBox.Show("نرم افزار قبلا در حال همگام سازی است، لطفا کمی صبر کنید", "در حال همگام سازی...", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			isSyncingInfo[lp.id] = true;

			// Unlike the send worker, this thread is not set to STA.
			new Thread(
				() =>
				{
					beginSyncInfoWithServer(lp, worker, explicitCall);
				}
			).Start();
		}

		/// <summary>
		/// Returns true on success. On failure it shows the error, cancels the worker and rolls
		/// back the local transaction. Reported progress runs 5, 30, then 50 to 90 during photo
		/// downloads, 95 and 100.
		/// </summary>
		public static bool beginSyncInfoWithServer(LauncherProfile lp, BackgroundWorker worker = null, bool explicitCall = true)
		{
			DbConnection con = null;
			RegistryKey rk = null;
			try
			{
				if (!loadSettings(lp))
					throw new Exception("امکان خواندن تنظیمات سامانه حضور و غیاب وجود ندارد");

				rk = getRegistryKey(lp, true);

				// choose the right settings
				int numDevices = int.Parse(rk.GetValue("numDevices").ToString());
				string deviceId = null, deviceUsername = null, devicePassword = null;
				// The first device typed "Virtual" supplies the credentials, read with the usual
				// suffix scheme.
				for (int i = 0; i < numDevices; i++)
					if (rk.GetValue("deviceType" + (i <= 0 ? "" : ((i + 1) + "")))?.ToString().Equals("Virtual") == true)
					{
						deviceId = rk.GetValue("deviceId" + (i <= 0 ? "" : ((i + 1) + ""))).ToString().Trim();
						deviceUsername = rk.GetValue("deviceUsername" + (i <= 0 ? "" : ((i + 1) + ""))).ToString().Trim();
						devicePassword = rk.GetValue("devicePassword" + (i <= 0 ? "" : ((i + 1) + ""))).ToString().Trim();
						break;
					}
				if (deviceId == null || deviceId.Length == 0 || deviceUsername == null || deviceUsername.Length == 0)
					throw new Exception("تنظیمات دستگاه حضور غیاب مجازی جهت ارتباط با سرور به درستی ثبت نشده است");

				if(worker != null)
					worker.ReportProgress(5);

				// talk with server
				Dictionary<string, string> vars = new Dictionary<string, string>();
				vars.Add("deviceId", deviceId);
				vars.Add("deviceUsername", deviceUsername);
				vars.Add("devicePassword", SymmetricEncryption.decrypt(devicePassword));
				vars.Add("action", "syncInfo");

				//serialize hsms_class table contents & send to server
				vars.Add("allClassIds", serializeTableContents(DBInterface.selectTableContents(lp, "hsms_class", "id"), new string[] { "id" }));
				vars.Add("allStdnos", serializeTableContents(DBInterface.selectTableContents(lp, "hsms_student", "stdno"), new string[] { "stdno" }));

				if (worker != null)
					worker.ReportProgress(5);

				Dictionary<string, string> dic = sendInfo2Server(lp, attendanceDeviceInterfaceURI[lp.id].OriginalString, vars);
				string result;
				dic.TryGetValue("result", out result);
				// A reply without an OK result aborts the sync, using the server's error text.
				if (!"OK".Equals(result))
				{
					dic.TryGetValue("error", out result);
					throw new Exception(result);
				}

				if (worker != null)
					worker.ReportProgress(30);

				// Local changes from here until the commit run in one transaction on con, which
				// the catch rolls back.
				con = DBInterface.getDbConnection(lp);
				DBInterface.begin(con);

				string classesTbl, studentsTbl, usermapsTbl, deletedStuds, deletedClasses;
				if (dic.TryGetValue("classes", out classesTbl))
					DBInterface.replaceTableContents(lp, "hsms_class", "id, name", deserializeTableContents(classesTbl));
				if (dic.TryGetValue("students", out studentsTbl))
				{
					var students = deserializeTableContents(studentsTbl);
					DBInterface.replaceTableContents(lp, "hsms_student", "stdno, firstName, lastName, fatherName, nationalCode, classId", students);

					//download queue
					if (students != null && students.Length != 0)
					{
						List<Thread> threadPool = new System.Collections.Generic.List<Thread>();
						// Progress starts at 50, and each joined download adds 40/(students+1),
						// capped at 90; with 79 students, each adds 0.5.
						float totalProgress = 50;
						float progressThreshold = 40f / (students.Length + 1);
						foreach (Dictionary<string, object> row in students)
						{
							// Only rows with a non-blank photo ticket start a download, each on
							// its own thread.
							if (row["photoDownloadTicket"] != null && row["photoDownloadTicket"].ToString().Trim().Length > 0)
							{
								Thread downloadThread = new Thread(
									() =>
									{
										downloadStudentImage(lp, con, row["stdno"].ToString(), string.Format("{0}/image.gdnld?ticketId={1}&autoResize=true&w=120&h=150", lp.url, row["photoDownloadTicket"].ToString()));
									}
								);
								downloadThread.Start();
								threadPool.Add(downloadThread);
							}

							//maintain 32 threads in pool
							if(threadPool.Count == 32)
							{
								foreach (Thread t in threadPool)
								{
									t.Join();
									if (worker != null)
									{
										totalProgress = Math.Min(90, totalProgress + progressThreshold);
										worker.ReportProgress((int) totalProgress);
									}
								}
								threadPool.Clear();
							}
						}
						foreach (Thread t in threadPool)
							t.Join();
					}
				}

				if (dic.TryGetValue("userMaps", out usermapsTbl))
					DBInterface.replaceTableContents(lp, "hsas_userMap", "username, stdno, userId", deserializeTableContents(usermapsTbl), true, true);

				if (dic.TryGetValue("deletedStudents", out deletedStuds))
				{
					List<object> deletedStdnos = new List<object>();
					var deletedStudents = deserializeTableContents(deletedStuds);
					if (deletedStudents != null && deletedStudents.Length != 0)
					{
						foreach (Dictionary<string, object> row in deletedStudents)
							deletedStdnos.Add(row["stdno"]);
						// The deleted keys go out as one parameterised IN list.
						deleteRowsIn(con, "DELETE FROM `hsms_student` WHERE stdno IN(", deletedStdnos);
					}
				}
				if (dic.TryGetValue("deletedClasses", out deletedClasses))
				{
					List<object> deletedClassIds = new List<object>();
					var deletedClassRows = deserializeTableContents(deletedClasses);
					if (deletedClassRows != null && deletedClassRows.Length != 0)
					{
						foreach (Dictionary<string, object> row in deletedClassRows)
							deletedClassIds.Add(row["id"]);
						deleteRowsIn(con, "DELETE FROM `hsms_class` WHERE id IN(", deletedClassIds);
					}
				}

				if (worker != null)
					worker.ReportProgress(95);

				DBInterface.commit(con);
				// A MySQL statement, run after the commit, that removes the server's binary logs
				// older than now.
				DBInterface.execNonQuery("PURGE BINARY LOGS BEFORE NOW()", con);

				string serverDatetime;
				// The server's time, not the local clock, is stored as the last sync time.
				if (dic.TryGetValue("datetime", out serverDatetime))
					rk.SetValue("lastSyncInfoDatetime", serverDatetime);

				if (explicitCall)
					MessageBox.Show("اطلاعات سامانه حضور و غیاب " + lp.name + " با موفقیت همگام سازی شد", "همگام سازی موفقیت آمیز", MessageBoxButtons.OK, MessageBoxIcon.Information);
				else
					Program.showBalloonTip(30, "همگام سازی موفقیت آمیز", "اطلاعات سامانه حضور و غیاب " + lp.name + " با موفقیت همگام سازی شد", ToolTipIcon.Info);

				if (worker != null)
					worker.ReportProgress(100);
				return true;
			}
			catch (Exception ex)
			{
				log2reg(lp, "beginSyncInfoWithServer ex: " + ex.Message);

				if (explicitCall)
					MessageBox.Show(ex.Message, "خطای همگام سازی سامانه حضور و غیاب " + lp.name, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
				else
					Program.showBalloonTip(30, "خطای همگام سازی سامانه حضور و غیاب " + lp.name, ex.Message, ToolTipIcon.Error);

				if (worker != null)
					worker.CancelAsync();
				DBInterface.rollback(con);

				return false;
			}
			finally
			{
				if (rk != null)
					rk.Close();
				if (con != null)
					con.Close();
				// Cleared on every exit so the next sync can start.
				isSyncingInfo[lp.id] = false;
			}
		}

		private static void deleteRowsIn(DbConnection con, string sqlPrefix, List<object> values)
		{
			string names = "";
			for (int i = 0; i < values.Count; i++)
				names += (i == 0 ? "" : ",") + "@p" + i;
			DbCommand cmd = DBInterface.getDbCommand(sqlPrefix + names + ")", con);
			for (int i = 0; i < values.Count; i++)
				DBInterface.addParameter(cmd, "@p" + i, values[i]);
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Downloads a photo and stores it on the student row through a connection of its own,
		/// closed in finally. Any failure is ignored, so one missing photo does not stop the sync.
		/// </summary>
		private static void downloadStudentImage(LauncherProfile lp, DbConnection con, string stdno, string imgURL)
		{
			DbConnection photoCon = null;
			try
			{
				byte[] imageData = new TimedWebClient(600).DownloadData(imgURL);
				DbCommand cmd = DBInterface.getDbCommand("UPDATE `hsms_student` SET photo=@photo WHERE stdno=@stdno", photoCon = DBInterface.getDbConnection(lp));
				// Parameter objects are provider-specific, so the command is cast to the MySQL or
				// SQLite type according to DBInterface.dbms.
				if (DBInterface.dbms == "mysql")
				{
					((MySqlCommand)cmd).Parameters
						.Add("@photo", MySqlDbType.Binary, imageData.Length).Value = imageData;
					((MySqlCommand)cmd).Parameters
						.Add("@stdno", MySqlDbType.String).Value = stdno;
				}
				else
				{
					((SQLiteCommand)cmd).Parameters
						.Add("@photo", System.Data.DbType.Binary, imageData.Length).Value = imageData;
					((SQLiteCommand)cmd).Parameters
						.Add("@stdno", System.Data.DbType.String).Value = stdno;
				}
				cmd.ExecuteNonQuery();
			}
			catch { }
			finally
			{
				if (photoCon != null)
					photoCon.Close();
			}
		}

		/// <summary>
		/// Returns the id of the first device typed "Virtual", or null when there is none or
		/// reading the registry fails.
		/// </summary>
		public static string getDefaultVirtualAttendanceDeviceId(LauncherProfile lp)
		{
			RegistryKey rk = getRegistryKey(lp);
			try
			{
				int numDevices = int.Parse(rk.GetValue("numDevices").ToString());
				for (int i = 0; i < numDevices; i++)
					if (rk.GetValue("deviceType" + (i <= 0 ? "" : ((i + 1) + "")))?.ToString().Equals("Virtual") == true)
						return rk.GetValue("deviceId" + (i <= 0 ? "" : ((i + 1) + ""))).ToString();
			}
			catch
			{ }
			finally
			{
				rk.Close();
			}
			return null;
		}
	}
}
