/*
 * Covers the start path: choosing a character makes the window read that character's log from the
 * start, rank the damage dealers, follow lines appended later, remember the choice as LastChar and
 * report a log it cannot open. A second test shows that saved settings come back in a new Settings
 * instance.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AODD.Tests {
	public class StartTests {
		[Fact]
		public void ChosenCharRanksItsLogAndFollowsNewLines() {
			string dir = Gui.NewFolder();
			Gui.Settings(dir);
			string log = Gui.AddChar("Starter", dir,
				Gui.Line("Other hit by other", "Bob hit Leet for 1200 points of Projectile damage."),
				Gui.Line("Other hit by other", "Alice hit Leet for 579 points of Energy damage."),
				Gui.Line("You hit other", "You hit Leet for 300 points of Melee damage."));
			string locked = Gui.AddChar("Locked", dir);
			MainForm form = Gui.Open();
			Gui.Select(form, "Starter");
			ListView global = Gui.Find<ListView>(form, "listViewGlobal");
			// The ranks follow the order one tick later.
			Assert.True(Gui.Pump(() => Gui.Column(global, 1).SequenceEqual(new[] { "1", "2", "3", "4" })));
			// Leet is only hit, yet it gets a row with 0 damage and ranks fourth.
			Assert.Equal(new[] { "Bob", "Alice", "Starter", "Leet" }, Gui.Column(global, 0));
			Assert.Equal(new[] { "1,200", "579", "300", "0" }, Gui.Column(global, 2));

			// A line cut short is skipped, and the lines after it are still read.
			File.AppendAllText(log, Gui.Line("Vicinity", "", "", 17) + "\n");
			// The newline is inside the text argument, so this line still ends like the others.
			File.AppendAllText(log, Gui.Line("Other hit by other", "Carl hit Leet for 5000 points of Fire damage.\n"));
			// Carl's 5000 puts him on top, which shows the line after the short one was read.
			Assert.True(Gui.Pump(() => global.Items.Count == 5 && global.Items[0].Text == "Carl"));
			Assert.Equal("Starter", new AODD.Properties.Settings().LastChar);

			// A log that cannot be opened is reported.
			using(File.Open(locked, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) {
				// MessagesSeen is shared by all tests, so the wait counts from this value.
				int seen = Gui.MessagesSeen;
				Gui.Answer(Gui.Dismiss);
				Gui.Select(form, "Locked");
				Assert.True(Gui.Pump(() => Gui.MessagesSeen == seen + 1));
			}
			Gui.Close(form);
		}

		[Fact]
		public void SettingsComeBackInANewInstance() {
			// Positional arguments set DeleteLog to 2 and LastChar to "Someone".
			Gui.Settings("/scripts/", 2, "Someone");
			AODD.Properties.Settings settings = new AODD.Properties.Settings();
			Assert.Equal("/scripts/", settings.ScriptPath);
			Assert.Equal(2, settings.DeleteLog);
			Assert.Equal("Someone", settings.LastChar);
		}
	}
}
