/*
 * Drives the main window's dialogs the way a user would: a test queues answers for the modal
 * dialogs it expects, then clicks a menu item, and the Gui timer answers each dialog from inside
 * its message loop. Results are checked through AppSettings and a fresh Properties.Settings, so
 * the assertions show what was saved and not just what the controls display. Every window is
 * opened and closed within its own test.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AODD.Tests {
	public class DialogTests {
		/// <summary>
		/// Fills both text boxes and presses OK. It works on a dialog opened with Show, where each
		/// click returns at once, and on a modal one reached through an answer.
		/// </summary>
		private static void fillNewChar(Form dialog, string name, string log) {
			Gui.Find<TextBox>(dialog, "textBoxName").Text = name;
			Gui.Find<TextBox>(dialog, "textBoxLogFile").Text = log;
			Gui.Find<Button>(dialog, "btnOK").PerformClick();
		}

		[Fact]
		public void NewCharIsStoredSelectedAndFollowed() {
			// NewFolder returns a path ending in the separator, so dir + "new.log" lands inside
			// the new folder. Settings makes that folder the script path.
			string dir = Gui.NewFolder();
			Gui.Settings(dir);
			string log = dir + "new.log";
			File.WriteAllText(log, Gui.Line("You hit other", "You hit Leet for 42 points of Melee damage.") + "\n");
			MainForm form = Gui.Open();
			// The answer is queued before the click because the click opens the dialog modally and
			// does not return until the dialog closes.
			Find(form, "toolStripMenuItemAddNewChar", dialog => fillNewChar(dialog, "Newbie", log));
			Assert.Equal(log, AppSettings.getSetting("Newbie"));
			Assert.Equal("Newbie", Gui.Find<ComboBox>(form, "comChars").SelectedItem);
			Gui.Close(form);
		}

		[Fact]
		public void EmptyOrExistingNameIsRefusedAndTheDialogStays() {
			Gui.AddChar("Taken", Gui.NewFolder());
			// Show rather than ShowDialog keeps the dialog modeless. Only the message boxes raised
			// by the refusals are modal, and the two Dismiss answers close them in turn.
			NewCharDlg dialog = new NewCharDlg();
			dialog.Show();
			// MessagesSeen is static and grows across tests, so the check counts from this
			// baseline.
			int seen = Gui.MessagesSeen;
			Gui.Answer(Gui.Dismiss, Gui.Dismiss);
			fillNewChar(dialog, "", "/tmp/x.log");
			fillNewChar(dialog, "Taken", "/tmp/other.log");
			// One message for the empty name and one for the name already in use, two in total.
			Assert.Equal(seen + 2, Gui.MessagesSeen);
			Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
			Assert.NotEqual("/tmp/other.log", AppSettings.getSetting("Taken"));
			dialog.Close();
		}

		[Fact]
		public void RemoveTakesTheCurrentCharOut() {
			string dir = Gui.NewFolder();
			Gui.Settings(dir);
			Gui.AddChar("Leaver", dir);
			MainForm form = Gui.Open();
			Gui.Select(form, "Leaver");
			// With a null answer Find queues nothing, since removing the current character opens
			// no dialog here.
			Find(form, "toolStripMenuItemRemoveCurrentChar", null);
			Assert.Null(AppSettings.getSetting("Leaver"));
			Assert.DoesNotContain("Leaver", Gui.Find<ComboBox>(form, "comChars").Items.Cast<string>());
			Gui.Close(form);
		}

		[Fact]
		public void SettingsOkSavesCreatesDdAndWritesTheStandardScripts() {
			Gui.Settings("");
			// Trimming the separator and adding "-scripts" names a folder next to the new one that
			// does not exist yet. The test then shows that OK creates it together with its dd
			// subfolder.
			string dir = Gui.NewFolder().TrimEnd(Path.DirectorySeparatorChar) + "-scripts";
			MainForm form = Gui.Open();
			Find(form, "toolStripMenuItemSettings", dialog => {
				Gui.Find<TextBox>(dialog, "textBoxScriptPath").Text = dir;
				Gui.Find<ComboBox>(dialog, "comDeleteLog").SelectedIndex = 1;
				Gui.Find<Button>(dialog, "btnOK").PerformClick();
			});
			AODD.Properties.Settings settings = new AODD.Properties.Settings();
			// The stored path gains a trailing separator even though the text box held none.
			Assert.Equal(dir + Path.DirectorySeparatorChar, settings.ScriptPath);
			Assert.Equal(1, settings.DeleteLog);
			foreach(string script in new[] { "help", "status", "gstat", "dstat" }) {
				Assert.True(File.Exists(Path.Combine(dir, "dd", script)), script);
			}

			Find(form, "toolStripMenuItemSettings", dialog => {
				Assert.Equal(dir + Path.DirectorySeparatorChar, Gui.Find<TextBox>(dialog, "textBoxScriptPath").Text);
				Gui.Find<TextBox>(dialog, "textBoxScriptPath").Text = "/elsewhere";
				Gui.Find<Button>(dialog, "btnCancel").PerformClick();
			});
			Assert.Equal(dir + Path.DirectorySeparatorChar, new AODD.Properties.Settings().ScriptPath);
			Gui.Close(form);
		}

		[Fact]
		public void HelpNamesTheVersionAndTheCommands() {
			MainForm form = Gui.Open();
			string text = null;
			Find(form, "helpToolStripMenuItem", dialog => {
				text = Gui.Find<TextBox>(dialog, "textBoxHelp").Text;
				Gui.Find<Button>(dialog, "btnClose").PerformClick();
			});
			Assert.Contains(MainForm.FULLNAME + " v" + MainForm.VERSION, text);
			foreach(string command in new[] { "dd_ranking", "dd_detail", "dd_pause", "dd_cont", "dd_reset", "/dd/gdt", "/dd/lootone" }) {
				Assert.Contains(command, text);
			}
			Gui.Close(form);
		}

		/// <summary>
		/// Clicks a menu item of the window and answers the dialog it opens, if any.
		/// </summary>
		private static void Find(MainForm form, string item, System.Action<Form> answer) {
			// Without an answer nothing is queued, and a timer left over from earlier answers
			// keeps running.
			if(answer != null) {
				Gui.Answer(answer);
			}
			// Only top-level items and their direct drop-down entries are searched, and entries
			// are matched by Name. A match at both levels would click both.
			foreach(ToolStripMenuItem menu in Gui.Find<MenuStrip>(form, "menuStrip1").Items.OfType<ToolStripMenuItem>()) {
				if(menu.Name == item) {
					menu.PerformClick();
				} else if(menu.DropDownItems.ContainsKey(item)) {
					menu.DropDownItems[item].PerformClick();
				}
			}
			// The condition never holds, so this only handles messages for 200 ms and lets the
			// click's effects settle.
			Gui.Pump(() => false, 200);
		}
	}
}
