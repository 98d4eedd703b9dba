/*
 * Parses the lines of a game chat log. Each line is split on its first three commas into a first
 * field, a quoted channel, a quoted sender and a message that starts with timestamp digits and
 * "]". parse switches on the channel and tries regular expressions in turn. It feeds damage,
 * misses and heals into Character objects kept in a name-keyed table, and sums kills, experience,
 * credits and heals in counters. parseChat sends the same kind of line to MainForm's chat view.
 * Active time, pause state and parse timing are static, so all instances share them; only after
 * UseCurrentTime is set does active time follow the wall clock and in-log commands reach MainForm.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AODD {
    /// <summary>
    /// One instance parses for the character name passed to its constructor. Per-session counters,
    /// the character table and the reusable split buffers are instance fields, while the timing and
    /// pause fields are static, so creating a new instance also resets the timing seen through
    /// every older one.
    /// </summary>
    class Data {

        /// <summary>
        /// These four values index gotHealth and are passed to addHealedMe. CAST takes the amount
        /// named in a "got healed by" line and REAL the amount in the "were healed for" line that
        /// follows it. SELF takes a heal with no healer pending and DRAIN takes health drained from
        /// targets. CAST is left out of every total and is used only for the overheal ratio.
        /// </summary>
        public static readonly byte HEAL_CAST = 0;
        public static readonly byte HEAL_REAL = 1;
        public static readonly byte HEAL_SELF = 2;
        public static readonly byte HEAL_DRAIN = 3;

        private MainForm mainForm;
        private String currentChar;
        private Match details;
        /// <summary>
        /// While false, active time grows from the gaps between log timestamps and vicinity
        /// commands are dropped; once set true through UseCurrentTime, active time follows the wall
        /// clock and commands are forwarded to MainForm.
        /// </summary>
        private static bool useCurrentTime = false;
        /// <summary>
        /// Kills are counted by how the log reports them: solo when only the current character may
        /// loot, team when someone else may loot, assist when too little damage earned no XP,
        /// unknown when no target name was pending at the time.
        /// </summary>
        private int soloKills, teamKills, assistKills, unknownKills;
        private int xpGained, xpResearch;
        private int skGained, skResearch;
        private int axpGained;
        private DateTime lastTimeStamp, currentTimeStamp;
        /// <summary>
        /// Starts at TicksPerMillisecond ticks, that is one millisecond, and is reset to the same
        /// value by the constructor.
        /// </summary>
        private static TimeSpan activeTime = new TimeSpan(TimeSpan.TicksPerMillisecond);
        /// <summary>
        /// Wall-clock moment at which the current running interval began; it matters only in
        /// current-time mode, where Paused and getActiveTime measure from it.
        /// </summary>
        private static DateTime lastStartTime = new DateTime();
        /// <summary>
        /// Starts true, so nothing but the always-allowed channels is handled until the constructor
        /// sets Paused to false.
        /// </summary>
        private static bool paused = true;
        private int credits;
        private int creditsForMission;
        /// <summary>
        /// Each parse call first subtracts and then adds the current tick count, so for calls that
        /// reach the end the elapsed ticks of that call pile up here.
        /// </summary>
        private long parseTime;
        private int linesParsed;
        /// <summary>
        /// Static tick counters read by getParseStatistic: the start of the parsing run and the
        /// total time spent waiting, both in 100-nanosecond ticks.
        /// </summary>
        private static long staticParseWaitTime = 0;
        private static long staticParseStart = 0;
        /// <summary>
        /// Tick count of the last health line that changed the heal counters; the heal row arrays
        /// hand it on as their last field.
        /// </summary>
        private long lastChange = 0;
        /// <summary>
        /// Maps a name string to its Character; getCharNew fills it lazily, so any attacker,
        /// target, healer, pet or master named in a line gets an entry.
        /// </summary>
        private Hashtable charTable = new Hashtable();
        /// <summary>
        /// Pets once seen under two different masters; auto-assignment skips them from then on, so
        /// they are never linked to a master again by this instance.
        /// </summary>
        private List<Character> duplicatePets = new List<Character>();
        /// <summary>
        /// Reused for every line: field 1 is the quoted channel, field 2 the quoted sender, field 3
        /// the message with its timestamp prefix.
        /// </summary>
        private String[] splitResult = new String[4];
        private char[] delim = new char[] { ',' };
        /// <summary>
        /// Four heal totals indexed by the HEAL_ constants.
        /// </summary>
        private int[] gotHealth = new int[4];
        /// <summary>
        /// Healer from the last "got healed by" line, waiting for the "were healed for" line that
        /// pairs with it; the empty string means no healer is pending.
        /// </summary>
        private String healedBy = "";
        /// <summary>
        /// Target name from the last "Attacking ..." line; addMobDeath credits the next kill to it
        /// and then clears it.
        /// </summary>
        private String currentMob = "";
        /// <summary>
        /// Key of the last team loot line, made of its first eight characters and two of its item
        /// link numbers, so the matching vicinity loot line can be skipped.
        /// </summary>
        private String lastTeamLoot = "";
        /// <summary>
        /// A gap of more than one hour between two log timestamps is not counted as active time.
        /// </summary>
        private TimeSpan inactivityTimeSpan = new TimeSpan(1, 0, 0);

        /// <summary>
        /// The MainForm callbacks are wrapped in delegates so that parse can start them with
        /// BeginInvoke and carry on without waiting for them to finish.
        /// </summary>
        private DelCheckPets delCheckPets;
        private DelVicinityCommand delVicinityCommand;
        private DelUpdateLoot delUpdateLoot;

        private delegate void DelCheckPets(Character master, Character pet);
        private delegate void DelVicinityCommand(int command, String[] param);
        private delegate void DelUpdateLoot(String charName, String item, String ql, bool deleted);

        /// <summary>
        /// Registers the current character first, so it is always in the table. It then resets the
        /// shared static timing to log mode with one millisecond of active time, binds the three
        /// callbacks to MainForm, and finally unpauses.
        /// </summary>
        public Data(MainForm mainForm, String currentChar) {
            this.mainForm = mainForm;
            this.currentChar = currentChar;

            getCharNew(currentChar);

            useCurrentTime = false;
            activeTime = new TimeSpan(TimeSpan.TicksPerMillisecond);

            this.delCheckPets = new DelCheckPets(mainForm.checkNewPet);
            this.delVicinityCommand = new DelVicinityCommand(mainForm.handleVicinityCommand);
            this.delUpdateLoot = new DelUpdateLoot(mainForm.updateLoot);

            // useCurrentTime was just set to false, so this setter only clears the paused flag and
            // does not touch the timing fields.
            Paused = false;
        }

        /// <summary>
        /// Handles one raw log line. Lines without four comma fields are dropped. While paused,
        /// only channels whose name contains "Loot Messages", "Vicinity" or "System" are looked at,
        /// so the commands that resume parsing still get through. The first regex that matches
        /// decides the action, and the line's timestamp then feeds active time.
        /// </summary>
        public void parse(String line) {
            parseTime -= DateTime.Now.Ticks;

            // With a limit of 4, any commas inside the message stay in splitResult[3] instead of
            // adding more fields.
            splitResult = line.Split(delim, 4);

            // Such a line returns at once, before linesParsed is counted and before parseTime gets
            // its ticks added back.
            if (splitResult.Count() != 4) {
                return;
            }

            if (!paused || splitResult[1].Contains("Loot Messages") || splitResult[1].Contains("Vicinity") || splitResult[1].Contains("System")) {

                // The first ten characters of the message are read as whole seconds; a message
                // shorter than ten characters makes Substring throw here.
                currentTimeStamp = parseTimeStamp(splitResult[3].Substring(0, 10));

                // The channel names keep their surrounding double quotes from the log, so every
                // case label includes them too.
                switch (splitResult[1]) {

                #region Damage
                // Group 1 is the timestamp digits, 3 the attacker, 5 the word before " shield"
                // when a shield did the hit, 6 the amount, 7 an optional damage-type word with a
                // leading space, 8 the critical marker. The lazy attacker group lets "'s X shield"
                // split off rather than being swallowed into the name.
                case "\"Me hit by player\"": //enemyplayer melee, nano, team and enviro
                case "\"Me hit by monster\"":
                    //2829608],"Attacker hit you for 101 points of Cold damage."]
                    //2829608],"Attacker Force Field hit you for 101 points of Cold damage"]
                    //2829608],"Attacker's Earthquaker hit you for 585 points of Fire damage. Critical hit!">
                    //2829608],"Attacker's Pet hit you for 101 points of Cold damage of his gauntlet shield."]
                    details = Regex.Match(splitResult[3], @"^(\d+)](Player )?(\S[\x20\S]*?)('s (\w+) shield)? hit you for (\d+) points of( \w[\x20\w]*)? damage.( Critical hit!)?$");
                    if (details.Success) {
                        if (details.Groups[7].Success) { //weapon is for example gauntlet or pistol shield
                            // The attacker records damage dealt and the current character records
                            // the same hit as damage taken; the type word, trimmed of its space,
                            // is the label and the critical flag carries over.
                            getCharNew(details.Groups[3].ToString()).addWpnDamage(details.Groups[1].ToString(), details.Groups[6].ToString(), details.Groups[7].ToString().TrimStart(), details.Groups[8].Success);
                            getCharNew(currentChar).gotWpnDamage(details.Groups[1].ToString(), details.Groups[6].ToString(), details.Groups[7].ToString().TrimStart(), details.Groups[8].Success);
                        } else {
                            // With no type word, the shield word from group 5 is the label, which
                            // is the empty string for a plain hit, and critical is passed as
                            // false.
                            getCharNew(details.Groups[3].ToString()).addWpnDamage(details.Groups[1].ToString(), details.Groups[6].ToString(), details.Groups[5].ToString(), false);
                            getCharNew(currentChar).gotWpnDamage(details.Groups[1].ToString(), details.Groups[6].ToString(), details.Groups[5].ToString(), false);
                        }
                        // This break comes only after a match; otherwise control falls to the
                        // absorb pattern below.
                        break;
                    }
                    //2829608]-1]You absorbed 90 points of Projectile damage.
                    details = Regex.Match(splitResult[3], @"^(\d+)]You absorbed (\d+) points of (\w[\x20\w]*) damage.$");
                    if (details.Success) {
                        getCharNew(currentChar).gotAbsorbDamage(details.Groups[1].ToString(), details.Groups[2].ToString(), details.Groups[3].ToString());
                    }
                    break;

                // Group 3 holds the caster named after "from", if there is one; a caster is
                // credited only when named, while the current character always books the damage
                // taken.
                case "\"Me hit by nano\"":
                    //2829608]-1]You were attacked with nanobots for 298 points of Poison damage.
                    //2829608]-1]You were attacked with nanobots from Attacker for 70 points of Cold damage.
                    details = Regex.Match(splitResult[3], @"^(\d+)]You were attacked with nanobots( from (\S[\x20\S]*))? for (\d+) points of (\w[\x20\w]*) damage.$");
                    if (details.Success) {
                        if (details.Groups[3].Success) {
                            getCharNew(details.Groups[3].ToString()).addNanoDamage(details.Groups[1].ToString(), details.Groups[4].ToString(), details.Groups[5].ToString());
                        }
                        getCharNew(currentChar).gotNanoDamage(details.Groups[1].ToString(), details.Groups[4].ToString(), details.Groups[5].ToString());
                    }
                    break;

                // Group 1 is the timestamp, 3 the word before " shield" when the player's shield
                // hit, 4 the target, 5 the amount, 6 the optional type word, 7 the critical
                // marker. The current character always books the hit as dealt and the target as
                // taken.
                case "\"You hit other\"":
                    //2829608]-1]You hit Target for 298 points of Poison damage.
                    //2829608]-1]You Pistol hit Target for 298 points of Poison damage.
                    //2829608]-1]You hit Target for 298 points of Poison damage. Critical hit!
                    //2829608]-1]Your gauntlet shield hit Target for 65 points of Fire damage.
                    //2829608],"You Pizza Courier hit Target for 360 points of Radiation damage."]
                    //2829608],"You Pizza Courier hit Target for 360 points of Radiation damage. Critical hit!"]
                    details = Regex.Match(splitResult[3], @"^(\d+)]You(r (\w+) shield)? hit (\S[\x20\S]*) for (\d+) points of( \w[\x20\w]*)? damage.( Critical hit!)?$");
                    if (details.Success) {
                        if (details.Groups[6].Success) { //weapon shown
                            getCharNew(currentChar).addWpnDamage(details.Groups[1].ToString(), details.Groups[5].ToString(), details.Groups[6].ToString().TrimStart(), details.Groups[7].Success);
                            getCharNew(details.Groups[4].ToString()).gotWpnDamage(details.Groups[1].ToString(), details.Groups[5].ToString(), details.Groups[6].ToString().TrimStart(), details.Groups[7].Success);
                        } else { //no weapon shown
                            // With no type word, the shield word from group 3, or an empty string,
                            // becomes the label and critical is false.
                            getCharNew(currentChar).addWpnDamage(details.Groups[1].ToString(), details.Groups[5].ToString(), details.Groups[3].ToString(), false);
                            getCharNew(details.Groups[4].ToString()).gotWpnDamage(details.Groups[1].ToString(), details.Groups[5].ToString(), details.Groups[3].ToString(), false);
                        }
                    }
                    break;

                case "\"You hit other with nano\"":
                    //2829608]-1]You hit Target with nanobots for 298 points of Poison damage.
                    details = Regex.Match(splitResult[3], @"^(\d+)]You hit (\S[\x20\S]*) with nanobots for (\d+) points of (\w[\x20\w]*)? damage.$");
                    if (details.Success) {
                        getCharNew(currentChar).addNanoDamage(details.Groups[1].ToString(), details.Groups[3].ToString(), details.Groups[4].ToString());
                        getCharNew(details.Groups[2].ToString()).gotNanoDamage(details.Groups[1].ToString(), details.Groups[3].ToString(), details.Groups[4].ToString());
                    }
                    break;

                case "\"Other hit by nano\"":
                case "\"Your pet hit by nano\"":
                    //2829608]-1]Target was attacked with nanobots for 298 points of Poison damage.
                    //2829608]-1]Target was attacked with nanobots from Me for 298 points of Poison damage.
                    details = Regex.Match(splitResult[3], @"^(\d+)](\S[\x20\S]*) was attacked with nanobots( from (\S[\x20\S]*))? for (\d+) points of (\w[\x20\w]*) damage.$");
                    if (details.Success) {
                        if (details.Groups[4].Success) { // from is shown, max hp cast
                            getCharNew(details.Groups[4].ToString()).addNanoDamage(details.Groups[1].ToString(), details.Groups[5].ToString(), details.Groups[6].ToString());
                        }
                        getCharNew(details.Groups[2].ToString()).gotNanoDamage(details.Groups[1].ToString(), details.Groups[5].ToString(), details.Groups[6].ToString());
                    }
                    break;

                case "\"Other hit by other\"":
                case "\"Your pet hit by other\"":
                    //2829608]-1]Target's Pet was hit by Attacker for 70 points of Poison damage.
                    //2829608]-1]Target's Pet was hit by guard for 70 points of Poison damage of his gauntlet shield.
                    //2829608],"Attacker was hit by Target's Pet for 70 points of Poison damage by gauntlet shield."]
                    details = Regex.Match(splitResult[3], @"^(\d+)](\S[\x20\S]*?)('s (\w+) shield)? hit (\S[\x20\S]*) for (\d+) points of( \w[\x20\w]*)? damage.( Critical hit!)?$");
                    if (details.Success) {
                        if (details.Groups[7].Success) { // weapon shown (gaunt shield)
                            getCharNew(details.Groups[2].ToString()).addWpnDamage(details.Groups[1].ToString(), details.Groups[6].ToString(), details.Groups[7].ToString().TrimStart(), details.Groups[8].Success);
                            getCharNew(details.Groups[5].ToString()).gotWpnDamage(details.Groups[1].ToString(), details.Groups[6].ToString(), details.Groups[7].ToString().TrimStart(), details.Groups[8].Success);
                        } else { // no weapon shown
                            getCharNew(details.Groups[2].ToString()).addWpnDamage(details.Groups[1].ToString(), details.Groups[6].ToString(), details.Groups[4].ToString(), false);
                            getCharNew(details.Groups[5].ToString()).gotWpnDamage(details.Groups[1].ToString(), details.Groups[6].ToString(), details.Groups[4].ToString(), false);
                        }
                    } else {
                        // A second form that ends "points of damage by X shield": attacker in
                        // group 2, target in 3, amount in 4, and the shield word in 5 is used as
                        // the label with critical false.
                        details = Regex.Match(splitResult[3], @"^(\d+)](\S[\x20\S]*) hit (\S[\x20\S]*) for (\d+) points of damage by (\w+) shield.$");
                        // A failed Match still gives groups whose Success is false, so testing
                        // group 5 alone tells whether this form matched.
                        if (details.Groups[5].Success) {
                            getCharNew(details.Groups[2].ToString()).addWpnDamage(details.Groups[1].ToString(), details.Groups[4].ToString(), details.Groups[5].ToString(), false);
                            getCharNew(details.Groups[3].ToString()).gotWpnDamage(details.Groups[1].ToString(), details.Groups[4].ToString(), details.Groups[5].ToString(), false);
                            break;
                        }
                        //2829608],"Target absorbed 90 points of Projectile damage."]
                        details = Regex.Match(splitResult[3], @"^(\d+)](\S[\x20\S]*) absorbed (\d+) points of (\w[\x20\w]*) damage.$");
                        if (details.Success) {
                            getCharNew(details.Groups[2].ToString()).gotAbsorbDamage(details.Groups[1].ToString(), details.Groups[3].ToString(), details.Groups[4].ToString());
                        }
                    }
                    break;

                case "\"Other misses\"":
                    //2829608]-1]Attacker's Guard Atr PM 99 trie[ds]? to attack you with his PistolMelee, but miss*!
                    //2829608]-1]Attacker trie[ds] to attack you, but miss*!
                    details = Regex.Match(splitResult[3], @"^(\d+)](\S[\x20\S]*) trie[ds]? to [hitack]*? you( with (\w[\x20\w]*))?, but misse[ds]?!$");
                    // As above, a failed match leaves every group unsuccessful, so neither branch
                    // runs for a line that is not a miss.
                    if (details.Groups[4].Success) { // weapon shown
                        getCharNew(details.Groups[2].ToString()).addMiss(details.Groups[1].ToString(), details.Groups[4].ToString());
                        getCharNew(currentChar).addOthersMiss(details.Groups[1].ToString(), details.Groups[4].ToString());
                        break;
                    }
                    // A miss with no weapon shown is labelled "normal" for both the attacker and
                    // the current character.
                    if (details.Groups[2].Success) {
                        getCharNew(details.Groups[2].ToString()).addMiss(details.Groups[1].ToString(), "normal");
                        getCharNew(currentChar).addOthersMiss(details.Groups[1].ToString(), "normal");
                    }
                    break;

                    case "\"Your misses\"":
                    //2829608]-1]You tried to hit Target with Piercing, but missed!
                    //2829608]-1]You tried to hit Target's Pet with Rifle, but missed!
                    //2829608]-1]You tried to hit Target, but you missed!
                    details = Regex.Match(splitResult[3], @"^(\d+)]You tr[yied]*? to [hitack]*? (\S[\x20\S]*?)( with (\w[\x20\w]*))?, but( you)? miss[ed]*?!$");
                    if (details.Groups[4].Success) { // weapon shown
                        getCharNew(currentChar).addMiss(details.Groups[1].ToString(), details.Groups[4].ToString());
                        getCharNew(details.Groups[2].ToString()).addOthersMiss(details.Groups[1].ToString(), details.Groups[4].ToString());
                        break;
                    }
                    if (details.Groups[2].Success) {
                        getCharNew(currentChar).addMiss(details.Groups[1].ToString(), "normal");
                        getCharNew(details.Groups[2].ToString()).addOthersMiss(details.Groups[1].ToString(), "normal");
                    }
                    break;
                #endregion

                #region Health
                case "\"Me got health\"":
                    //2829608]-1]You were healed for 192 points.
                    //2829608]-1]You were healed for 603 points.
                    details = Regex.Match(splitResult[3], @"^(\d+)]You were healed for (\d+) points.$");
                    if (details.Success) {
                        if (healedBy == "") {
                            gotHealth[HEAL_SELF] += Convert.ToInt32(details.Groups[2].ToString());
                        } else {
                            // This amount pairs with the healer from the last "got healed by"
                            // line; it is credited as REAL to that healer and the pending name is
                            // cleared, so the next bare heal line counts as self heal again.
                            gotHealth[HEAL_REAL] += Convert.ToInt32(details.Groups[2].ToString());
                            getCharNew(healedBy).addHealedMe(HEAL_REAL, details.Groups[2].ToString());
                            healedBy = "";
                        }
                        lastChange = DateTime.Now.Ticks;
                        break;
                    }
                    //2829608]-1]You got healed by Rez-U-Bot for 496 points of health.
                    //2829608]-1]You got healed by Trap-Healing Module-Improved for 578 points of health.
                    details = Regex.Match(splitResult[3], @"^(\d+)]You got healed by (\S[\x20\S]*?) for (\d+) points of health.$");
                    if (details.Success) {
                        healedBy = details.Groups[2].ToString();
                        gotHealth[HEAL_CAST] += Convert.ToInt32(details.Groups[3].ToString());
                        getCharNew(healedBy).addHealedMe(HEAL_CAST, details.Groups[3].ToString());
                        lastChange = DateTime.Now.Ticks;
                    }
                    break;

                case "\"You gave health\"":
                    //2829608]-1]You healed Target for 496 points of health.
                    details = Regex.Match(splitResult[3], @"^(\d+)]You healed (\S[\x20\S]*?) for (\d+) points of health.$");
                    if (details.Success) {
                        getCharNew(details.Groups[2].ToString()).addHealedByMe(details.Groups[3].ToString());
                    }
                    break;
                #endregion

                // The two timed-logout lines are checked before the paused test below, so a logout
                // abort can still resume parsing while everything else in this channel waits.
                case "\"System\"":
                    //2829608]-1]Timed logout aborted.
                    details = Regex.Match(splitResult[3], @"^(\d+)]Timed logout aborted.$");
                    if (details.Success) {
                        handleVicinityCommand(MainForm.VIC_CMD_CONT, null);
                        break;
                    }
                    //2829608]-1]Timed logout started. This will take 30 seconds.
                    details = Regex.Match(splitResult[3], @"^(\d+)]Timed logout started. This will take 30 seconds.$");
                    if (details.Success) {
                        handleVicinityCommand(MainForm.VIC_CMD_PAUSE, null);
                        break;
                    }

                    // While paused, no other System line is parsed.
                    if (paused) {
                        break;
                    }

                    //2829608]-1]You drained 52 points of health from the target.
                    details = Regex.Match(splitResult[3], @"^(\d+)]You drained (\d+) points of health from the target.$");
                    if (details.Success) {
                        gotHealth[HEAL_DRAIN] += Convert.ToInt32(details.Groups[2].ToString());
                        break;
                    }

                    //2829608]-1]You successfully perform Precision Shot Mk 5+ attack.
                    details = Regex.Match(splitResult[3], @"^(\d+)]You successfully perform (\S[\x20\S]*?) attack.$");
                    if (details.Success) {
                        getCharNew(currentChar).addWpnDamage(details.Groups[1].ToString(), "0", "perks", false);
                        break;
                    }

                    //2829608]-1]Nano program executed successfully.
                    details = Regex.Match(splitResult[3], @"^(\d+)]Nano program executed successfully.$");
                    if (details.Success) {
                        getCharNew(currentChar).addWpnDamage(details.Groups[1].ToString(), "0", "nanocast", false);
                        break;
                    }

                    //2829608]-1]Attacking Target...
                    details = Regex.Match(splitResult[3], @"^(\d+)]Attacking (\S[\x20\S]*?)...$");
                    if (details.Success) {
                        currentMob = details.Groups[2].ToString();
                        break;
                    }

                    //2829608]-1]You can loot these remains.
                    details = Regex.Match(splitResult[3], @"^(\d+)]You can loot these remains.$");
                    if (details.Success) {
                        soloKills++;
                        addMobDeath();
                        break;
                    }

                    //2829608]-1]You received 35 credits from the corpse.
                    details = Regex.Match(splitResult[3], @"^(\d+)]You received (\d+) credits from the corpse.$");
                    if (details.Success) {
                        credits += Convert.ToInt32(details.Groups[2].ToString());
                        break;
                    }

                    //2829608]-1]Team-mission chance of token reward upped to 60% due to the team's heroic effort.
                    details = Regex.Match(splitResult[3], @"^(\d+)]Team-mission chance of token reward upped to (\d+)% due to the team's heroic effort.$");
                    if (details.Success) {
                        mainForm.saveScript("tok", "Team-mission chance of token reward: " + details.Groups[2].ToString() + "%.");
                        break;
                    }

                    //2829608]-1]Target resisted.
                    details = Regex.Match(splitResult[3], @"^(\d+)]Target resisted.$");
                    if (details.Success) {
                        getCharNew(currentChar).addMiss(details.Groups[1].ToString(), "perks");
                        break;
                    }

                    //2829608]-1]Your target countered the nano program.
                    details = Regex.Match(splitResult[3], @"^(\d+)]Your target countered the nano program.$");
                    if (details.Success) {
                        getCharNew(currentChar).addMiss(details.Groups[1].ToString(), "nanocountered");
                        break;
                    }

                    //2829608]-1]Attacker forces your NCU to run Epic Jug-A-Lug...
                    details = Regex.Match(splitResult[3], @"^(\d+)](\S[\x20\S]*?) forces your NCU to run (\S[\x20\S]*?)...$");
                    if (details.Success) {
                        getCharNew(currentChar).gotWpnDamage(details.Groups[1].ToString(), "0", "nanocast", false);
                        getCharNew(details.Groups[2].ToString()).addWpnDamage(details.Groups[1].ToString(), "0", "nanocast", false);
                        break;
                    }

                    //2829608]-1]You countered Attacker's attempt to run Epic Jug-A-Lug within your NCU.
                    details = Regex.Match(splitResult[3], @"^(\d+)]You countered (\S[\x20\S]*?)'s attempt to run (\S[\x20\S]*?) within your NCU.$");
                    if (details.Success) {
                        getCharNew(currentChar).addOthersMiss(details.Groups[1].ToString(), "nanocountered");
                        getCharNew(details.Groups[2].ToString()).addMiss(details.Groups[1].ToString(), "nanocountered");
                        break;
                    }

                    //2829608]-1]Attacker's execution of Epic Jug-A-Lug got interrupted by Target..
                    details = Regex.Match(splitResult[3], @"^(\d+)](\S[\x20\S]*?)'s execution of (\S[\x20\S]*?) got interrupted by (\S[\x20\S]*?)..$");
                    if (details.Success) {
                        getCharNew(details.Groups[4].ToString()).addOthersMiss(details.Groups[1].ToString(), "nanointerrupted");
                        getCharNew(details.Groups[2].ToString()).addMiss(details.Groups[1].ToString(), "nanointerrupted");
                        break;
                    }

                    //2829608]-1]Your nano execution got interrupted by Attacker..
                    details = Regex.Match(splitResult[3], @"^(\d+)]Your nano execution got interrupted by (\S[\x20\S]*?)..$");
                    if (details.Success) {
                        getCharNew(details.Groups[2].ToString()).addOthersMiss(details.Groups[1].ToString(), "nanointerrupted");
                        getCharNew(currentChar).addMiss(details.Groups[1].ToString(), "nanointerrupted");
                        break;
                    }

                    //2829608]-1]You have to kill 5 more Ploing Dust Gnat to fulfill one of your missions!
                    details = Regex.Match(splitResult[3], @"^(\d+)]You have to kill (\d+) more (\S[\x20\S]*?) to fulfill one of your missions!$");
                    if (details.Success) {
                        mainForm.saveScript("mob", "You have to kill " + details.Groups[2].ToString() + " more " + details.Groups[3].ToString() + " to fulfill one of your missions!");
                        break;
                    }

                    //2829608]-1]As a result of your death, you just lost some of your Alien Experience (175).
                    details = Regex.Match(splitResult[3], @"^(\d+)]As a result of your death, you just lost some of your Alien Experience \((\d+)\).$");
                    if (details.Success) {
                        axpGained -= Convert.ToInt32(details.Groups[2].ToString());
                        break;
                    }

                    //2829608]-1]The team did too little damage to get any xp from this kill!
                    details = Regex.Match(splitResult[3], @"^(\d+)]The team did too little damage to get any xp from this kill!$");
                    if (details.Success) {
                        assistKills++;
                        addMobDeath();
                        break;
                    }

                    //2829608]-1]You did too little damage on the target to get any XP for this kill!
                    details = Regex.Match(splitResult[3], @"^(\d+)]You did too little damage on the target to get any XP for this kill!$");
                    if (details.Success) {
                        assistKills++;
                        addMobDeath();
                        break;
                    }
                    //2829608]-1]Received reward: 5 Genome Token, 1200 credits.
                    details = Regex.Match(splitResult[3], @"^(\d+)]Received reward: (\d+) (\S*?), (\d+) credits.$");
                    if (details.Success) {
                        credits += Convert.ToInt32(details.Groups[4].ToString());
                        break;
                    }
                    //2829608]-1]1200 credits were deducted from your account.
                    details = Regex.Match(splitResult[3], @"^(\d+)](\d+) credits were deducted from your account.$");
                    if (details.Success) {
                        creditsForMission += Convert.ToInt32(details.Groups[2].ToString());
                    }
                    break;

                // This channel is always parsed, even while paused; the dd_ commands count only
                // when the sender field equals the current character's name in quotes, such as
                // "Bob" for Bob.
                case "\"Vicinity\"":
                    //2829608]-1]Someone can loot these remains. Team mate
                    details = Regex.Match(splitResult[3], @"^(\d+)](\S[\x20\S]*?) can loot these remains.( \S[\x20\S]*?)?$");
                    if (details.Success) {
                        teamKills++;
                        addMobDeath();
                        break;
                    }

                    //2829608]-1]dd_ranking
                    details = Regex.Match(splitResult[3], @"^(\d+)]dd_ranking$");
                    if (details.Success && splitResult[2] == "\"" + currentChar + "\"") {
                        handleVicinityCommand(MainForm.VIC_CMD_RANKING, null);
                        break;
                    }

                    //2829608],"dd_detail name"]
                    details = Regex.Match(splitResult[3], @"^(\d+)]dd_detail (\S[\x20\S]*?)$");
                    if (details.Success && splitResult[2] == "\"" + currentChar + "\"") {
                        // If the name is in the table, the name held by that Character is sent;
                        // otherwise the text typed after dd_detail is sent as it is.
                        Character ch = getCharNull(details.Groups[2].ToString());
                        if (ch != null) {
                            handleVicinityCommand(MainForm.VIC_CMD_DETAILRANKING, new String[] { ch.Name });
                        } else {
                            handleVicinityCommand(MainForm.VIC_CMD_DETAILRANKING, new String[] { details.Groups[2].ToString() });
                        }
                        break;
                    }

                    //2829608]-1]dd_pause
                    details = Regex.Match(splitResult[3], @"^(\d+)]dd_pause$");
                    if (details.Success && splitResult[2] == "\"" + currentChar + "\"") {
                        handleVicinityCommand(MainForm.VIC_CMD_PAUSE, null);
                        break;
                    }

                    //2829608]-1]dd_cont
                    details = Regex.Match(splitResult[3], @"^(\d+)]dd_cont$");
                    if (details.Success && splitResult[2] == "\"" + currentChar + "\"") {
                        handleVicinityCommand(MainForm.VIC_CMD_CONT, null);
                        break;
                    }

                    //2829608]-1]dd_reset
                    details = Regex.Match(splitResult[3], @"^(\d+)]dd_reset$");
                    if (details.Success && splitResult[2] == "\"" + currentChar + "\"") {
                        handleVicinityCommand(MainForm.VIC_CMD_RESET, null);
                        break;
                    }

                    //2829608]-1]Welcome to AnarchyOnline
                    details = Regex.Match(splitResult[3], @"^(\d+)]Welcome to AnarchyOnline$");
                    if (details.Success) {
                        handleVicinityCommand(MainForm.VIC_CMD_CONT, null);
                        break;
                    }

                    //2829608]-1]Greetings Citizens! The current time is
                    details = Regex.Match(splitResult[3], @"^(\d+)]Greetings Citizens!");
                    if (details.Success) {
                        handleVicinityCommand(MainForm.VIC_CMD_CONT, null);
                        break;
                    }

                    break;

                // The two channels share one branch; the unit word in the message decides which
                // counter changes.
                case "\"Me got XP\"":
                case "\"Me got SK\"":
                    //2829608]-1]You received 145 xp.
                    details = Regex.Match(splitResult[3], @"^(\d+)]You received (\d+) (\w+?).$");
                    if (details.Success) {
                        xpGained += Convert.ToInt32(details.Groups[2].ToString());
                        break;
                    }

                    //2829608]-1]You lost 1135 xp.
                    details = Regex.Match(splitResult[3], @"^(\d+)]You lost (\d+) (\S[\x20\S]*?).$");
                    if (details.Success) {
                        if (details.Groups[3].ToString() == "xp") {
                            xpGained -= Convert.ToInt32(details.Groups[2].ToString());
                        } else if (details.Groups[3].ToString() == "points of Shadowknowledge") {
                            skGained -= Convert.ToInt32(details.Groups[2].ToString());
                        }
                        break;
                    }

                    //2829608]-1]You gained 215 new Alien Experience Points.
                    details = Regex.Match(splitResult[3], @"^(\d+)]You gained (\d+) (\S[\x20\S]*?).$");
                    if (details.Success) {
                        if (details.Groups[3].ToString() == "new Alien Experience Points") {
                            axpGained += Convert.ToInt32(details.Groups[2].ToString());
                        } else if (details.Groups[3].ToString() == "points of Shadowknowledge") {
                            skGained += Convert.ToInt32(details.Groups[2].ToString());
                        }
                    }
                    break;

                case "\"Research\"":
                    //2829608]-1]302 of your SK were allocated to your personal research.
                    //2829608]-1]209 of your XP were allocated to your personal research.<br>
                    details = Regex.Match(splitResult[3], @"^(\d+)](\d+)[\x20]*of your (\w+?) were allocated to your personal research.(<br>)?$");
                    if (details.Success) {
                        if (details.Groups[3].ToString().ToLower() == "xp") {
                            xpResearch += Convert.ToInt32(details.Groups[2].ToString());
                        }
                        else if (details.Groups[3].ToString().ToLower() == "sk") {
                            skResearch += Convert.ToInt32(details.Groups[2].ToString());
                        }
                    }
                    break;

                case "\"Your Pets\"":
                case "\"Other Pets\"":
                    // Group 2 is the master and group 3 the pet; "'[s]?" takes both "'s pet" and
                    // "' pet". A line naming the same character twice is ignored.
                    details = Regex.Match(splitResult[3], @"^(\d+)](\S[\x20\S]*?)'[s]? pet, (\S[\x20\S]*?):");
                    if (details.Success && details.Groups[2].ToString() != details.Groups[3].ToString()) {
                        Character pet = getCharNew(details.Groups[3].ToString());

                        // we only want to have new pets if 1) the setting is enabled and 2) this pet did not get duplicated
                        if (mainForm.AutoAssignPets && !duplicatePets.Contains(pet)) {
                            Character master = getCharNew(details.Groups[2].ToString());

                            // A pet with no master is linked both ways at once, and MainForm
                            // checks the new pair in the background.
                            if (pet.PetMaster == null) {
                                master.addPet(pet);
                                pet.PetMaster = master;
                                delCheckPets.BeginInvoke(master, pet, null, null);
                            } else if (pet.PetMaster.Name != master.Name) {
                                // A pet can have a different master if the pet has just changed to a different master.
                                // However, it can also happen that a name is used twice, either by errors in the parsing/logs or by multiple chars with the same name.
                                // To ensure the correctness, a check is made in the background.
                                Character oldMaster = pet.PetMaster;
                                // The old master drops the pet and its pet list is refreshed
                                // before the link is cleared. oldMaster was saved first because it
                                // is the one sent for the background check, and the pet is then
                                // marked so no later line reassigns it.
                                pet.PetMaster.removePet(pet);
                                pet.PetMaster.updatePets();
                                pet.PetMaster = null;
                                delCheckPets.BeginInvoke(oldMaster, pet, null, null);
                                duplicatePets.Add(pet);
                            }
                        }
                    }

                    break;

                case "\"Me hit by environment\"":
                    // You were damaged by a toxic substance for 40 points of damage.
                    details = Regex.Match(splitResult[3], @"^(\d+)]You were damaged by a toxic substance for (\d+) points of damage.$");
                    if (details.Success) {
                        // Toxic damage is booked on the current character as nano damage with the
                        // type "unknown".
                        getCharNew(currentChar).gotNanoDamage(details.Groups[1].ToString(), details.Groups[2].ToString(), "unknown");
                    }
                    break;

                case "\"Team Loot Messages\"":
                case "\"Vicinity Loot Messages\"":
                    // Group 2 is the looter, 3 the word looted or deleted, 5 and 6 the second and
                    // third numbers of the itemref link, 7 the item text, 9 the source. Group 6 is
                    // passed to updateLoot as its ql argument.
                    details = Regex.Match(splitResult[3], @"^(\d+)](\S[\x20\S]*?) (looted|deleted) <a href=""itemref://(\d+)/(\d+)/(\d+)"">(\S[\x20\S]*?)</a> from (Remains of )?(\S[\x20\S]*?).$");
                    if (details.Success) {
                        if (splitResult[1] == "\"Team Loot Messages\"") {
                            // Team loot is always reported, and its key is kept so that the
                            // vicinity copy of the same line can be recognised.
                            lastTeamLoot = details.Groups[0].ToString().Substring(0, 8) + details.Groups[6].ToString() + details.Groups[5].ToString();
                            delUpdateLoot.BeginInvoke(details.Groups[2].ToString(), details.Groups[7].ToString(),
                                                      details.Groups[6].ToString(), details.Groups[3].ToString() == "deleted", null, null);
                        } else { // vicinity loot message, only log if not same as team loot message
                            // A vicinity line is reported only if its key differs from the last
                            // team line; a match clears the key, so a later identical vicinity
                            // line is reported.
                            if (lastTeamLoot != (details.Groups[0].ToString().Substring(0, 8) + details.Groups[6].ToString() + details.Groups[5].ToString())) {
                                        delUpdateLoot.BeginInvoke(details.Groups[2].ToString(), details.Groups[7].ToString(),
                                        details.Groups[6].ToString(), details.Groups[3].ToString() == "deleted", null, null);
                            }
                            else {
                                lastTeamLoot = "";
                            }
                        }
                    }
                    break;
                }

                if (!useCurrentTime) {
                    TimeSpan diff = currentTimeStamp.Subtract(lastTimeStamp);
                    activeTime = activeTime.Add(diff);

                    // This also drops the first gap after the constructor, since lastTimeStamp
                    // starts at DateTime's default value and lies far in the past.
                    if (diff.CompareTo(inactivityTimeSpan) > 0) {
                        activeTime = activeTime.Subtract(diff);
                    }

                    lastTimeStamp = currentTimeStamp;
                }
            } // if (!paused || splitResult[1].Contains("Loot Messages") || splitResult[1].Contains("Vicinity") || splitResult[1].Contains("System"))

            // Every line with four fields is counted, including lines skipped because parsing is
            // paused.
            linesParsed++;
            parseTime += DateTime.Now.Ticks;
        }

        /// <summary>
        /// Switching to current-time mode makes the wall clock the time source from now on, so the
        /// running interval starts at this moment.
        /// </summary>
        public static bool UseCurrentTime {
            set {
                useCurrentTime = value;
                lastStartTime = DateTime.Now;
            }
        }
        
        /// <summary>
        /// Vicinity commands act only in current-time mode, so replaying an old log can never
        /// pause, reset or rank the live session. The MainForm call is started with BeginInvoke and
        /// not awaited.
        /// </summary>
        private void handleVicinityCommand(int cmd, String[] param) {
            if (useCurrentTime) {
                delVicinityCommand.BeginInvoke(cmd, param, null, null);
            }
        }

        //collect chat messages, skip combat lines, kill messages and own vicinity commands
        public void parseChat(String line) {
            splitResult = line.Split(delim, 4);

            if (splitResult.Count() != 4) {
                return;
            }

            switch (splitResult[1]) {
                case "\"Tell Messages\"":
                    // tells from others carry the sender's name
                    if (splitResult[2].Length > 2) {
                        details = Regex.Match(splitResult[3], @"^(\d+)](.*?)$");
                        if (details.Success) {
                            mainForm.updateChat("Tell - " + splitResult[2].Substring(1, splitResult[2].Length - 2), "",
                                                details.Groups[1].ToString(), details.Groups[2].ToString());
                        }
                    } else {
                        // own tells
                        details = Regex.Match(splitResult[3], @"^(\d+)]To \[<.*?>(\S+?)</a>\]: (.*?)$");
                        if (details.Success) {
                            mainForm.updateChat("Tell - " + toFirstUCase(details.Groups[2].ToString()), "To",
                                                details.Groups[1].ToString(), details.Groups[3].ToString());
                        } else {
                            // A tell line that fits neither form is shown under its raw channel
                            // and sender, like general chat.
                            updateGeneralChat();
                        }
                    }
                    break;

                // Kill lines and the current character's own dd_ commands are kept out of chat;
                // every other vicinity line, the login greetings included, is shown.
                case "\"Vicinity\"":
                    //2829608]-1]Someone can loot these remains. Team mate
                    details = Regex.Match(splitResult[3], @"^(\d+)](\S[\x20\S]*?) can loot these remains.( \S[\x20\S]*?)?$");
                    if (details.Success) {
                        break;
                    }

                    //2829608],"dd_ranking"]
                    details = Regex.Match(splitResult[3], @"^(\d+)]dd_ranking$");
                    if (details.Success && splitResult[2] == "\"" + currentChar + "\"") {
                        break;
                    }

                    //2829608],"dd_detail name"]
                    details = Regex.Match(splitResult[3], @"^(\d+)]dd_detail (\S[\x20\S]*?)$");
                    if (details.Success && splitResult[2] == "\"" + currentChar + "\"") {
                        break;
                    }

                    //2829608],"dd_pause"], dd_cont, dd_reset
                    details = Regex.Match(splitResult[3], @"^(\d+)]dd_(pause|cont|reset)$");
                    if (details.Success && splitResult[2] == "\"" + currentChar + "\"") {
                        break;
                    }

                    updateGeneralChat();
                    break;

                // ignore channels with no vicinity commands
                case "\"Me hit by player\"":
                case "\"Me hit by monster\"":
                case "\"Me hit by nano\"":
                case "\"You hit other\"":
                case "\"You hit other with nano\"":
                case "\"Other hit by nano\"":
                case "\"Your pet hit by nano\"":
                case "\"Other hit by other\"":
                case "\"Your pet hit by other\"":
                case "\"Other misses\"":
                case "\"Your misses\"":
                case "\"Me got health\"":
                case "\"You gave health\"":
                case "\"Me got nano\"":
                case "\"You gave nano\"":
                case "\"System\"":
                case "\"Me got SK\"":
                case "\"Me got XP\"":
                case "\"Research\"":
                case "\"Your Pets\"":
                case "\"Other Pets\"":
                case "\"Me hit by environment\"":
                case "\"Team Loot Messages\"":
                case "\"Vicinity Loot Messages\"":
                    break;

                default:
                    //general chat
                    updateGeneralChat();
                    break;
            }
        }

        /// <summary>
        /// The first and last characters of the channel and sender fields are stripped, which
        /// removes their quotes; an empty sender becomes an empty string.
        /// </summary>
        private void updateGeneralChat() {
            details = Regex.Match(splitResult[3], @"^(\d+)](.*?)$");
            if (details.Success) {
                mainForm.updateChat(splitResult[1].Substring(1, splitResult[1].Length - 2), splitResult[2].Substring(1, splitResult[2].Length - 2),
                                    details.Groups[1].ToString(), details.Groups[2].ToString());
            }
        }

        /// <summary>
        /// Looks a name up without creating it; an unknown name returns null.
        /// </summary>
        public Character getCharNull(String name) {
            if (charTable.Contains(name)) {
                return (Character)charTable[name];
            }
            return null;
        }

        /// <summary>
        /// An unknown name creates a Character and stores it, so every call with a new name adds a
        /// lasting entry to the table.
        /// </summary>
        private Character getCharNew(String name) {
            if (charTable.Contains(name)) {
                return (Character)charTable[name];
            }
            Character newChar = new Character(name);
            charTable.Add(newChar.Name, newChar);
            return newChar;
        }

        /// <summary>
        /// The kill goes to the pending target, whose entry is created if needed, and MainForm is
        /// told at once rather than in the background; the target is then cleared so one
        /// "Attacking" line credits only one kill.
        /// </summary>
        private void addMobDeath() {
            if (this.currentMob !="") {
                getCharNew(this.currentMob).addDeath();
                mainForm.updateKills(getCharNew(this.currentMob));
                this.currentMob = "";
            }
            else {
                this.unknownKills++;
            }
        }

        public int UnknownKills {
            get {
                return this.unknownKills;
            }
        }

        /// <summary>
        /// Returns the table's value view rather than a copy, so characters added later by parse
        /// also show up in it.
        /// </summary>
        public ICollection getChars() {
            return charTable.Values;
        }

        public long LastChange {
            get {
                return lastChange;
            }
        }

        /// <summary>
        /// The time is taken from the shared static start and wait counters, not from this
        /// instance's parseTime. For example, 10,000 lines over 5 seconds with no waiting gives
        /// "10,000 lines parsed in 5 sec. (0.5 ms per line)". With no lines, an empty string is
        /// returned.
        /// </summary>
        public String getParseStatistic() {
            if (linesParsed > 0) {
                TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - staticParseStart - staticParseWaitTime);
                return linesParsed.ToString("#,###") + " lines parsed in " + (ts.TotalMilliseconds / 1000.0).ToString("0.##") + " sec. (" + (ts.TotalMilliseconds / linesParsed).ToString("0.##") + " ms per line) ";
            } else {                
                return "";
            }
        }

        /// <summary>
        /// Builds a fixed text block of totals and per-hour estimates; credits spent on missions
        /// get a total only.
        /// </summary>
        public String getKillStatistic() {
            StringBuilder sb = new StringBuilder();
            // Every per-hour figure is a total divided by the active hours. For example, 30 kills
            // in 5400 seconds gives 30 / 1.5 = 20 per hour. Active time starts above zero, so a
            // fresh start shows 0 rather than dividing by zero.
            double timeActive = getActiveTime().TotalHours;

            sb.Append("Statistics: Total / Per hour (est.)").Append("\n\n");

            sb.Append("Solo-kills: ").Append(soloKills.ToString("#,##0.#"))
                .Append(" / ").Append((soloKills / timeActive).ToString("#,##0.#")).Append("\n");

            sb.Append("Team-kills: ").Append(teamKills.ToString("#,##0.#"))
                .Append(" / ").Append((teamKills / timeActive).ToString("#,##0.#")).Append("\n");

            sb.Append("Assist-kills: ").Append(assistKills.ToString("#,##0.#"))
                .Append(" / ").Append((assistKills / timeActive).ToString("#,##0.#")).Append("\n");

            sb.Append("\n");

            sb.Append("XP gained:").Append(xpGained.ToString("#,##0.#"))
                .Append(" / ").Append((xpGained / timeActive).ToString("#,##0.#")).Append("\n");

            sb.Append("XP research: ").Append(xpResearch.ToString("#,##0.#"))
                .Append(" / ").Append((xpResearch / timeActive).ToString("#,##0.#")).Append("\n");

            sb.Append("SK gained: ").Append(skGained.ToString("#,##0.#"))
                .Append(" / ").Append((skGained / timeActive).ToString("#,##0.#")).Append("\n");

            sb.Append("SK research: ").Append(skResearch.ToString("#,##0.#"))
                .Append(" / ").Append((skResearch / timeActive).ToString("#,##0.#")).Append("\n");

            sb.Append("AXP gained: ").Append(axpGained.ToString("#,##0.#"))
                .Append(" / ").Append((axpGained / timeActive).ToString("#,##0.#")).Append("\n");

            sb.Append("\n");

            sb.Append("Credits received: ").Append(credits.ToString("#,##0.#"))
                .Append(" / ").Append((credits / timeActive).ToString("#,##0.#")).Append("\n");

            sb.Append("Credits spent for missions: ").Append(creditsForMission.ToString("#,##0.#")).Append("\n");

            sb.Append("\n");

            return sb.ToString();
        }

        /// <summary>
        /// REAL, SELF and DRAIN make up the total; CAST is left out because it covers the same
        /// heals as REAL, counted before overheal.
        /// </summary>
        public int getTotalHeal() {
            return gotHealth[HEAL_REAL] + gotHealth[HEAL_SELF] + gotHealth[HEAL_DRAIN];
        }

        /// <summary>
        /// Returns null when there was no self heal, otherwise six display strings. For example,
        /// 300 self heal out of a total of 1200 gives "25.0 %". A positive SELF makes the total
        /// positive, so the division is always by more than zero.
        /// </summary>
        public String[] getSelfHealStr() {
            if (gotHealth[HEAL_SELF] > 0) {
                String[] arr = new String[6];
                arr[0] = "Self healed (HD/Nano)";
                arr[1] = "0";
                arr[2] = gotHealth[HEAL_SELF].ToString("#,##0");
                arr[3] = ((float)gotHealth[HEAL_SELF] / getTotalHeal() * 100).ToString("0.0") + " %";
                arr[4] = "---";
                arr[5] = this.lastChange.ToString();
                return arr;
            } else {
                return null;
            }
        }

        /// <summary>
        /// Same layout as the self-heal row, built from the drained total; null when nothing was
        /// drained.
        /// </summary>
        public String[] getDrainHealStr() {
            if (gotHealth[HEAL_DRAIN] > 0) {
                String[] arr = new String[6];
                arr[0] = "Health drained";
                arr[1] = "0";
                arr[2] = gotHealth[HEAL_DRAIN].ToString("#,##0");
                arr[3] = ((float)gotHealth[HEAL_DRAIN] / getTotalHeal() * 100).ToString("0.0") + " %";
                arr[4] = "---";
                arr[5] = this.lastChange.ToString();
                return arr;
            } else {
                return null;
            }
        }

        /// <summary>
        /// Overheal compares what was cast with what arrived. For example, 600 cast and 480
        /// received gives 600 / 480 * 100 - 100 = "25.0 % overheal". That part is written only when
        /// REAL is above zero, and the breakdown only when the total is above zero.
        /// </summary>
        public String getHealStatistic() {
            StringBuilder sb = new StringBuilder();
            int totalHeal = gotHealth[HEAL_REAL] + gotHealth[HEAL_SELF] + gotHealth[HEAL_DRAIN];
            sb.Append("Heal Statistics:").Append("\n\n");
            sb.Append("Total heal: ").Append(totalHeal.ToString("#,##0")).Append("\n");
            if (totalHeal > 0) {
                sb.Append("Healed by others: ").Append(gotHealth[HEAL_REAL].ToString("#,##0"));
                if (gotHealth[HEAL_REAL] > 0) {
                    sb.Append(" (").Append(((float)gotHealth[HEAL_REAL] / totalHeal * 100).ToString("#,##0.#")).Append(" % of total heal)")
                        .Append(", ").Append(((float)gotHealth[HEAL_CAST] / gotHealth[HEAL_REAL] * 100 - 100).ToString("0.0")).Append(" % overheal").Append("\n");
                } else {
                    sb.Append("\n");
                }
                sb.Append("Self healed: ").Append(gotHealth[HEAL_SELF].ToString("#,##0")).Append(" (").Append(((float)gotHealth[HEAL_SELF] / totalHeal * 100).ToString("0.0")).Append(" % of total heal)").Append("\n");
                sb.Append("Health drained: ").Append(gotHealth[HEAL_DRAIN].ToString("#,##0")).Append(" (").Append(((float)gotHealth[HEAL_DRAIN] / totalHeal * 100).ToString("0.0")).Append(" % of total heal)").Append("\n");
            }
            sb.Append("\n");
            return sb.ToString();
        }

        /// <summary>
        /// In current-time mode, pausing adds the running interval to activeTime and resuming
        /// starts a new interval. In log mode only the flag changes, since the timestamps drive
        /// active time.
        /// </summary>
        public bool Paused {
            set {
                paused = value;

                if (useCurrentTime) {
                    if (value) {
                        activeTime = activeTime.Add(DateTime.Now.Subtract(lastStartTime));
                    } else {
                        lastStartTime = DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// While running in current-time mode, the unfinished interval since lastStartTime is added
        /// on top of the stored total, so the figure grows between calls without the stored total
        /// changing.
        /// </summary>
        private static TimeSpan getActiveTime() {
            if (useCurrentTime) {
                if (paused) {
                    return activeTime;
                } else {
                    return activeTime.Add(DateTime.Now.Subtract(lastStartTime));
                }
            } else {
                return activeTime;
            }
        }

        /// <summary>
        /// Fractional seconds are cut off by the int cast.
        /// </summary>
        public static int getTotalSeconds() {
            return (int)(getActiveTime().TotalSeconds);
        }

        /// <summary>
        /// Hours come from TotalHours, so they can pass 24: 25 hours, 3 minutes and 4 seconds gives
        /// "25:03:04".
        /// </summary>
        public static String getTotalTime() {
            TimeSpan ts = getActiveTime();
            return ((int)ts.TotalHours).ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
        }

        /// <summary>
        /// Starts a new parse-timing run by clearing the wait total and recording the current tick
        /// count.
        /// </summary>
        public static void setParsingStartTime() {
            staticParseWaitTime = 0;
            staticParseStart = DateTime.Now.Ticks;
        }

        /// <summary>
        /// Milliseconds are turned into ticks to match the start value; 250 ms adds 2,500,000
        /// ticks.
        /// </summary>
        public static void addParsingWaitTime(int millisecs) {
            staticParseWaitTime += millisecs * TimeSpan.TicksPerMillisecond;
        }

        /// <summary>
        /// The digits are read as seconds, multiplied into ticks, taken as UTC from DateTime's year
        /// 1, changed to local time and then moved forward 1969 years. A string that is not a
        /// number makes Int64.Parse throw.
        /// </summary>
        public DateTime parseTimeStamp(String timeStamp) {
            return new DateTime(Int64.Parse(timeStamp) * TimeSpan.TicksPerSecond, DateTimeKind.Utc).ToLocalTime().AddYears(1969);
        }

        /// <summary>
        /// "aBC" becomes "Abc"; null and one-character strings are returned unchanged.
        /// </summary>
        private String toFirstUCase(String text) {
            if (text != null && text.Length > 1) {
                return text.Substring(0, 1).ToUpper() + text.Substring(1).ToLower();
            } else {
                return text;
            }
        }

    }
}
