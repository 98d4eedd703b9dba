using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AODD.Tests {
	/// <summary>
	/// Runs the program's window in the test process: the test host gets the program's own config
	/// file (AODD.exe.config), each test a scripts folder and a log of its own.
	/// </summary>
	static class Gui {
		public static readonly string ConfigPath = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;

		static Gui() {
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AODD.exe.config"), ConfigPath, true);
		}

		public static string NewFolder() {
			string dir = Path.Combine(Path.GetTempPath(), "aodd-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(dir, "dd"));
			return dir + Path.DirectorySeparatorChar;
		}

		/// <summary>
		/// Saves the settings a test starts from; the script path gets the folder dd.
		/// </summary>
		public static void Settings(string scriptPath, int deleteLog = 0, string lastChar = "") {
			AODD.Properties.Settings settings = new AODD.Properties.Settings();
			settings.ScriptPath = scriptPath;
			settings.DeleteLog = deleteLog;
			settings.LastChar = lastChar;
			settings.AutoAssignPets = true;
			settings.RespawnSound = true;
			settings.RespawnSoundSec = 60;
			settings.CheckForUpdate = false;
			settings.Save();
		}

		/// <summary>
		/// A character named after the test, with a log holding the given lines.
		/// </summary>
		public static string AddChar(string name, string dir, params string[] lines) {
			string log = dir + name + ".log";
			File.WriteAllLines(log, lines);
			Assert.True(AppSettings.addSetting(name, log));
			return log;
		}

		public static string Line(string channel, string text, string sender = "", int second = 1702470001) {
			return "[\"#0000000040000001#\",\"" + channel + "\",\"" + sender + "\"," + second + "]" + text;
		}

		public static MainForm Open() {
			MainForm form = new MainForm();
			form.Show();
			Pump(() => false, 200);
			return form;
		}

		/// <summary>
		/// Opens the window on a new character whose log holds the lines, read from its start,
		/// and waits until every line is parsed.
		/// </summary>
		public static MainForm OpenWith(string name, string dir, params string[] lines) {
			AddChar(name, dir, lines);
			MainForm form = Open();
			Select(form, name);
			WaitParsed(form, lines.Length);
			return form;
		}

		public static void WaitParsed(MainForm form, int lines) {
			ToolStripItem status = Find<StatusStrip>(form, "statusStrip1").Items["statusLabel"];
			Assert.True(Pump(() => status.Text.StartsWith(lines.ToString("#,###") + " lines parsed")), status.Text);
		}

		/// <summary>
		/// Closes the window the way the user does, which stops its reader and update threads.
		/// </summary>
		public static void Close(MainForm form) {
			form.Close();
			Pump(() => form.IsDisposed, 3000);
		}

		public static T Find<T>(Form form, string name) where T : Control {
			return (T)form.Controls.Find(name, true).Single();
		}

		/// <summary>
		/// Brings the tab that holds the control to the front, as a click on the tab does.
		/// </summary>
		public static T OnTab<T>(Form form, string name) where T : Control {
			T control = Find<T>(form, name);
			Control page = control;
			while(!(page is TabPage)) {
				page = page.Parent;
			}
			((TabControl)page.Parent).SelectedTab = (TabPage)page;
			Pump(() => false, 100);
			return control;
		}

		public static void Select(MainForm form, string charName) {
			Find<CheckBox>(form, "cbxReadLogFromStart").Checked = true;
			Find<ComboBox>(form, "comChars").SelectedItem = charName;
		}

		/// <summary>
		/// Handles the window's messages until the condition holds or the time is up.
		/// </summary>
		public static bool Pump(Func<bool> until, int ms = 8000) {
			Stopwatch watch = Stopwatch.StartNew();
			while(watch.ElapsedMilliseconds < ms) {
				Application.DoEvents();
				if(until()) {
					return true;
				}
				System.Threading.Thread.Sleep(20);
			}
			return until();
		}

		/// <summary>
		/// Answers the next modal dialogs in turn, as the user would, from a timer that runs
		/// inside their message loops.
		/// </summary>
		private static Timer timer;

		public static void Answer(params Action<Form>[] answers) {
			Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
			HashSet<Form> answered = new HashSet<Form>();
			if(timer != null) {
				timer.Stop();
			}
			timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate {
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
				if(dialog != null) {
					answered.Add(dialog);
					queue.Dequeue()(dialog);
					if(queue.Count == 0) {
						timer.Stop();
					}
				}
			};
			timer.Start();
		}

		/// <summary>
		/// Types the text into an InputBox and presses OK; null presses Cancel.
		/// </summary>
		public static Action<Form> Input(string text) {
			return dialog => {
				if(text == null) {
					Find<Button>(dialog, "btnCancel").PerformClick();
				} else {
					Find<TextBox>(dialog, "textBoxInput").Text = text;
					Find<Button>(dialog, "btnOK").PerformClick();
				}
			};
		}

		/// <summary>
		/// Closes a message box and counts it.
		/// </summary>
		public static int MessagesSeen;
		public static void Dismiss(Form dialog) {
			MessagesSeen++;
			dialog.Close();
		}

		public static string[] Column(ListView view, int column) {
			return view.Items.Cast<ListViewItem>().Select(item => item.SubItems[column].Text).ToArray();
		}
	}
}
