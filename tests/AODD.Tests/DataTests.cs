/*
 * Each test opens the main window and builds a Data for the current character "Me" from lines made
 * by Gui.Line. It then checks the list entries and statistic texts of single characters and closes
 * the window. Loot is expected in the window's treeViewLoot, so those checks go through Gui.Pump
 * with a condition on the tree's nodes.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AODD.Tests {
	/// <summary>
	/// Parses lines through Data and Character, with the window that Data reports kills, loot
	/// and pets to.
	/// </summary>
	public class DataTests {
		/// <summary>
		/// The lines are fed in order to one Data, because several results depend on earlier lines,
		/// such as a heal paired with its healer or a kill paired with the mob from an "Attacking"
		/// line.
		/// </summary>
		private static Data parse(MainForm form, string currentChar, params string[] lines) {
			Data data = new Data(form, currentChar);
			foreach(string line in lines) {
				data.parse(line);
			}
			return data;
		}

		private static Character ch(Data data, string name) {
			return data.getCharNull(name);
		}

		[Fact]
		public void DamageHealKillAndLootLinesAreCounted() {
			MainForm form = Gui.Open();
			Data data = parse(form, "Me",
				Gui.Line("You hit other", "You hit Leet for 5000 points of Melee damage. Critical hit!"),
				Gui.Line("Other hit by other", "Bob hit Leet for 1200 points of Projectile damage."),
				Gui.Line("Me hit by monster", "Leet hit you for 101 points of Cold damage."),
				Gui.Line("Me got health", "You got healed by Bob for 600 points of health."),
				Gui.Line("Me got health", "You were healed for 500 points."),
				Gui.Line("System", "Attacking Leet..."),
				Gui.Line("System", "You can loot these remains."),
				Gui.Line("Team Loot Messages", "Me looted <a href=\"itemref://1/2/150\">Nice Gun</a> from Remains of Leet."));
			// Index 2 of a list entry is expected to hold the damage total with thousands
			// separators: 5000 shows as "5,000", while 101 stays "101".
			Assert.Equal("5,000", ch(data, "Me").getListEntry()[2]);
			Assert.Equal("1,200", ch(data, "Bob").getListEntry()[2]);
			Assert.Equal("101", ch(data, "Leet").getListEntry()[2]);
			Assert.Contains("Total: 101, # 1", ch(data, "Me").getSummaryStatistic(Character.GOT_HIT));
			// Bob announced 600 and 500 was received, which is 100.0 % of the total heal of 500.
			// The last column matches (600 − 500) / 500 = 20.0 %.
			Assert.Equal(new[] { "Bob", "0", "500", "100.0 %", "20.0 %" }, ch(data, "Bob").getListEntryGH(data.getTotalHeal()).Take(5));
			// The loot line after "Attacking Leet..." is expected to count as one solo kill of
			// Leet.
			Assert.Equal(1, ch(data, "Leet").KillCount);
			Assert.Contains("Solo-kills: 1 /", data.getKillStatistic());
			TreeView loot = Gui.Find<TreeView>(form, "treeViewLoot");
			Assert.True(Gui.Pump(() => loot.Nodes.ContainsKey("Me")));
			Assert.Equal("Nice Gun (1 x)", loot.Nodes["Me"].Nodes["Nice Gun"].Text);
			Gui.Close(form);
		}

		[Fact]
		public void HealIsPairedWithItsHealerOtherwiseSelfHealAndDrain() {
			MainForm form = Gui.Open();
			Data data = parse(form, "Me",
				Gui.Line("Me got health", "You were healed for 100 points."),
				Gui.Line("Me got health", "You got healed by Doc for 300 points of health."),
				Gui.Line("Me got health", "You were healed for 200 points."),
				Gui.Line("Me got health", "You were healed for 50 points."),
				Gui.Line("System", "You drained 50 points of health from the target."),
				Gui.Line("You gave health", "You healed Bob for 70 points of health."));
			// The expected 400 is made of self heals 100 and 50, Doc's 200 and the drained 50.
			// Doc's announced 300 pairs with the next "You were healed" line (200), so the 100
			// before it and the 50 after it count as self heal (150). For Doc, 200 / 400 = 50 %
			// and (300 − 200) / 200 = 50 %.
			Assert.Equal(400, data.getTotalHeal());
			Assert.Equal("150", data.getSelfHealStr()[2]);
			Assert.Equal("50", data.getDrainHealStr()[2]);
			Assert.Equal(new[] { "200", "50.0 %", "50.0 %" }, ch(data, "Doc").getListEntryGH(400).Skip(2).Take(3));
			// Heal given by Me is kept apart from heal received: Bob has the 70, and Doc, who got
			// none from Me, has no such entry.
			Assert.Equal("70", ch(data, "Bob").getListEntryIH()[2]);
			Assert.Null(ch(data, "Doc").getListEntryIH());
			Gui.Close(form);
		}

		[Fact]
		public void KillsExperienceAndCreditsAreTallied() {
			MainForm form = Gui.Open();
			Data data = parse(form, "Me",
				Gui.Line("System", "Attacking Gnat..."),
				Gui.Line("Vicinity", "Bob can loot these remains."),
				Gui.Line("System", "You did too little damage on the target to get any XP for this kill!"),
				Gui.Line("Me got XP", "You received 145 xp."),
				Gui.Line("Me got XP", "You lost 45 xp."),
				Gui.Line("Me got SK", "You gained 30 points of Shadowknowledge."),
				Gui.Line("Me got XP", "You gained 215 new Alien Experience Points."),
				Gui.Line("System", "As a result of your death, you just lost some of your Alien Experience (15)."),
				Gui.Line("Research", "302 of your SK were allocated to your personal research."),
				Gui.Line("System", "You received 35 credits from the corpse."),
				Gui.Line("System", "Received reward: 5 Token, 1200 credits."),
				Gui.Line("System", "1200 credits were deducted from your account."));
			// Worked numbers: XP is 145 − 45 = 100, AXP is 215 − 15 = 200, and credits received
			// are 35 + 1200 = 1,235. The deducted 1200 is counted as credits spent. "Bob can loot"
			// is expected as a team kill of Gnat, and "too little damage" as an assist kill.
			string stat = data.getKillStatistic();
			// The second kill came without an "Attacking" line, so it has no mob.
			Assert.Equal(1, ch(data, "Gnat").KillCount);
			Assert.Equal(1, data.UnknownKills);
			foreach(string part in new[] { "Team-kills: 1 /", "Assist-kills: 1 /", "XP gained:100 /", "SK gained: 30 /",
			                               "AXP gained: 200 /", "SK research: 302 /", "Credits received: 1,235 /", "Credits spent for missions: 1,200" }) {
				Assert.Contains(part, stat);
			}
			Gui.Close(form);
		}

		[Fact]
		public void FullStatisticShowsCritsNanosMissesAbsorbsAndDeaths() {
			MainForm form = Gui.Open();
			Data data = parse(form, "Me",
				Gui.Line("You hit other", "You hit Leet for 100 points of Melee damage."),
				Gui.Line("You hit other", "You hit Leet for 300 points of Melee damage. Critical hit!"),
				Gui.Line("You hit other with nano", "You hit Leet with nanobots for 200 points of Cold damage."),
				Gui.Line("Your misses", "You tried to hit Leet with Burst, but missed!"),
				Gui.Line("Other misses", "Leet tried to hit you, but missed!"),
				Gui.Line("Other hit by other", "Leet absorbed 90 points of Projectile damage."),
				Gui.Line("Other hit by other", "Bob hit Leet for 500 points of Fast Attack damage. Critical hit!"),
				Gui.Line("System", "Attacking Leet..."),
				Gui.Line("System", "You can loot these remains."));
			// Me dealt 100 + 300 melee and 200 nano, which is 600 in 3 hits. The one critical of
			// 300 is 50 % of the 600. The crit chance of 50 % is 1 crit in the 2 melee hits, so
			// the nano hit is not counted there.
			string me = ch(data, "Me").getFullStatistic("Me");
			Assert.Contains("Total: 600, # 3", me);
			Assert.Contains("Critical: 300, # 1, 50%, Crit-Chance: 50%", me);
			Assert.Contains("Nanobots:\n- Cold: 200, # 1, - 200, + 200", me);
			Assert.Contains("Burst: 1 of 1 (100%)", me);
			string leet = ch(data, "Leet").getFullStatistic("Me");
			Assert.Contains("Absorbed: 90, # 1", leet);
			Assert.Contains("Missed hits at Me:\n\nNormal: 1 of 1 (100%)", leet);
			Assert.Contains("Died under attack from Me: 1 times.", leet);
			Assert.Contains("Critical:\n- Fast Attack: 500, # 1", ch(data, "Bob").getFullStatistic("Me"));
			Gui.Close(form);
		}

		[Fact]
		public void PauseKeepsOnlyLootVicinityAndSystemLines() {
			MainForm form = Gui.Open();
			Data data = parse(form, "Me",
				Gui.Line("You hit other", "You hit Leet for 100 points of Melee damage."),
				"a line without the four parts");
			// After pausing, the 900 hit is expected to be dropped, so the total stays 100. The
			// loot line and the Vicinity kill line still count. The earlier malformed line must be
			// skipped without an error.
			data.Paused = true;
			data.parse(Gui.Line("You hit other", "You hit Leet for 900 points of Melee damage."));
			data.parse(Gui.Line("Vicinity Loot Messages", "Bob looted <a href=\"itemref://1/2/7\">Stone</a> from Remains of Leet."));
			data.parse(Gui.Line("Vicinity", "Bob can loot these remains."));
			Assert.Equal("100", ch(data, "Me").getListEntry()[2]);
			Assert.Contains("Team-kills: 1 /", data.getKillStatistic());
			TreeView loot = Gui.Find<TreeView>(form, "treeViewLoot");
			Assert.True(Gui.Pump(() => loot.Nodes.ContainsKey("Bob")));
			Gui.Close(form);
		}

		[Fact]
		public void ActiveTimeFromTheLogSkipsBreaksOverAnHour() {
			MainForm form = Gui.Open();
			parse(form, "Me",
				Gui.Line("You hit other", "You hit Leet for 1 points of Melee damage.", "", 1702470000),
				Gui.Line("You hit other", "You hit Leet for 1 points of Melee damage.", "", 1702470000 + 50 * 60),
				Gui.Line("You hit other", "You hit Leet for 1 points of Melee damage.", "", 1702470000 + 50 * 60 + 90 * 60));
			// The first gap of 50 minutes counts. The next gap of 90 minutes is over an hour and
			// is left out, so the total is 00:50:00.
			Assert.Equal("00:50:00", Data.getTotalTime());
			Gui.Close(form);
		}

		[Fact]
		public void PetLinesAssignThePetAndItsDamageToTheMaster() {
			MainForm form = Gui.Open();
			Data data = parse(form, "Me",
				Gui.Line("Other hit by other", "Bob hit Leet for 1000 points of Projectile damage."),
				Gui.Line("Other hit by other", "Fluffy hit Leet for 300 points of Melee damage."),
				Gui.Line("Other hit by other", "Leet hit Bob for 200 points of Cold damage."),
				Gui.Line("Other Pets", "Bob's pet, Fluffy: Attacking Leet."));
			Character bob = ch(data, "Bob");
			// The Other Pets line makes Bob the master of Fluffy. Only after updatePets is
			// Fluffy's 300 expected in Bob's total: 1000 + 300 = "1,300".
			Assert.Same(bob, ch(data, "Fluffy").PetMaster);
			bob.updatePets();
			Assert.Equal("1,300", bob.getListEntry()[2]);
			// The pet's damage dealt is no part of what Bob took.
			Assert.Contains("Normal: 200, # 1, 100%", bob.getSummaryStatistic(Character.GOT_HIT));
			// Another master for the same name leaves the pet to no one.
			data.parse(Gui.Line("Other Pets", "Carl's pet, Fluffy: Attacking Leet."));
			Assert.Null(ch(data, "Fluffy").PetMaster);
			Assert.False(bob.HasPets);
			Gui.Pump(() => false, 300);
			Gui.Close(form);
		}
	}
}
