/*
 * Runs the window over a followed log through Gui.OpenWith, which waits until every line is
 * parsed, then checks the script files written under the test's dd folder along with the list and
 * tree views. Reports are triggered by buttons, by vicinity commands found in the log, or by
 * calling the window's public methods directly. Team tests change membership with buttons and a
 * simulated drag and drop, then wait for the team sums to follow.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace AODD.Tests {
	/// <summary>
	/// The window's jobs on a followed log: reports, team, detail, loot, commands, reset and exit.
	/// </summary>
	public class WindowTests {
		/// <summary>
		/// Dealer i hits for i × 10, so fight(3) gives Dealer1 10, Dealer2 20 and Dealer3 30.
		/// Higher numbers deal more.
		/// </summary>
		private static string[] fight(int dealers) {
			return Enumerable.Range(1, dealers).Select(i =>
				Gui.Line("Other hit by other", "Dealer" + i + " hit Leet for " + (i * 10) + " points of Energy damage.")).ToArray();
		}

		/// <summary>
		/// dir ends in a separator and the script name is relative to dd.
		/// </summary>
		private static string read(string dir, string script) {
			return File.ReadAllText(dir + "dd/" + script);
		}

		[Fact]
		public void GlobalReportWritesRankingHealKillAndLootScripts() {
			string dir = Gui.NewFolder();
			Gui.Settings(dir);
			string[] lines = fight(40).Concat(new[] {
				Gui.Line("Me got health", "You got healed by Doc for 300 points of health."),
				Gui.Line("Me got health", "You were healed for 200 points."),
				Gui.Line("Me got health", "You were healed for 50 points."),
				Gui.Line("System", "Attacking Leet..."),
				Gui.Line("System", "You can loot these remains."),
				Gui.Line("Team Loot Messages", "Reporter looted <a href=\"itemref://1/2/150\">Nice Gun</a> from Remains of Leet.") }).ToArray();
			// 46 lines, 40 from fight and 6 more, must show as parsed before the test goes on.
			MainForm form = Gui.OpenWith("Reporter", dir, lines);
			// The rank column fills a tick after parsing, so the report waits for rank "1".
			Assert.True(Gui.Pump(() => Gui.Find<ListView>(form, "listViewGlobal").Items[0].SubItems[1].Text == "1"));
			Gui.Find<Button>(form, "buttonGlobalReport").PerformClick();
			string gd1 = read(dir, "gd1");
			// Dealer40's 400 must be listed before Dealer39's 390.
			Assert.True(gd1.IndexOf("1. Dealer40 - <font color=#40ff40>400<") < gd1.IndexOf("2. Dealer39 - <font color=#40ff40>390<"));
			// A page holds about 1000 characters: the full ranking goes on, the top list stops.
			Assert.EndsWith("/dd/gd2", gd1);
			Assert.True(File.Exists(dir + "dd/gd2"));
			// The top list stops at one page, so gdt2 is never written while gd2 is.
			Assert.False(File.Exists(dir + "dd/gdt2"));
			Assert.Equal("/dd/gd1", read(dir, "gd"));
			Assert.Contains("1. Reporter - ", read(dir, "td1"));
			// The TOTAL row leads the heal list and is left out of the script.
			Assert.Contains("1. Doc - <font color=#40ff40>200</font>", read(dir, "hd1"));
			Assert.Contains("2. Self healed - <font color=#40ff40>50</font>", read(dir, "hd1"));
			// The attack line followed by the loot line counts as one solo kill.
			Assert.Contains("Solo-kills: 1 / ", read(dir, "ks"));
			Assert.Contains("Leet (1)", read(dir, "ksdet1"));
			Assert.Contains(" - Nice Gun (1 x)", read(dir, "loot1"));
			Assert.StartsWith("/text Global scripts created: ", read(dir, "gstat"));
			Gui.Close(form);
		}

		[Fact]
		public void DetailReportAndTabShowTheSelectedDealer() {
			string dir = Gui.NewFolder();
			Gui.Settings(dir);
			MainForm form = Gui.OpenWith("Detailer", dir,
				Gui.Line("Other hit by other", "Bob hit Leet for 1200 points of Projectile damage."),
				Gui.Line("Vicinity Loot Messages", "Bob looted <a href=\"itemref://1/2/20\">Stone</a> from Remains of Leet."));
			ListBox dealers = Gui.Find<ListBox>(form, "lstAllChars");
			// The list holds three characters: the window's own, Bob and Leet.
			Assert.True(Gui.Pump(() => dealers.Items.Count == 3));
			// The items are Character objects, so the one named "Bob" is picked by Name.
			dealers.SelectedItem = dealers.Items.Cast<Character>().Single(c => c.Name == "Bob");
			Assert.StartsWith("Statistic for Bob", Gui.Find<RichTextBox>(form, "richTextBoxDetails").Text);
			Gui.Find<Button>(form, "btnDetailReport").PerformClick();
			Assert.Contains("Total: 1,200, # 1", read(dir, "sum"));
			Assert.Contains("Details for Bob - Weapon", read(dir, "detailwpn"));
			Assert.EndsWith("/dd/detailwpn", read(dir, "det"));
			Assert.Contains("No hits at Detailer missed", read(dir, "miss"));
			Assert.Contains("No hits from Detailer avoided", read(dir, "avoid"));
			Assert.Contains(" - Stone (1 x)", read(dir, "lootone1"));
			Assert.StartsWith("/text Detail scripts created: ", read(dir, "dstat"));

			// An unknown name makes the detail command write "Character not found" texts into the
			// scripts.
			form.doVicinityCommand(MainForm.VIC_CMD_DETAILRANKING, new[] { "Nobody" });
			Assert.Equal("Character not found - Nobody - Summary", read(dir, "sum"));
			Assert.Equal("Character not found - Nobody - Loot", read(dir, "lootone_delql"));
			Gui.Close(form);
		}

		[Fact]
		public void OwnVicinityCommandsPauseContinueRankAndReset() {
			string dir = Gui.NewFolder();
			Gui.Settings(dir);
			string log = dir + "Commander.log";
			MainForm form = Gui.OpenWith("Commander", dir, Gui.Line("You hit other", "You hit Leet for 100 points of Melee damage."));
			Button pause = Gui.Find<Button>(form, "btnPause");
			ListView global = Gui.Find<ListView>(form, "listViewGlobal");
			// Commands count once the old lines are done, when the reader has reached the end.
			Gui.Pump(() => false, 1500);
			File.AppendAllText(log, Gui.Line("Vicinity", "dd_pause", "Stranger") + "\n");
			File.AppendAllText(log, Gui.Line("Vicinity", "dd_pause", "Commander") + "\n");
			Assert.True(Gui.Pump(() => pause.Text == "Continue"));
			File.AppendAllText(log, Gui.Line("You hit other", "You hit Leet for 900 points of Melee damage.") + "\n");
			File.AppendAllText(log, Gui.Line("Vicinity", "dd_cont", "Commander") + "\n");
			Assert.True(Gui.Pump(() => pause.Text == "Pause"));
			File.AppendAllText(log, Gui.Line("System", "Timed logout started. This will take 30 seconds.") + "\n");
			Assert.True(Gui.Pump(() => pause.Text == "Continue"));
			File.AppendAllText(log, Gui.Line("Vicinity", "Welcome to AnarchyOnline") + "\n");
			Assert.True(Gui.Pump(() => pause.Text == "Pause"));
			File.AppendAllText(log, Gui.Line("Vicinity", "dd_ranking", "Commander") + "\n");
			Assert.True(Gui.Pump(() => File.Exists(dir + "dd/gdt1")));
			Assert.Contains("1. Commander - <font color=#40ff40>100<", read(dir, "gdt1"));

			Gui.Find<CheckBox>(form, "cbxReadLogFromStart").Checked = false;
			File.AppendAllText(log, Gui.Line("Vicinity", "dd_reset", "Commander") + "\n");
			// After the reset the global list keeps one row with 0 damage.
			Assert.True(Gui.Pump(() => global.Items.Count == 1 && global.Items[0].SubItems[2].Text == "0"));
			Gui.Close(form);
		}

		/// <summary>
		/// Opens the window on Bob's 1000 and his pet Fluffy's 300, takes Bob into the team, and
		/// waits until the pet line that comes next puts Fluffy under him.
		/// </summary>
		private static MainForm teamWithPet(string name, string dir) {
			Gui.Settings(dir);
			MainForm form = Gui.OpenWith(name, dir,
				Gui.Line("Other hit by other", "Bob hit Leet for 1000 points of Projectile damage."),
				Gui.Line("Other hit by other", "Fluffy hit Leet for 300 points of Melee damage."));
			ListBox dealers = Gui.Find<ListBox>(form, "lstAllChars");
			// OnTab brings the team tab forward before its controls are used.
			ListView team = Gui.OnTab<ListView>(form, "listViewTeam");
			TreeView tree = Gui.Find<TreeView>(form, "treeViewTeam");
			dealers.SelectedItem = dealers.Items.Cast<Character>().Single(c => c.Name == "Bob");
			Gui.Find<Button>(form, "btnAddToTeam").PerformClick();
			// Members sit under the tree's first root node, keyed by name.
			Assert.True(tree.Nodes[0].Nodes.ContainsKey("Bob"));
			File.AppendAllText(dir + name + ".log", Gui.Line("Other Pets", "Bob's pet, Fluffy: Attacking Leet.") + "\n");
			Assert.True(Gui.Pump(() => tree.Nodes[0].Nodes["Bob"].Nodes.ContainsKey("Fluffy")));
			// Bob's team row adds his pet's damage: 1000 + 300 = "1,300".
			Assert.True(Gui.Pump(() => team.Items.ContainsKey("Bob") && team.Items["Bob"].SubItems[2].Text == "1,300"));
			return form;
		}

		[Fact]
		public void TeamTakesMembersWithTheirPetsAndLetsThemGo() {
			MainForm form = teamWithPet("Leader", Gui.NewFolder());
			ListView team = Gui.Find<ListView>(form, "listViewTeam");
			TreeView tree = Gui.Find<TreeView>(form, "treeViewTeam");
			// Once assigned to Bob, Fluffy no longer has a row of its own in the global list.
			Assert.False(Gui.Find<ListView>(form, "listViewGlobal").Items.ContainsKey("Fluffy"));

			tree.SelectedNode = tree.Nodes[0].Nodes["Bob"];
			Gui.Find<Button>(form, "btnRemFromTeam").PerformClick();
			Assert.False(tree.Nodes[0].Nodes.ContainsKey("Bob"));
			Assert.False(team.Items.ContainsKey("Bob"));
			Gui.Close(form);
		}

		[Fact]
		public void PetDroppedOnAnotherMemberLeavesItsOldMaster() {
			string dir = Gui.NewFolder();
			MainForm form = teamWithPet("Keeper", dir);
			ListView team = Gui.Find<ListView>(form, "listViewTeam");
			TreeView tree = Gui.Find<TreeView>(form, "treeViewTeam");
			// Keeper's own 100 is what the new owner brings before taking on the pet.
			File.AppendAllText(dir + "Keeper.log", Gui.Line("You hit other", "You hit Leet for 100 points of Melee damage.") + "\n");
			TreeNode fluffy = tree.Nodes[0].Nodes["Bob"].Nodes["Fluffy"];

			// The private hover node is set to Keeper's node, as a drag that hovered there would
			// leave it.
			typeof(MainForm).GetField("lastDragHoverNode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, tree.Nodes[0].Nodes["Keeper"]);
			// Calls the protected OnDragDrop with Fluffy's node stored under the "TeamTreeNode"
			// format.
			typeof(TreeView).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree,
				new object[] { new DragEventArgs(new DataObject("TeamTreeNode", fluffy), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move) });
			Assert.Empty(tree.Nodes[0].Nodes["Bob"].Nodes);
			Assert.Same(fluffy, tree.Nodes[0].Nodes["Keeper"].Nodes["Fluffy"]);
			// Bob drops back to 1000, and Keeper gets 100 + 300 = 400.
			Assert.True(Gui.Pump(() => team.Items["Bob"].SubItems[2].Text == "1,000" && team.Items["Keeper"].SubItems[2].Text == "400"));
			Gui.Close(form);
		}

		[Fact]
		public void LootTreeCountsItemsQualitiesAndDeletedApart() {
			MainForm form = Gui.Open();
			TreeView loot = Gui.Find<TreeView>(form, "treeViewLoot");
			// The arguments are looter, item, quality level and whether the item was deleted.
			form.doUpdateLoot("Bob", "Gun", "100", false);
			form.doUpdateLoot("Bob", "Gun", "100", false);
			form.doUpdateLoot("Bob", "Gun", "150", false);
			form.doUpdateLoot("Bob", "Gun", "1", true);
			TreeNode gun = loot.Nodes["Bob"].Nodes["Gun"];
			// Only the three items that were not deleted are counted: two at QL 100 and one at QL
			// 150.
			Assert.Equal("Gun (3 x)", gun.Text);
			Assert.Equal("QL 100 - 2 x", gun.Nodes["100"].Text);
			Assert.Equal("QL 150 - 1 x", gun.Nodes["150"].Text);
			// Deleted items go under a separate " Deleted" node, whose name starts with a space.
			Assert.Equal("Gun (1 x)", loot.Nodes["Bob"].Nodes[" Deleted"].Nodes["Gun"].Text);
			Gui.Close(form);
		}

		[Fact]
		public void TeamLootSeenAgainInVicinityCountsOnce() {
			string dir = Gui.NewFolder();
			Gui.Settings(dir);
			string item = " looted <a href=\"itemref://1/2/150\">Nice Gun</a> from Remains of Leet.";
			MainForm form = Gui.OpenWith("Looter", dir,
				Gui.Line("Team Loot Messages", "Bob" + item),
				Gui.Line("Vicinity Loot Messages", "Bob" + item),
				Gui.Line("Vicinity Loot Messages", "Bob" + item));
			TreeView loot = Gui.Find<TreeView>(form, "treeViewLoot");
			// Three lines give a count of 2: the team line and the first vicinity repeat count
			// once, and the second repeat counts again.
			Assert.True(Gui.Pump(() => loot.Nodes.ContainsKey("Bob") && loot.Nodes["Bob"].Nodes["Nice Gun"].Text == "Nice Gun (2 x)"));
			Gui.Close(form);
		}

		[Fact]
		public void StandardScriptsKeepTheStatusChainAndFollowSystemLines() {
			string dir = Gui.NewFolder();
			// A status chain and gstat text are written before start-up so the test can show they
			// are kept.
			File.WriteAllText(dir + "dd/status", "/dd/gstat");
			File.WriteAllText(dir + "dd/gstat", "/text Global scripts created: earlier");
			Gui.Settings(dir);
			MainForm form = Gui.OpenWith("Missioner", dir,
				Gui.Line("System", "Team-mission chance of token reward upped to 60% due to the team's heroic effort."),
				Gui.Line("System", "You have to kill 5 more Ploing Dust Gnat to fulfill one of your missions!"));
			Assert.Contains("/dd/gdt", read(dir, "help"));
			Assert.Equal("/text Global scripts created: earlier", read(dir, "gstat"));
			// The mission line is rewritten into a short token-chance text.
			Assert.Equal("Team-mission chance of token reward: 60%.", read(dir, "tok"));
			Assert.Equal("You have to kill 5 more Ploing Dust Gnat to fulfill one of your missions!", read(dir, "mob"));
			Gui.Close(form);
		}

		[Fact]
		public void LogIsEmptiedOnSwitchAndExitWhenDeleteLogSaysSo() {
			string dir = Gui.NewFolder();
			// DeleteLog 2 empties a log when the user switches away from its character and when
			// the window closes.
			Gui.Settings(dir, 2);
			string first = Gui.AddChar("Alt", dir, fight(2));
			string second = Gui.AddChar("Main", dir, fight(2));
			string kept = Gui.AddChar("Kept", dir, fight(2));
			MainForm form = Gui.Open();
			Gui.Select(form, "Alt");
			Gui.WaitParsed(form, 2);
			Gui.Select(form, "Main");
			// Alt's log is emptied as soon as Main is selected.
			Assert.Equal("", File.ReadAllText(first));
			Gui.Close(form);
			Assert.True(form.IsDisposed);
			Assert.Equal("", File.ReadAllText(second));

			// With DeleteLog 0, closing the window leaves Kept's log as it was.
			Gui.Settings(dir, 0);
			form = Gui.Open();
			Gui.Select(form, "Kept");
			Gui.Close(form);
			Assert.NotEqual("", File.ReadAllText(kept));
		}
	}
}
