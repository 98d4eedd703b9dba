/*
 * Accumulates combat statistics for one named character from parsed log events, and renders them
 * as list rows and a text report. The add and got methods look up a damage or miss type string in
 * the input tables. They bump per-type sum, count, min and max cells and roll each hit into
 * per-category totals in sumDmg, which feed the list entries, the damage-over-time ring buffers
 * and the report. Hit timestamps drive an active-time counter through setActiveTime and checkTime.
 * Pet damage is pulled from the pet characters only when updatePets runs, so list rows and
 * summaries show pet figures as of that call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace AODD {
    public class Character {
        private String name;

        /// <summary>
        /// Set to the owning character when this one is a pet; IsPet depends only on it being
        /// non-null.
        /// </summary>
        private Character petMaster = null;
        /// <summary>
        /// Holds pet Characters; Contains and Remove go through Equals, so pets are matched by name
        /// and a second pet with the same name is not added.
        /// </summary>
        private ArrayList pets = new ArrayList();

        /// <summary>
        /// Total healing this character gave, from addHealedByMe; getListEntryIH returns null while
        /// it is zero.
        /// </summary>
        private int healedByMe = 0;
        private int deathCount = 0;
        /// <summary>
        /// Wall-clock time of the latest addDeath; it keeps its default value until the first
        /// death, which is why the report prints --:-- when deathCount is zero.
        /// </summary>
        private DateTime lastKillTime;

        /// <summary>
        /// Next slot saveDOT writes in each damageOverTime buffer; once the buffers have wrapped,
        /// it is also the oldest sample.
        /// </summary>
        private int dotPosition = 0;

        /// <summary>
        /// Sum of the closed hit bursts, in the units of the log timestamps; the open burst from
        /// firstHitTime to lastHitTime is added only when a later hit starts a new burst or
        /// checkTime runs.
        /// </summary>
        private long activeTime = 0;
        private long firstHitTime = 0L;
        private long lastHitTime = 0L;

        /// <summary>
        /// DateTime ticks of the latest change, put into the list rows as their last column.
        /// </summary>
        private long lastChange = 0L;

        /// <summary>
        /// Positions in inputDmgTypes.
        /// </summary>
        private readonly static byte HIT_NANO_CAST = 20;
        private readonly static byte HIT_PERKS = 21;

        /// <summary>
        /// Positions in inputMissTypes; MISS_SPECIAL and MISS_TOTAL are summary cells that addMiss
        /// and addOthersMiss also increment for other miss types.
        /// </summary>
        private readonly static byte MISS_NORMAL = 0;
        private readonly static byte MISS_SPECIAL = 10;
        private readonly static byte MISS_NANO_C = 11;
        private readonly static byte MISS_NANO_I = 12;
        private readonly static byte MISS_TOTAL = 14;

        /// <summary>
        /// First index of every statistics array: damage or misses by this character versus against
        /// it.
        /// </summary>
        public readonly static byte HIT = 0;
        public readonly static byte GOT_HIT = 1;

        /// <summary>
        /// Second index of the damage arrays; sumDmg only has the SUM and CNT rows.
        /// </summary>
        private readonly static byte SUM = 0;
        private readonly static byte CNT = 1;
        private readonly static byte MIN = 2;
        private readonly static byte MAX = 3;

        /// <summary>
        /// Lowercased type names matched against the log text; a position here is the third index
        /// of wpnDmg, critDmg and nanoDmg, and it lines up with outputDmgTypes.
        /// </summary>
        private static string[] inputDmgTypes = { "unknown", "projectile", "melee", "energy", "chemical", "radiation", "cold", "fire", "poison", "fast attack", "brawling", "dimach", "sneak atck",
                                                  "backstab", "fling shot", "burst", "full auto", "aimed shot", "damage", "reflect", "nanocast", "perks" };

        private static string[] outputDmgTypes = { "Unknown", "Projectile", "Melee", "Energy", "Chemical", "Radiation", "Cold", "Fire", "Poison", "Fast Attack", "Brawling", "Dimach", "Sneak Attack",
                                                   "Backstab", "Fling Shot", "Burst", "Full Auto", "Aimed Shot", "Damage Shield", "Reflect Shield", "Nano Cast", "Perks" };

        /// <summary>
        /// Labels of the sumDmg categories: 0 unknown weapon type, 1 normal types, 2 criticals, 3
        /// special attacks, 4 nano damage, 5 shields, 6 the total of all.
        /// </summary>
        public static string[] outputSumTypes = { "Unknown", "Normal", "Critical", "Special", "Nanobots", "Shield", "Total" };

        /// <summary>
        /// Miss type names matched against the lowercased log text; positions line up with
        /// outputMissTypes and the second index of misses.
        /// </summary>
        private static string[] inputMissTypes = { "normal", "fastattack", "brawl", "dimach", "sneakatck", "backstab", "flingshot", "burst", "fullauto", "aimed shot", "specsum", "nanocountered", "nanointerrupted", "perks", "total" };

        private static string[] outputMissTypes = { "Normal", "Fast Attack", "Brawling", "Dimach", "Sneak Attack", "Backstab", "Fling Shot", "Burst", "Full Auto", "Aimed Shot", "Special", "Nano countered", "Nano interrupted", "Perks", "Total" };

        /// <summary>
        /// The layout is [hitType, SUM/CNT/MIN/MAX, damage type], with the type index taken from
        /// inputDmgTypes.
        /// </summary>
        private int[,,] wpnDmg = new int[2, 4, 22];
        private int[,,] critDmg = new int[2, 4, 22];
        private int[,,] nanoDmg = new int[2, 4, 22];
        /// <summary>
        /// Layout is [hitType, SUM/CNT, category], with category indexing outputSumTypes; every
        /// setSumDmg call adds to its category and to the total at 6.
        /// </summary>
        private int[,,] sumDmg = new int[2, 2, 7];

        private int[] petTempDmg = new int[2];
        /// <summary>
        /// Combined pet figures from updatePets, laid out like getTotalDmg: sum, hit count,
        /// active-time rate, overall rate.
        /// </summary>
        private int[] petDmg = new int[4];


        /// <summary>
        /// Damage absorbed, indexed by SUM and CNT.
        /// </summary>
        private int[] absorbed = new int[2];

        private int[,] misses = new int[2, 15];

        /// <summary>
        /// Healing received, in two kinds chosen by the type argument of addHealedMe.
        /// </summary>
        private int[] healedMe = new int[2];

        /// <summary>
        /// Three ring buffers of MAX_DOT_POS samples each: total damage, active-time rate and
        /// overall rate, all including pets.
        /// </summary>
        private int[][] damageOverTime = new int[][] { new int[MAX_DOT_POS], new int[MAX_DOT_POS], new int[MAX_DOT_POS] };
        private int[][] dotMinMax = new int[][] { new int[2], new int[2], new int[2] };

        public readonly static int MAX_DOT_POS = 360;
        /// <summary>
        /// Largest gap between hit timestamps that still counts as the same burst in setActiveTime.
        /// </summary>
        private readonly static long MAX_HIT_DELAY = 10L;

        public Character(string name) {
            this.name = name;
        }

        /// <summary>
        /// Characters are equal by name alone; GetHashCode uses the same name, so both agree in
        /// hashed collections.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj == null || !(obj is Character))
                return false;

            return (this.name == ((Character)obj).Name);
        }

        public override int GetHashCode() {
            return name.GetHashCode();
        }

        public string Name {
            get { return name; }
        }

        public long LastChange {
            get { return lastChange; }
        }

        public int KillCount {
            get { return deathCount; }
        }


        public DateTime LastKillTime {
            get { return lastKillTime; }
        }

        public bool IsPet {
            get {
                return (petMaster != null);
            }
        }

        public Character PetMaster {
            get { return petMaster; }
            set { this.petMaster = value; }
        }

        public bool HasPets {
            get { return pets.Count > 0; }
        }

        public void addPet(Character pet) {
            if (!pets.Contains(pet)) {
                pets.Add(pet);
            }
        }
               
        public void removePet(Character pet) {
            pets.Remove(pet);
            lastChange = DateTime.Now.Ticks;
        }
        
        public ArrayList getPets() {
            return pets;
        }

        /// <summary>
        /// Rebuilds petDmg from each pet's getTotalDmg, so it must run before list rows or
        /// summaries if pet figures are to be current; lastChange moves only when there are pets.
        /// </summary>
        public void updatePets() {
            petDmg[0] = 0; petDmg[1] = 0; petDmg[2] = 0; petDmg[3] = 0;

            if (pets.Count > 0) {
                foreach(Character pet in pets) {
                    petTempDmg = pet.getTotalDmg();
                    petDmg[0] += petTempDmg[0];
                    petDmg[1] += petTempDmg[1];
                    petDmg[2] += petTempDmg[2];
                    petDmg[3] += petTempDmg[3];
                }
                lastChange = DateTime.Now.Ticks;
            }
        }

        /// <summary>
        /// Returns own damage only, as sum, hit count and two rates: the total times 60, divided
        /// first by active time and then by Data.getTotalSeconds. updatePets and getPetStatistic
        /// read these values from pets.
        /// </summary>
        public int[] getTotalDmg() {
            // Example: 12,000 damage over an activeTime of 120 gives 720,000 / 120 = 6,000 in
            // data[2]; each rate stays 0 until its time exceeds 60.
            long temp = sumDmg[HIT, SUM, 6] * 60L;
            int totalSeconds = Data.getTotalSeconds();
            int[] data = new int[4];
            data[0] = sumDmg[HIT, SUM, 6];
            data[1] = sumDmg[HIT, CNT, 6];

            data[2] = activeTime > 60L ? (int)(temp/activeTime) : 0;
            data[3] = totalSeconds > 60 ? (int)(temp/totalSeconds) : 0;
            return data;
        }

        /// <summary>
        /// Builds a row of name, a fixed "0", damage including pets, the two rates with pet rates
        /// added, and lastChange. When own time is 60 or less, a rate column shows the pet rate
        /// alone, or --- if that is zero too.
        /// </summary>
        public string[] getListEntry() {
            long temp = sumDmg[HIT, SUM, 6] * 60L;

            int totalSeconds = Data.getTotalSeconds();
            string[] entry = new string[6];
            entry[0] = name;
            entry[1] = "0";
            entry[2] = (sumDmg[HIT, SUM, 6] + petDmg[SUM]).ToString("#,##0");
            entry[3] = activeTime > 60L ? ((temp/activeTime) + petDmg[2]).ToString("#,##0") : (petDmg[2] > 0 ? petDmg[2].ToString("#,##0") : "---");
            entry[4] = totalSeconds > 60 ? ((temp/totalSeconds) + petDmg[3]).ToString("#,##0") : (petDmg[3] > 0 ? petDmg[3].ToString("#,##0") : "---");
            entry[5] = lastChange.ToString();

            return entry;
        }
    
        /// <summary>
        /// Returns null when nothing of the first heal kind was received. Columns are the
        /// second-kind amount, its share of totalHeal, and how far the first kind exceeds the
        /// second; for example, 1,200 and 1,000 give 20.0 %.
        /// </summary>
        public string[] getListEntryGH(int totalHeal) {
            if (healedMe[0] > 0) {
                string[] entry = new string[6];
                entry[0] = name;
                entry[1] = "0";
                entry[2] = healedMe[1].ToString("#,##0");
                entry[3] = ((float) healedMe[1] / totalHeal * 100).ToString("0.0") + " %";
                entry[4] = ((float) healedMe[0] / healedMe[1] * 100 - 100).ToString("0.0") + " %";
                entry[5] = lastChange.ToString();

                return entry;
            }
            return null;
        }

        /// <summary>
        /// Returns null when this character healed nothing.
        /// </summary>
        public string[] getListEntryIH() {
            if (healedByMe > 0) {
                string[] entry = new string[4];
                entry[0] = name;
                entry[1] = "0";
                entry[2] = healedByMe.ToString("#,##0");
                entry[3] = lastChange.ToString();

                return entry;
            }
            return null;
        }

        /// <summary>
        /// Stores one sample of the figures getListEntry shows, as numbers, then advances
        /// dotPosition modulo MAX_DOT_POS, so the 361st call overwrites the first sample.
        /// </summary>
        public void saveDOT() {
            int totalSeconds = Data.getTotalSeconds();
            damageOverTime[0][this.dotPosition] = sumDmg[HIT, SUM, 6] + petDmg[SUM];
            damageOverTime[1][this.dotPosition] = (int)(activeTime > 60L ? (sumDmg[HIT, SUM, 6]*60L / activeTime) + petDmg[2] : (petDmg[2] > 0 ? petDmg[2] : 0));
            damageOverTime[2][this.dotPosition] = (int)(totalSeconds > 60 ? (sumDmg[HIT, SUM, 6]*60L / totalSeconds)  + petDmg[3] : (petDmg[3] > 0 ? petDmg[3]: 0));

            this.dotPosition = (this.dotPosition + 1) % MAX_DOT_POS;
        }

        /// <summary>
        /// Returns the live buffer, not a copy, with curPos set to the next slot to be written;
        /// reading from curPos and wrapping gives oldest to newest once the buffer is full.
        /// </summary>
        public int[] getDOT(byte type, out int curPos) {
            curPos = this.dotPosition;
            return damageOverTime[type];
        }

        /// <summary>
        /// Sorts a copy so the ring buffer keeps its order; slots not yet written hold 0, so they
        /// count toward the minimum until all MAX_DOT_POS samples exist.
        /// </summary>
        public int[] getDOTMinMax(byte type) {
            int[] copy = new int[MAX_DOT_POS];
            Array.Copy(damageOverTime[type],copy, MAX_DOT_POS);
            Array.Sort(copy);
            int[] minMax = new int[2];
            minMax[0] = copy[0];
            minMax[1] = copy[MAX_DOT_POS - 1];

            return minMax;
        }

        public void addWpnDamage(String timeStamp, String value, String type, Boolean isCritical) {
            setWpnDamage(HIT, value, type, isCritical);

            // Damage-shield and reflect hits count as damage but do not extend active time.
            if (timeStamp != null && type != "damage" && type != "reflect") {
                setActiveTime(Convert.ToInt32(timeStamp));
            }
        }

        /// <summary>
        /// Damage taken never touches the active-time counter; the timestamp is not used here.
        /// </summary>
        public void gotWpnDamage(String timeStamp, String value, String type, Boolean isCritical) {
            setWpnDamage(GOT_HIT, value, type, isCritical);
        }

        private void setWpnDamage(byte hitType, String value, String type, Boolean isCritical) {
            // Type strings missing from inputDmgTypes leave the arrays unchanged, though
            // lastChange still moves.
            int pos = Array.IndexOf(inputDmgTypes, type.ToLower());

            if (pos >= 0) {
                int dmg = Convert.ToInt32(value);
                // Criticals go only into critDmg and sum category 2, whatever their damage type.
                if (isCritical) {
                    critDmg[hitType, SUM, pos] += dmg;
                    critDmg[hitType, CNT, pos] += 1;

                    if (critDmg[hitType, MAX, pos] < dmg) {
                        critDmg[hitType, MAX, pos] = dmg;

                        // MIN at 0 means no hit yet, so the first hit sets both MAX and MIN; for
                        // example, 50 then 30 leaves MAX 50 and MIN 30.
                        if (critDmg[hitType, MIN, pos] == 0) {
                            critDmg[hitType, MIN, pos] = dmg;
                        }
                    }

                    if (critDmg[hitType, MIN, pos] > dmg) {
                        critDmg[hitType, MIN, pos] = dmg;
                    }

                    setSumDmg(hitType, dmg, 2);
                } else {
                    wpnDmg[hitType, SUM, pos] += dmg;
                    wpnDmg[hitType, CNT, pos] += 1;

                    if (wpnDmg[hitType, MAX, pos] < dmg) {
                        wpnDmg[hitType, MAX, pos] = dmg;
                        if (wpnDmg[hitType, MIN, pos] == 0) {
                            wpnDmg[hitType, MIN, pos] = dmg;
                        }
                    }

                    if (wpnDmg[hitType, MIN, pos] > dmg) {
                        wpnDmg[hitType, MIN, pos] = dmg;
                    }

                    // Maps the type position to a sum category: 0 is unknown, 1-8 normal, 9-17
                    // special, 18-19 shield; nanocast (20) and perks (21) stay out of sumDmg.
                    if (pos == 0) {
                        setSumDmg(hitType, dmg, 0);
                    } else if (pos < 9) {
                        setSumDmg(hitType, dmg, 1);
                    } else if (pos < 18) {
                        setSumDmg(hitType, dmg, 3);
                    } else if (pos < HIT_NANO_CAST) {
                        setSumDmg(hitType, dmg, 5);
                    }
                }
            }

            lastChange = DateTime.Now.Ticks;
        }

        public void addNanoDamage(String timeStamp, String value, String type) {
            setNanoDamage(HIT, value, type);
            // Unlike weapon damage, every nano hit with a timestamp extends active time.
            if (timeStamp != null) {
                setActiveTime(Convert.ToInt32(timeStamp));
            }
        }

        public void gotNanoDamage(String timeStamp, String value, String type) {
            setNanoDamage(GOT_HIT, value, type);
        }

        private void setNanoDamage(byte hitType, String value, String type) {
            int pos = Array.IndexOf(inputDmgTypes, type.ToLower());

            if (pos >= 0) {
                int dmg = Convert.ToInt32(value);

                nanoDmg[hitType, SUM, pos] += dmg;
                nanoDmg[hitType, CNT, pos] += 1;

                if (nanoDmg[hitType, MAX, pos] < dmg) {
                    nanoDmg[hitType, MAX, pos] = dmg;
                    if (nanoDmg[hitType, MIN, pos] == 0) {
                        nanoDmg[hitType, MIN, pos] = dmg;
                    }
                }

                if (nanoDmg[hitType, MIN, pos] > dmg) {
                    nanoDmg[hitType, MIN, pos] = dmg;
                }

                // All nano damage lands in sum category 4, whatever its type.
                setSumDmg(hitType, dmg, 4);
            }

            lastChange = DateTime.Now.Ticks;
        }

        private void setSumDmg(byte hitType, int dmg, int type) {
            sumDmg[hitType, SUM, type] += dmg;
            sumDmg[hitType, CNT, type] += 1;

            sumDmg[hitType, SUM, 6] += dmg;
            sumDmg[hitType, CNT, 6] += 1;
        }

        /// <summary>
        /// Only damage taken can be absorbed; the timestamp and type are not used.
        /// </summary>
        public void gotAbsorbDamage(String timeStamp, String value, String type) {
            absorbed[SUM] += Convert.ToInt32(value);
            absorbed[CNT] += 1;

            lastChange = DateTime.Now.Ticks;
        }

        public void addMiss(String timeStamp, String type) {
            try {
                // An unknown type gives -1, the array access throws, and the catch skips the whole
                // miss, so no count changes while lastChange still moves.
                int pos = Array.IndexOf(inputMissTypes, type.ToLower());
                misses[HIT, pos] += 1;
                //check if spec summary miss -> skip nano interruptions
                if (pos > MISS_NORMAL && pos < MISS_SPECIAL) {
                    misses[HIT, MISS_SPECIAL] += 1;
                }
                misses[HIT, MISS_TOTAL] += 1;


                if (timeStamp != null) {
                    setActiveTime(Convert.ToInt32(timeStamp));
                }
            } catch (Exception) {
            }
            lastChange = DateTime.Now.Ticks;
        }

        /// <summary>
        /// Counts misses against this character the same way addMiss does, without touching active
        /// time.
        /// </summary>
        public void addOthersMiss(String timeStamp, String type) {
            try {
                int pos = Array.IndexOf(inputMissTypes, type.ToLower());
                misses[GOT_HIT, pos] += 1;
                //check if spec summary miss -> skip nano interruptions
                if (pos > MISS_NORMAL && pos < MISS_SPECIAL) {
                    misses[GOT_HIT, MISS_SPECIAL] += 1;
                }
                misses[GOT_HIT, MISS_TOTAL] += 1;
            } catch (Exception) {
            }

            lastChange = DateTime.Now.Ticks;
        }

        /// <summary>
        /// Hits less than MAX_HIT_DELAY apart form one burst, and a larger gap adds the finished
        /// burst and starts a new one. For example, hits at 100, 105 and 112 followed by 130 add
        /// 12, while a lone hit adds nothing.
        /// </summary>
        public void setActiveTime(int timeStamp) {
            if (timeStamp - lastHitTime < MAX_HIT_DELAY) {
                lastHitTime = timeStamp;
            } else {
                activeTime += lastHitTime - firstHitTime;
                firstHitTime = timeStamp;
                lastHitTime = timeStamp;
            }
        }

        public void addHealedByMe(String value) {
            healedByMe += Convert.ToInt32(value);
            lastChange = DateTime.Now.Ticks;
        }

        /// <summary>
        /// type must be 0 or 1; other values throw IndexOutOfRangeException.
        /// </summary>
        public void addHealedMe(int type, String value) {
            healedMe[type] += Convert.ToInt32(value);
            lastChange = DateTime.Now.Ticks;
        }

        public void addDeath() {
            deathCount++;
            lastKillTime = DateTime.Now;
            lastChange = DateTime.Now.Ticks;
        }

        public int getDeathCount() {
            return deathCount;
        }

        /// <summary>
        /// Folds the open burst into activeTime and moves firstHitTime up, so the span is not
        /// counted again when setActiveTime later closes the burst.
        /// </summary>
        public void checkTime() {
            if (firstHitTime != lastHitTime) {
                activeTime += lastHitTime - firstHitTime;
                firstHitTime = lastHitTime;
            }
        }

        public override string ToString() {
            return name;
        }

        /// <summary>
        /// currentChar is the character the report is viewed for; when it differs from this name,
        /// the miss headings name it and a death line is added.
        /// </summary>
        public String getFullStatistic(String currentChar) {
            StringBuilder sb = new StringBuilder();

            sb.Append(getHeader());

            sb.Append("= = =  Damage caused  = = =\n\n");
            sb.Append(getSummaryStatistic(HIT));
            sb.Append("- - - - - - - - - - - - - - - - - - - -\n\n");
            sb.Append(getWeaponStatistic(HIT));
            sb.Append(getCriticalStatistic(HIT));
            sb.Append(getNanoStatistic(HIT));
            sb.Append(getPetStatistic());
            sb.Append("- - - - - - - - - - - - - - - - - - - -\n\n");
            sb.Append(getMissStatistic(HIT, currentChar));

            sb.Append("\n= = =  Damage taken  = = =\n\n");
            sb.Append(getSummaryStatistic(GOT_HIT));
            sb.Append("- - - - - - - - - - - - - - - - - - - -\n\n");
            sb.Append(getWeaponStatistic(GOT_HIT));
            sb.Append(getCriticalStatistic(GOT_HIT));
            sb.Append(getNanoStatistic(GOT_HIT));
            sb.Append("- - - - - - - - - - - - - - - - - - - -\n\n");
            sb.Append(getAbsorbStatistic());
            sb.Append(getMissStatistic(GOT_HIT, currentChar));

            if (currentChar != name) {
                sb.Append("- - - - - - - - - - - - - - - - - - - -\n\n");
                sb.Append("Died under attack from ").Append(currentChar).Append(": ").Append(deathCount).Append(" times. Last kill time: ").Append((deathCount==0?"--:--":lastKillTime.ToString("HH:mm"))).Append("\n");
            }

            sb.Append("\n");

            return sb.ToString();
        }

        public String getHeader() {
            // The character cast from 248 is the same mark appendDmgInfo puts before averages.
            return "Statistic for " + name + "\n\n(Dmg, # Hits, - Min, + Max, " + (char)248 + " Avg)\n\n";
        }

        public String getSummaryStatistic(byte hitType) {
            // With no own hits, damage taken ends here, while damage caused still prints when pets
            // did damage.
            if (sumDmg[hitType, CNT, 6] == 0) {
                if (hitType == GOT_HIT) {
                    return "No damage taken.\n\n";
                }
                if (petDmg[0] == 0) {
                    return "No damage caused.\n\n";
                }
            }

            StringBuilder sb = new StringBuilder();

            appendTotalDmgInfo(sb, hitType);

            sb.Append("\n");

            appendSumInfo(sb, sumDmg, hitType, 1);
            appendSumInfo(sb, sumDmg, hitType, 2);
            appendSumInfo(sb, sumDmg, hitType, 3);
            appendSumInfo(sb, sumDmg, hitType, 4);
            appendSumInfo(sb, sumDmg, hitType, 5);

            if (hitType == HIT && HasPets) {
                sb.Append("Pets: ").Append(petDmg[0].ToString("#,##0")).Append(", # ").Append(petDmg[1].ToString("#,##0"));
                // Pet share of all damage caused; for example, own 3,000 and pets 1,000 give 25%.
                sb.Append(", ").Append((petDmg[0] / ((float)sumDmg[HIT, SUM, 6] + petDmg[0]) * 100).ToString("0.##")).Append("%\n");
            }

            // Unknown-type damage is listed after the other categories and the pet line.
            appendSumInfo(sb, sumDmg, hitType, 0);

            sb.Append("\n");

            return sb.ToString();
        }

        public String getWeaponStatistic(byte hitType) {
            // The section appears only when normal or special hits were counted; shield hits alone
            // do not open it.
            if (sumDmg[hitType, CNT, 1] == 0 && sumDmg[hitType, CNT, 3] == 0)
                return "";

            StringBuilder sb = new StringBuilder();

            sb.Append("Weapon:\n");

            for (int i = 1; i < 18; i++) {
                appendDmgInfo(sb, wpnDmg, hitType, i, "- ");
            }

            appendDmgInfo(sb, wpnDmg, hitType, 0, "- ");

            sb.Append("\n");

            // Shield types 18 and 19 are listed apart and unindented; nanocast and perks are not
            // listed in this section.
            appendDmgInfo(sb, wpnDmg, hitType, 18, "");
            appendDmgInfo(sb, wpnDmg, hitType, 19, "");

            sb.Append("\n");

            return sb.ToString();
        }

        public String getCriticalStatistic(byte hitType) {
            if (sumDmg[hitType, CNT, 2] == 0)
                return "";

            StringBuilder sb = new StringBuilder();

            sb.Append("Critical:\n");

            for (int i = 1; i < 18; i++) {
                appendDmgInfo(sb, critDmg, hitType, i, "- ");
            }

            appendDmgInfo(sb, critDmg, hitType, 0, "- ");

            sb.Append("\n");

            return sb.ToString();
        }

        public String getNanoStatistic(byte hitType) {
            if (sumDmg[hitType, CNT, 4] == 0)
                return "";

            StringBuilder sb = new StringBuilder();

            sb.Append("Nanobots:\n");

            // Only types 1-8 and unknown are listed for nano damage.
            for (int i = 1; i < 9; i++) {
                appendDmgInfo(sb, nanoDmg, hitType, i, "- ");
            }

            appendDmgInfo(sb, nanoDmg, hitType, 0, "- ");

            sb.Append("\n");

            return sb.ToString();
        }

        public String getPetStatistic() {
            if(!HasPets)
                return "";

            StringBuilder sb = new StringBuilder();

            sb.Append("Pets:\n");
            foreach (Character pet in pets) {
                // Reads each pet directly rather than petDmg, so these lines are current even if
                // updatePets has not run.
                int[] dmg = pet.getTotalDmg();
                sb.Append("- ").Append(pet.Name).Append(": ");
                sb.Append(dmg[0].ToString("#,##0")).Append(", # ").Append(dmg[1].ToString("#,##0")).Append("\n");
            }

            sb.Append("\n");

            return sb.ToString();
        }


        public String getAbsorbStatistic() {
            if (absorbed[CNT] == 0)
                return "";

            return "Absorbed: " + absorbed[SUM] + ", # " + absorbed[CNT] + "\n\n";
        }

        public String getMissStatistic(byte hitType, String currentChar) {
            // The wording depends on whether the report is for this character itself or for
            // another one.
            if (misses[hitType, MISS_TOTAL] == 0) {
                if (currentChar == name) {
                    if (hitType == HIT) {
                        return "No missed hits.\n\n";
                    } 
                    return "No hits avoided.\n\n";
                } 
                if (hitType == HIT) {
                    return "No hits at " + currentChar + " missed .\n\n";
                }

                return "No hits from " + currentChar + " avoided.\n\n";
            }

            StringBuilder sb = new StringBuilder();

            if (hitType == HIT) {
                if (currentChar == name) {
                    sb.Append("Missed hits:\n\n");
                } else {
                    sb.Append("Missed hits at ").Append(currentChar).Append(":\n\n");
                }
            } else {
                if (currentChar == name) {
                    sb.Append("Avoided hits:\n\n");
                } else {
                    sb.Append("Avoided hits from ").Append(currentChar).Append(":\n\n");
                }
            }

            // appendMissInfo finds the miss label by name. outputDmgTypes[1] is Projectile, which
            // is not a miss type, so outputSumTypes[1] Normal is used, giving miss index 0 and the
            // normal hit count as the base.
            appendMissInfo(sb, sumDmg, hitType, 1, ""); //Normal

            if (misses[hitType, MISS_SPECIAL] > 0) {
                appendMissInfo(sb, sumDmg, hitType, 3, ""); //Special Sum

                sb.Append("\n");
                // Positions 9-17 of outputDmgTypes carry the same names as miss types 1-9, so each
                // special attack is shown against its own hit count.
                for (int i = 9; i <= 17; i++) {
                    appendMissInfo(sb, wpnDmg, hitType, i, "- ");
                }
                sb.Append("\n");
            }

            appendMissInfo(sb, sumDmg, hitType, 4, ""); // Nanobots

            appendMissInfo(sb, wpnDmg, hitType, HIT_PERKS, ""); // Perks

            // Base for both nano miss rates is nanocast hits plus countered and interrupted; for
            // example, 90 hits, 6 countered and 4 interrupted give 100, so 6 shows as 6%.
            int nanoTotal = wpnDmg[hitType, CNT, HIT_NANO_CAST] + misses[hitType, MISS_NANO_C] + misses[hitType, MISS_NANO_I];

            if (misses[hitType, MISS_NANO_C] > 0) {
                sb.Append(outputMissTypes[MISS_NANO_C]).Append(": ").Append(misses[hitType, MISS_NANO_C].ToString("#,##0")).Append(" of ").Append(nanoTotal.ToString("#,##0"))
                    .Append(" (").Append((misses[hitType, MISS_NANO_C] / ((float)nanoTotal) * 100).ToString("0.##")).Append("%)\n");
            }

            if (misses[hitType, MISS_NANO_I] > 0) {
                sb.Append(outputMissTypes[MISS_NANO_I]).Append(": ").Append(misses[hitType, MISS_NANO_I].ToString("#,##0")).Append(" of ").Append(nanoTotal.ToString("#,##0"))
                    .Append(" (").Append((misses[hitType, MISS_NANO_I] / ((float)nanoTotal) * 100).ToString("0.##")).Append("%)\n");
            }

            sb.Append("\n");

            return sb.ToString();
        }

        private void appendTotalDmgInfo(StringBuilder sb, byte hitType) {
            if ((sumDmg[hitType, CNT, 6] + petDmg[0]) == 0) {
                return;
            }

            if (hitType == HIT) {
                // The rates come from getListEntry, so they include the pet rates added there.
                sb.Append("Total: ").Append((sumDmg[hitType, SUM, 6] + petDmg[0]).ToString("#,##0")).Append(", # ").Append((sumDmg[hitType, CNT, 6] + petDmg[1]).ToString("#,##0"));
                string[] entry = getListEntry();
                sb.Append(", ").Append(entry[3]).Append(" dpam, ").Append(entry[4]).Append(" dpm");
                sb.Append("\n");
            } else {
                sb.Append("Total: ").Append(sumDmg[hitType, SUM, 6].ToString("#,##0")).Append(", # ").Append(sumDmg[hitType, CNT, 6].ToString("#,##0"));
                sb.Append("\n");
            }
        }

        private void appendSumInfo(StringBuilder sb, int[, ,] dmg, byte hitType, int type) {
            if (dmg[hitType, CNT, type] == 0) {
                return;
            }

            sb.Append(outputSumTypes[type]);

            sb.Append(": ").Append(dmg[hitType, SUM, type].ToString("#,##0")).Append(", # ").Append(dmg[hitType, CNT, type].ToString("#,##0"));
            // The percentage of damage dealt divides by own plus pet damage; damage taken
            // divides by own damage taken alone.
            sb.Append(", ").Append(((float) dmg[hitType, SUM, type] / (sumDmg[hitType, SUM, 6] + (hitType == HIT ? petDmg[0] : 0)) * 100).ToString("0.##")).Append("%");
            if (type == 2) {
                // Crit chance counts criticals against normal plus critical hits only; for
                // example, 20 criticals and 180 normal hits give 10%.
                sb.Append(", Crit-Chance: ").Append(((float) dmg[hitType, CNT, 2] / (dmg[hitType, CNT, 1] + dmg[hitType, CNT, 2]) * 100).ToString("0.##")).Append("%");
            }

            sb.Append("\n");
        }


        private void appendDmgInfo(StringBuilder sb, int[, ,] dmg, byte hitType, int type, String indent) {
            if (dmg[hitType, CNT, type] == 0) {
                return;
            }

            sb.Append(indent).Append(outputDmgTypes[type]);
            sb.Append(": ").Append(dmg[hitType, SUM, type].ToString("#,##0")).Append(", # ").Append(dmg[hitType, CNT, type].ToString("#,##0"));
            sb.Append(", - ").Append(dmg[hitType, MIN, type].ToString("#,##0")).Append(", + ").Append(dmg[hitType, MAX, type].ToString("#,##0"));
            sb.Append(", ").Append((char)248).Append(" ");

            if (dmg[hitType, CNT, type] > 0) {
                // Integer division truncates the average; for example, 1,000 over 3 hits shows
                // 333.
                sb.Append((dmg[hitType, SUM, type] / dmg[hitType, CNT, type]).ToString("#,##0"));
            } else {
                sb.Append("-");
            }

            sb.Append("\n");
        }

        private void appendMissInfo(StringBuilder sb, int[, ,] dmg, byte hitType, int type, String indent) {
            int pos = Array.IndexOf(outputMissTypes, outputDmgTypes[type]);
            if (pos == -1) {
                pos = Array.IndexOf(outputMissTypes, outputSumTypes[type]);
            }
            
            if (pos > -1 && misses[hitType, pos] > 0) {
                // Misses are shown against all attempts, hits plus misses; for example, 30 misses
                // and 270 hits print 30 of 300 (10%).
                int total = dmg[hitType, CNT, type] + misses[hitType, pos];

                sb.Append(indent).Append(outputMissTypes[pos]).Append(": ").Append(misses[hitType, pos].ToString("#,##0")).Append(" of ").Append(total.ToString("#,##0"))
                    .Append(" (").Append((misses[hitType, pos] / ((float)total) * 100).ToString("0.##")).Append("%)\n");
            }
        }

        public String getHealedByMe() {
            if (healedByMe > 0) {
                return name + ": " + healedByMe + "\n";
            }
            return "";
        }
    }
}
