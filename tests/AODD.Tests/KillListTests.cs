/*
 * Tests the kill list: a log with an attack line followed by a loot line yields one row keyed
 * "Leet". Ticking a row, or using its context menu, asks for values through an InputBox that
 * Gui.Input answers. The assertions read sub-item 5 as the respawn time and sub-item 7 as the
 * alert mark, and check the respawn script in the dd folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AODD.Tests {
	public class KillListTests {
		/// <summary>
		/// The form and folder come back as out parameters so the caller can close the window and
		/// read the scripts.
		/// </summary>
		private static ListView openWithKill(string name, out MainForm form, out string dir) {
			dir = Gui.NewFolder();
			Gui.Settings(dir);
			Gui.AddChar(name, dir,
				Gui.Line("System", "Attacking Leet..."),
				Gui.Line("System", "You can loot these remains."));
			form = Gui.Open();
			Gui.Select(form, name);
			ListView kills = Gui.OnTab<ListView>(form, "listViewKills");
			// Pump waits up to its default 8000 ms for the reader to produce the row.
			Assert.True(Gui.Pump(() => kills.Items.Count == 1));
			return kills;
		}

		[Fact]
		public void TickedMobGetsRespawnTimeScriptAndAlert() {
			MainForm form; string dir;
			ListView kills = openWithKill("Killer", out form, out dir);
			ListViewItem leet = kills.Items["Leet"];
			// Queued before the tick because changing Checked opens the minutes prompt modally.
			Gui.Answer(Gui.Input("1"));
			leet.Checked = true;
			DateTime killTime = DateTime.Parse(leet.SubItems[3].Text);
			// The respawn time is the kill time plus the entered minutes: a kill at 10:15:30 with
			// "1" gives 10:16:30.
			Assert.Equal(killTime.AddMinutes(1).ToString("HH:mm:ss"), leet.SubItems[5].Text);
			Assert.Contains(leet.SubItems[5].Text + " - Leet", File.ReadAllText(dir + "dd/respawn"));
			// The respawn is within RespawnSoundSec, so the next tick sounds the alert once.
			Assert.Equal("x", leet.SubItems[7].Text);
			Assert.True(Gui.Pump(() => leet.SubItems[7].Text == ""));
			Gui.Close(form);
		}

		[Fact]
		public void CancelUnticksAndNoNumberLeavesNoTimer() {
			MainForm form; string dir;
			ListView kills = openWithKill("Canceller", out form, out dir);
			ListViewItem leet = kills.Items["Leet"];
			Gui.Answer(Gui.Input(null));
			leet.Checked = true;
			// Cancel unticks the row, so the test pumps until that has happened.
			Assert.True(Gui.Pump(() => !leet.Checked));
			Gui.Answer(Gui.Input("soon"));
			leet.Checked = true;
			Assert.True(leet.Checked);
			Assert.Equal("--:--:--", leet.SubItems[5].Text);
			Gui.Close(form);
		}

		[Fact]
		public void ContextMenuAddsSetsSkipsAndDeletes() {
			MainForm form; string dir;
			ListView kills = openWithKill("Timer", out form, out dir);
			ToolStripItemCollection menu = kills.ContextMenuStrip.Items;
			// The three answers are taken in order: name, kill time, minutes. 10:00:00 plus 30
			// minutes gives 10:30:00.
			Gui.Answer(Gui.Input("Boss"), Gui.Input("10:00:00"), Gui.Input("30"));
			menu["newEntryToolStripMenuItem"].PerformClick();
			ListViewItem boss = kills.Items["Boss"];
			Assert.True(boss.Checked);
			Assert.Equal("10:30:00", boss.SubItems[5].Text);

			// The row is selected first because the next menu items act on the selection.
			boss.Selected = true;
			Assert.Equal(1, kills.SelectedItems.Count);
			Gui.Answer(Gui.Input("11:00"));
			menu["setKillTimeToolStripMenuItem"].PerformClick();
			Assert.Equal("11:00:00", boss.SubItems[2].Text);
			Assert.Equal("11:30:00", boss.SubItems[5].Text);

			menu["skipRespawnToolStripMenuItem"].PerformClick();
			// Skipping a respawn adds the interval once more: 11:30:00 plus 30 minutes gives
			// 12:00:00.
			Assert.Equal("12:00:00", boss.SubItems[5].Text);
			Assert.Contains("12:00:00 - Boss", File.ReadAllText(dir + "dd/respawn"));

			menu["deleteEntryToolStripMenuItem"].PerformClick();
			Assert.False(kills.Items.ContainsKey("Boss"));
			Gui.Close(form);
		}
	}
}
