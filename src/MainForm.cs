/*
 * Runs the main window of a log-driven combat statistics tool. A background thread Invokes
 * DoUpdate once a second on the UI thread. Holding dataLock, DoUpdate copies figures from the Data
 * object into the global, team and heal list views, redraws a diagram every fifth tick, and sounds
 * an alert when a timed respawn draws near. resetForm builds a fresh Data and ContinousFileReader
 * for the chosen character, and parse() feeds lines into Data under the same lock; data stays null
 * until the first reset, and DoUpdate does nothing until then. Other threads reach the UI only
 * through the public wrappers that Invoke the matching do* methods. Report buttons and vicinity
 * commands turn the current list contents into script files under scriptPath, split into chained
 * pages below a size limit.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Collections.Specialized;

namespace AODD {
	public partial class MainForm : Form {
		/// <summary>
		/// Bound to DoUpdate in the constructor; updateRunner Invokes it so the refresh runs on the
		/// UI thread.
		/// </summary>
		private delegate void UpdateCallback();
		/// <summary>
		/// Each public delegate matches a do* method, so callers on other threads can pass that
		/// method to Invoke and have it run on the UI thread.
		/// </summary>
		public delegate void VicinityCommandCallback(int command, string[] param);
		public delegate void UpdateLootCallback(string charName, string item, string ql, bool deleted);
		public delegate void UpdateChatCallback(string channel, string user, string time, string text);
		public delegate void UpdateKillsCallback(Character c);
		public delegate void CheckNewPetCallback(Character master, Character pet);
		/// <summary>
		/// Shown in the window title, the help script, every report tail and the update check.
		/// </summary>
		public static readonly string VERSION = "1.02";
		public static readonly string SHORTNAME = "DD";
		public static readonly string FULLNAME = "DoomDump";
		/// <summary>
		/// Command codes handled by doVicinityCommand's switch.
		/// </summary>
		public const int VIC_CMD_RANKING = 0;
		public const int VIC_CMD_DETAILRANKING = 1;
		public const int VIC_CMD_PAUSE = 2;
		public const int VIC_CMD_CONT = 3;
		public const int VIC_CMD_RESET = 4;

		/// <summary>
		/// Sends window messages directly; suspendRedraw and resumeRedraw use it to switch painting
		/// off and on and to save and restore a rich edit event mask.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern IntPtr SendMessage(IntPtr hWnd, Int32 wMsg, Int32 wParam, IntPtr lParam);
		[DllImport("user32.dll", EntryPoint = "LockWindowUpdate", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		private static extern long LockWindow(IntPtr Handle);
		[DllImport("user32.dll")]
		static extern int SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);

		[DllImport("user32.dll")]
		static extern bool GetScrollInfo(IntPtr hwnd, int fnBar, ref SCROLLINFO ScrollInfo);

		[StructLayout(LayoutKind.Sequential)]
		public struct SCROLLINFO {
			public int cbSize;
			public int fMask;
			public int nMin;
			public int nMax;
			public int nPage;
			public int nPos;
			public int nTrackPos;
		}

		// constants for mask
		private const int WM_SETREDRAW = 0x0b;
		/// <summary>
		/// Rich edit messages are numbered from WM_USER; these two get and set the event mask.
		/// </summary>
		private const int WM_USER = 0x400;
		private const int EM_GETEVENTMASK = (WM_USER + 59);
		private const int EM_SETEVENTMASK = (WM_USER + 69);

		private const int SB_HORZ = 0;
		private const int SB_VERT = 1;
		private const int SB_CTL = 2;
		private const int SB_BOTH = 3;
		private const int SIF_RANGE = 0x1;
		private const int SIF_PAGE = 0x2;
		private const int SIF_POS = 0x4;
		private const int SIF_DISABLENOSCROLL = 0x8;
		private const int SIF_TRACKPOS = 0x10;
		private const int SIF_ALL = SIF_RANGE + SIF_PAGE + SIF_POS + SIF_TRACKPOS;

		/// <summary>
		/// updateCount counts successful lock acquisitions in a row and lockErrorCount counts
		/// failed ones; each success zeroes lockErrorCount and each failure zeroes updateCount.
		/// </summary>
		private int                   updateCount      = 0;
		private int                   lockErrorCount   = 0;
		/// <summary>
		/// Guards data: parse() from the log side, DoUpdate, updateWebBrowserChat and resetForm all
		/// take it before touching the statistics.
		/// </summary>
		private object                dataLock         = new object();
		/// <summary>
		/// Keeps resets from overlapping; it is taken with TryEnter, so a reset requested while one
		/// runs is dropped, not queued.
		/// </summary>
		private object                resetLock        = new object();
		/// <summary>
		/// Reader for the current character's log file; resetForm stops and replaces it, exit()
		/// stops it.
		/// </summary>
		private ContinousFileReader   cfr;
		/// <summary>
		/// Null before the first selection and "" when no character is selected, so the report
		/// methods test for both.
		/// </summary>
		private string                currentChar      = null;
		private NewCharDlg            newCharDlg;
		private SettingsDlg           settingsDlg;
		private HelpDlg               helpDlg;
		private Thread                updateThread;
		/// <summary>
		/// MainForm_Move ignores this many Move events before it starts saving the position.
		/// </summary>
		private int                   moveDisableCount = 2;
		/// <summary>
		/// Cleared when comChars_SelectedIndexChanged puts the old selection back, so the event
		/// that the revert raises only sets it again and does not trigger another reset.
		/// </summary>
		private bool                  charSelectEnabled= true;
		/// <summary>
		/// Loop condition of updateRunner; exit() clears it, and a cleared flag also tells
		/// updateRunner to swallow the exception from Invoke.
		/// </summary>
		private bool                  running          = true;
		/// <summary>
		/// MainForm_FormClosing cancels every close until exit() has set this.
		/// </summary>
		private bool                  callExit         = false;
		private UpdateCallback updateCallback;
		public  CheckNewPetCallback checkNewPetCallback;
		public  VicinityCommandCallback vicinityCommandCallback;
		public  UpdateLootCallback updateLootCallback;
		public  UpdateChatCallback updateChatCallback;
		public  UpdateKillsCallback updateKillsCallback;
		private string                scriptPath;
		private bool                  autoAssignPets;
		private bool                  playRespawnSound;
		private int                   respawnSoundSec;
		private Data                  data;
		/// <summary>
		/// While true, DoUpdate skips the statistics refresh; btnPause_Click copies it into
		/// data.Paused.
		/// </summary>
		private bool                  paused = false;
		/// <summary>
		/// The node currently highlighted during a team drag, and the node DragDrop uses as the
		/// drop target. It starts at the root so DragLeave and DragOver always have a node to
		/// un-highlight.
		/// </summary>
		private TreeNode              lastDragHoverNode;
		/// <summary>
		/// Written as the "help" script by createStandardScripts each time it runs.
		/// </summary>
		private string               DDD_HELP = "/text <a href=\"text://" + FULLNAME + " " + VERSION + "<br><br>Scripts to use in AO chat channels:<br>(Click link to create a macro for the command)<br><br><a href='chatcmd:///macro ddhelp /dd/help'>/dd/help</a> - Show this help<br><br><a href='chatcmd:///macro ddstat /dd/status'>/dd/status</a> - Shows creation times of global and detailed reports<br><br>Global Rankings<br><br><a href='chatcmd:///macro gdt /dd/gdt'>/dd/gdt</a> - Global damage (Top damage dealers)<br><a href='chatcmd:///macro gd /dd/gd'>/dd/gd</a> - Global damage (All damage dealers, max. 5 pages)<br><a href='chatcmd:///macro td /dd/td'>/dd/td</a> - Team damage<br><a href='chatcmd:///macro hdt /dd/hdt'>/dd/hdt</a> - Heal dump (Top healers)<br><a href='chatcmd:///macro hd /dd/hd'>/dd/hd</a> - Heal dump (All healers, max. 5 pages)<br><br>Detailed report<br><br><a href='chatcmd:///macro sum /dd/sum'>/dd/sum</a> - Damage summary<br><a href='chatcmd:///macro det /dd/det'>/dd/det</a> - Damage details<br><a href='chatcmd:///macro miss /dd/miss'>/dd/miss</a> - Miss details<br><a href='chatcmd:///macro avoid /dd/avoid'>/dd/avoid</a> - Avoided hits<br><br>Additional info<br><br><a href='chatcmd:///macro ks /dd/ks'>/dd/ks</a> - Kill statistic<br><a href='chatcmd:///macro ksdet /dd/ksdet'>/dd/ksdet</a> - Kill statistic details<br><br><a href='chatcmd:///macro loot /dd/loot'>/dd/loot</a> - Loot statistic - all players<br><a href='chatcmd:///macro l-del /dd/loot_del'>/dd/loot_del</a> - Loot statistic - all players, show deleted<br><a href='chatcmd:///macro l-one /dd/lootone'>/dd/lootone</a> - Loot statistic - one player<br><a href='chatcmd:///macro lo-del /dd/lootone_del'>/dd/lootone_del</a> - Loot statistic - one player, show deleted<br><a href='chatcmd:///macro lo-ql /dd/lootone_ql'>/dd/lootone_ql</a> - Loot statistic - one player, show qls<br><a href='chatcmd:///macro lo-dq /dd/lootone_delql'>/dd/lootone_delql</a> - Loot statistic - one player, show deleted and qls<br><br><a href='chatcmd:///macro tok /dd/tok'>/dd/tok</a> - Current token chance in team mission<br><a href='chatcmd:///macro mob /dd/mob'>/dd/mob</a> - Kill x more y to fulfill mission<br><br>Commands to use in Vicinity Channel:<br><br><a href='chatcmd:///macro pause /v dd_pause'>dd_pause</a> - Pause DoomDump<br><a href='chatcmd:///macro cont /v dd_cont'>dd_cont</a> - Continue DoomDump<br><a href='chatcmd:///macro reset /v dd_reset'>dd_reset</a> - Reset DoomDump<br><a href='chatcmd:///macro rank /v dd_ranking'>dd_ranking</a> - Creates ranking &amp; global statistics<br><font color=#0088ff>dd_detail &lt;Charname&gt;</font> - Creates detailed report for &lt;Charname&gt;<br>(C&P (w/out space between % and t) to create macro:<br><font color=#88ff00>/macro detail /v dd_detail % t</font>)<br>\">" + FULLNAME + " - Commands</a>";
		/// <summary>
		/// Each report is HTML_HEAD + body + HTML_TAIL; the head opens a text link and the tail
		/// closes it with the %TITLE% text as the link label.
		/// </summary>
		private string               HTML_HEAD       = "<a href=\"text://";
		/// <summary>
		/// globalSort and teamSort hold the clicked list column minus 2, so 0 (TOTAL_SORT) means
		/// the damage-sum column. drawDiagram passes the value to getDOT and getDOTMinMax to choose
		/// the series.
		/// </summary>
		private const byte           TOTAL_SORT      = 0;
		private byte                 globalSort      = TOTAL_SORT;
		private byte                 teamSort        = TOTAL_SORT;
		/// <summary>
		/// These equal the indexes of the first two tabs and are compared with
		/// tabControl.SelectedIndex.
		/// </summary>
		private readonly byte        GLOBAL_VIEW     = 0;
		private readonly byte        TEAM_VIEW       = 1;
		private readonly string      BTN_TXT_PAUSE   = "Pause";
		private readonly string      BTN_TXT_CONT    = "Continue";
		private readonly Color     BTN_COLOR_PAUSE = Color.LightGreen;
		private readonly Color     BTN_COLOR_CONT  = Color.LightCoral;
		private readonly Color     COLOR_DEL_ITEM  = Color.Red;
		/// <summary>
		/// DoUpdate increments diagramTick once per update, and drawDiagrams sets it back to 0.
		/// Starting at 5 makes the first update draw. After that the tick runs 1,2,3,4,5, so the
		/// diagram is redrawn and saveDOT sampled every fifth update. A column click also resets
		/// the tick and so delays the next sample.
		/// </summary>
		private int                  diagramUpdateSecs = 5;
		private int                  diagramTick       = 5;
		/// <summary>
		/// Shared by every diagram paint instead of being created per paint.
		/// </summary>
		private Brush                blackBrush        = new SolidBrush(Color.Black);
		private Pen                  blackPen          = new Pen(Color.Black, 1);
		// Column 5 is the respawn order that the constructor sorts the kill list in.
		private int lastLVKillsSortColumn = 5;
		/// <summary>
		/// %TITLE% is replaced per report before saving; the part after it names the tool in the
		/// chat output.
		/// </summary>
		private string               HTML_TAIL       = "<br><br><a href='chatcmd:///start http://ddtools.example'>" + FULLNAME + " v" + VERSION + "</a>\">%TITLE%</a> created with " + SHORTNAME;
		/// <summary>
		/// Holds only the latest match made in doUpdateLoot.
		/// </summary>
		private Match                lootRE;
		private readonly string      ChatHTMLHead    = "<html><body bgcolor=#000000 text=#ffffff link=#0000ff><font size=2>";
		private readonly string      ChatHTMLTail    = "</font></body></html>";
		/// <summary>
		/// Per-channel chat text, created on first use by getChatContent; chatChanged marks
		/// channels whose text has not yet been copied to the chat box.
		/// </summary>
		private Dictionary<string, StringBuilder> chatContent;
		private Dictionary<string, bool> chatChanged;
		/// <summary>
		/// "" means no channel is selected, and DoUpdate then skips the chat refresh.
		/// </summary>
		private string               currentChannel  = "";
		private AudioPlayer          respawnSound;
		/// <summary>
		/// Appended to scriptPath; like saveScript, this expects scriptPath to end with a path
		/// separator.
		/// </summary>
		private const string         RESPAWN_SOUND_FILE = "../cd_image/sound/sfx/player/atrox_male_military_inc_01.wav";

		public MainForm() {
			InitializeComponent();
			// The chat tab is taken out of the tab control, but its controls still exist and
			// doUpdateChat still collects text into them.
			tabControl.TabPages.Remove(tabPageChat);
			this.Text = FULLNAME + " v" + VERSION;
			chatContent = new Dictionary<string,StringBuilder>();
			chatChanged = new Dictionary<string, bool>();
			newCharDlg   = new NewCharDlg();
			settingsDlg  = new SettingsDlg();
			helpDlg      = new HelpDlg();
			btnPause.BackColor = BTN_COLOR_PAUSE;
			// The root is level 0, team members are its children (level 1) and pets their children
			// (level 2); the drag, select and remove handlers depend on these levels.
			treeViewTeam.Nodes.Add("Your Team");
			lastDragHoverNode = treeViewTeam.Nodes[0];
			treeViewTeam.ExpandAll();
			// The combo must be filled before the saved character is selected. Setting
			// SelectedItem raises comChars_SelectedIndexChanged, which runs resetForm and creates
			// data and the reader. The form is not visible yet, so no delete-log prompt appears.
			updateCharCombo();
			AODD.Properties.Settings settings = new AODD.Properties.Settings();
			currentChar = settings.LastChar;
			if( currentChar != null ) {
				comChars.SelectedItem = currentChar;
			}
			scriptPath = settings.ScriptPath;
			createStandardScripts();
			autoAssignPets = settings.AutoAssignPets;
			playRespawnSound = settings.RespawnSound;
			respawnSoundSec  = settings.RespawnSoundSec;
			respawnSound     = new AudioPlayer(scriptPath + RESPAWN_SOUND_FILE);
			// Column 2 is the damage sum or healed amount, so these lists start sorted by that
			// value, largest first.
			listViewGlobal.ListViewItemSorter    = new ListViewComparer( 2, SortOrder.Descending);
			listViewTeam.ListViewItemSorter      = new ListViewComparer( 2, SortOrder.Descending);
			listViewGotHealth.ListViewItemSorter = new ListViewComparer( 2, SortOrder.Descending);
			listViewIHealed.ListViewItemSorter   = new ListViewComparer( 2, SortOrder.Descending);
			// Column 6 holds the full respawn timestamp as yyyy-MM-dd HH:mm:ss. Untimed rows carry
			// a far-future placeholder, so ascending order puts the soonest respawn first.
			listViewKills.ListViewItemSorter     = new ListViewComparer( 6, SortOrder.Ascending);
			checkNewPetCallback   = new CheckNewPetCallback(this.doCheckNewPet);
			vicinityCommandCallback = new VicinityCommandCallback( doVicinityCommand );
			updateLootCallback      = new UpdateLootCallback(doUpdateLoot);
			updateChatCallback      = new UpdateChatCallback(doUpdateChat);
			updateKillsCallback     = new UpdateKillsCallback(doUpdateKills);
			updateCallback = new UpdateCallback(DoUpdate);
			// Created here but started in MainForm_Shown, when the window handle that Invoke needs
			// exists.
			updateThread = new Thread(new ThreadStart(updateRunner));
		}

		/// <summary>
		/// The help script is rewritten on every call. The status chain (status calls gstat, which
		/// calls dstat) is written only when dd/status is missing, so the timestamps the report
		/// buttons write survive a restart or a settings change.
		/// </summary>
		private void createStandardScripts() {
			saveScript("help",DDD_HELP);
			FileInfo f = new FileInfo(scriptPath + "dd/status");
			if(!f.Exists) {
				saveScript("status","/dd/gstat");
				saveScript("gstat","/text Global scripts have not yet been created.\n/dd/dstat");
				saveScript("dstat","/text Detail scripts have not yet been created.");
			}
		}

		/// <summary>
		/// Starts the update loop, then restores the saved window position, which raises Move
		/// events that MainForm_Move skips.
		/// </summary>
		private void MainForm_Shown( object sender, EventArgs e ) {
			updateThread.Start();
			AODD.Properties.Settings settings = new AODD.Properties.Settings();
			this.Location = new Point(settings.PosX,settings.PosY);
			if(settings.CheckForUpdate) {
				UpdateChecker updateChecker = new UpdateChecker();
				updateChecker.check(VERSION);
			}
		}
		/// <summary>
		/// Each appSettings key is a character name; its value is the log file path that resetForm
		/// and deleteLog read through AppSettings.getSetting.
		/// </summary>
		private void updateCharCombo() {
			KeyValueConfigurationCollection appSettings = AppSettings.getSettings();
			comChars.Items.Clear();
			foreach(string key in appSettings.AllKeys) {
				comChars.Items.Add(key);
			}
		}
		/// <summary>
		/// A reset already holding resetLock blocks the switch: the combo is set back to
		/// currentChar. The SelectedIndexChanged that the revert raises lands in the outer else and
		/// only re-arms charSelectEnabled.
		/// </summary>
		private void comChars_SelectedIndexChanged(object sender, EventArgs e) {
			if(charSelectEnabled) {
				if( Monitor.TryEnter(resetLock) ) {
					try {
						// False during construction, so the startup selection never asks about
						// deleting a log.
						if(this.Visible == true) {
							// currentChar still names the previous character here, because
							// resetForm changes it only afterwards; the old character's log is the
							// one offered for deletion.
							deleteLog();
						}
						resetForm();
						AODD.Properties.Settings settings = new AODD.Properties.Settings();
						// Saved after resetForm, so the stored name is the new character, or ""
						// when none is selected.
						settings.LastChar = currentChar;
						settings.Save();
					} finally {
						Monitor.Exit(resetLock);
					}
				} else {
					charSelectEnabled = false;
					comChars.SelectedItem = currentChar;
				}
			} else {
				charSelectEnabled = true;
			}
		}

		/// <summary>
		/// Exposes the checkbox state to other classes.
		/// </summary>
		public bool ReadLogFromStart {
			get { return cbxReadLogFromStart.Checked; }
		}

		/// <summary>
		/// With a character selected, stops the old reader and replaces all statistics, lists and
		/// trees with empty ones for that character. Without one, sets currentChar to "" so reports
		/// refuse to run.
		/// </summary>
		private void resetForm() {
			if(comChars.SelectedItem != null) {
				// A reader that does not stop on request is killed before the new one is created,
				// so two readers never feed lines at once.
				if(cfr != null) {
					cfr.stop();
					if(!cfr.Stopped) {
						cfr.kill();
					}
				}
				try {
					// Polls every 500 ms on the UI thread until a running parse() or DoUpdate
					// releases the lock; the window does not respond meanwhile.
					while(!Monitor.TryEnter(dataLock)) {
                        Thread.Sleep(500);
					}
					currentChar = (string)comChars.SelectedItem;
					// A new Data object discards every collected statistic; the pause state
					// carries over to it.
					data        = new Data(this,currentChar);
					data.Paused = paused;
					setStatus("Reset. Char is "+currentChar);
					lstAllChars.Items.Clear();
					listViewGlobal.Items.Clear();
					listViewTeam.Items.Clear();
					listViewGotHealth.Items.Clear();
					listViewIHealed.Items.Clear();
					// The team is emptied and the logging character re-added, so one's own
					// character is always a team member after a reset.
					treeViewTeam.Nodes[0].Nodes.Clear();
					TreeNode cn = new TreeNode(currentChar);
					cn.Name = currentChar;
					treeViewTeam.Nodes[0].Nodes.Add(cn);
					treeViewTeam.Sort();
					treeViewTeam.ExpandAll();
					richTextBoxDetails.Text = "Please select a damagedealer.";
					// The kill text comes from the new, empty Data object, not a fixed string.
					richTextBoxKills.Text = data.getKillStatistic();
					listViewChat.Items.Clear();
					chatContent.Clear();
					chatChanged.Clear();
					currentChannel = "";
					webBrowserChat.DocumentText = "";
					webBrowserChat.Update();
					treeViewLoot.Nodes.Clear();
					listViewKills.Items.Clear();
					tabControl.SelectedIndex = GLOBAL_VIEW;
					// The new reader is created once the form state is cleared, because its message
					// about a log that cannot be opened repaints the window. dataLock is still
					// held, so any line it delivers waits in parse().
					cfr = new ContinousFileReader(AppSettings.getSetting(currentChar),this);
				} finally {
					Monitor.Exit(dataLock);
				}
				// Runs after the lock is released, because DoUpdate acquires dataLock itself with
				// TryEnter.
				DoUpdate();
			} else {
				setStatus("No Char selected.");
				currentChar = "";
			}
		}

		/// <summary>
		/// Invoke blocks until DoUpdate finishes on the UI thread, so updates never overlap and
		/// come one second plus the update's own time apart.
		/// </summary>
		private void updateRunner() {
			try {
				while(running) {
					this.Invoke(this.updateCallback);
					Thread.Sleep(1000);
				}
			} catch(Exception closed) {
				// After exit() the form may be gone while Invoke still waits on it.
				if(running) {
					throw closed;
				}
			}
		}

		/// <summary>
		/// Holds only the mask from the most recent suspendRedraw call; resumeRedraw writes that
		/// value back to whatever control it is given.
		/// </summary>
		private IntPtr eventMask= IntPtr.Zero;

		/// <summary>
		/// WM_SETREDRAW with 0 stops the control from painting until resumeRedraw is called.
		/// </summary>
		private void suspendRedraw(Control control) {
			SendMessage(control.Handle, WM_SETREDRAW, 0, IntPtr.Zero);
			eventMask = SendMessage(control.Handle, EM_GETEVENTMASK, 0, IntPtr.Zero);
		}

		/// <summary>
		/// Restores the saved event mask, re-enables painting and invalidates the control, because
		/// turning redraw back on does not repaint by itself.
		/// </summary>
		private void resumeRedraw(Control control) {
			SendMessage(control.Handle, EM_SETEVENTMASK, 0, eventMask);
			SendMessage(control.Handle, WM_SETREDRAW, 1, IntPtr.Zero);
			control.Invalidate();
		}
        
		/// <summary>
		/// One refresh tick: updates the clock, refreshes all statistics views under dataLock when
		/// not paused, then checks the respawn timers even while paused.
		/// </summary>
		private void DoUpdate() {
			curTimeToolStripMenuItem.Text = "Current time: " + DateTime.Now.ToString("HH:mm:ss");
			if(!paused && data != null) {
				// TryEnter keeps the UI thread from waiting on a long parse; a busy lock skips
				// this tick's statistics and is counted in lockErrorCount.
				if( Monitor.TryEnter(dataLock) ) {
					lockErrorCount = 0;
					updateCount++;
					try { 
						// Both the redraw message and BeginUpdate are applied so that adding,
						// sorting and renumbering rows repaints once at the end.
						suspendRedraw(listViewGlobal);
						suspendRedraw(listViewTeam);
						suspendRedraw(listViewGotHealth);
						suspendRedraw(listViewIHealed);
						lstAllChars.BeginUpdate();
						listViewGlobal.BeginUpdate();
						listViewTeam.BeginUpdate();
						listViewGotHealth.BeginUpdate();
						listViewIHealed.BeginUpdate();
						// Computed once per tick so every heal row's percentage uses the same
						// total.
						int                    totalHeal = data.getTotalHeal();
						string[]               item;
						foreach(Character c in data.getChars()) {
							c.checkTime();
							// Only on diagram ticks, so diagram samples are taken every fifth
							// update.
							if(diagramTick == diagramUpdateSecs) {
								c.saveDOT();
							}
							// Non-pet characters go into the character list and the global
							// ranking; a character also appears in the team list only while its
							// name is a child of the team root.
							if( !c.IsPet ) {
								c.updatePets();
								if(!lstAllChars.Items.Contains(c)) {
									lstAllChars.Items.Add(c);
								}
								// The entry's columns follow the list view: 0 name (row key), 1
								// rank, 2 sum, 3 per-minute active, 4 per-minute total, 5 last
								// change.
								item = c.getListEntry();
								updateListViewItemTotalDmg(listViewGlobal, item, 5);
								if( treeViewTeam.Nodes[0].Nodes.ContainsKey(c.Name) ) {
									updateListViewItemTotalDmg(listViewTeam, item, 5);
								}
							} else {
								// A pet with a master is dropped from the character list and the
								// global ranking; its figures remain reachable through its master.
								if( lstAllChars.Items.Contains(c) && c.PetMaster != null ) {
									lstAllChars.Items.Remove(c);
								}
								if(listViewGlobal.Items.ContainsKey(c.Name) && c.PetMaster != null) {
									listViewGlobal.Items[c.Name].Remove();
								}
							}
							// Null when the character has no heal figures of that kind, so only
							// characters with heal data get a row.
							item = c.getListEntryGH(totalHeal);
							if(item != null) {
								updateListViewItem(listViewGotHealth, item, 5);
							}
							item = c.getListEntryIH();
							if(item != null) {
								updateListViewItem(listViewIHealed, item, 3);
							}
						}
						// Self-heal and drain-heal rows are built by Data itself, not by any
						// Character.
						item = data.getSelfHealStr();
						if(item != null) {
							updateListViewItem(listViewGotHealth,item,5);
						}
						item = data.getDrainHealStr();
						if(item != null) {
							updateListViewItem(listViewGotHealth,item,5);
						}
						// The TOTAL row shows 100 % of the same total. createHealListStatistic
						// skips it and subtracts one from every rank, which assumes it sorts to
						// rank 1.
						if(totalHeal > 0) {
							updateListViewItem(listViewGotHealth,
								new string[]{"TOTAL","0", totalHeal.ToString("#,##0"),
									"100.0 %","---",data.LastChange.ToString()},5);
						}
						// Ranks depend on the sorted index, so updatePositions must run after
						// Sort.
						listViewGlobal.Sort();
						listViewTeam.Sort();
						listViewGotHealth.Sort();
						listViewIHealed.Sort();
						updatePositions(listViewGlobal);
						updatePositions(listViewTeam);
						updatePositions(listViewGotHealth);
						updatePositions(listViewIHealed);
						lstAllChars.EndUpdate();
						listViewGlobal.EndUpdate();
						listViewTeam.EndUpdate();
						listViewGotHealth.EndUpdate();
						listViewIHealed.EndUpdate();
						resumeRedraw(listViewGlobal);
						resumeRedraw(listViewTeam);
						resumeRedraw(listViewGotHealth);
						resumeRedraw(listViewIHealed);
						updateInfo();
						if(diagramTick == diagramUpdateSecs) {
							drawDiagrams();
						}
						diagramTick++;
						// The kill summary text is rebuilt from Data on every tick.
						richTextBoxKills.Text = data.getKillStatistic();
						setStatus(data.getParseStatistic());
						lblTotalTime.Text = Data.getTotalTime();
					} catch(Exception) {
					} finally {
						Monitor.Exit(dataLock);
					}
					// Runs after the lock is released because updateWebBrowserChat takes dataLock
					// itself. currentChannel always comes from a list item that getChatContent
					// created together with its chatChanged entry.
					if( currentChannel != "" && chatChanged[currentChannel]) {
						updateWebBrowserChat();
					}
				} else {
					lockErrorCount++;
					updateCount = 0;
				}
			}
			// Column 7 is "x" while a row's alert is armed, and column 6 is the full respawn
			// timestamp.
			if(playRespawnSound) { 
				foreach( ListViewItem lvi in listViewKills.Items ) {
					if(lvi.SubItems[7].Text == "x") {
						// Both sides use the yyyy-MM-dd HH:mm:ss format, so string order equals
						// time order. With respawnSoundSec 60 and a respawn at 12:30:00, the check
						// passes from 12:29:00 on. Clearing the "x" makes each armed timer play
						// the sound once.
						if(lvi.SubItems[6].Text.CompareTo(DateTime.Now.AddSeconds(respawnSoundSec).ToString("yyyy-MM-dd HH:mm:ss")) <= 0 ) {
							lvi.SubItems[7].Text = "";
							respawnSound.play();
						}
					}
				}
			}
		}
        
		/// <summary>
		/// Rows are keyed by entry[0]. A new row is added whole. An existing row is rewritten from
		/// column 2 on only when its last-change column differs, so unchanged rows cost nothing and
		/// column 1 (rank) is left to updatePositions.
		/// </summary>
		private void updateListViewItem(ListView lv, string[] entry, int lastChangeIdx) {
			if( !lv.Items.ContainsKey(entry[0]) ) {
				lv.Items.Add( new ListViewItem(entry) ).Name = entry[0];
			} else if(lv.Items[entry[0]].SubItems[lastChangeIdx].Text != entry[lastChangeIdx]) {
				for(int i = 2; i<entry.Length;i++) {
					lv.Items[entry[0]].SubItems[i].Text = entry[i];
				}
			}
		}

		/// <summary>
		/// Same as updateListViewItem, except that unchanged rows still get column 4. That column
		/// is damage per minute over total time and keeps changing as time passes without new
		/// damage.
		/// </summary>
		private void updateListViewItemTotalDmg(ListView lv, string[] entry, int lastChangeIdx) {
			if( !lv.Items.ContainsKey(entry[0]) ) {
				lv.Items.Add( new ListViewItem(entry) ).Name = entry[0];
			} else if(lv.Items[entry[0]].SubItems[lastChangeIdx].Text != entry[lastChangeIdx]) {
				for(int i = 2; i<entry.Length;i++) {
					lv.Items[entry[0]].SubItems[i].Text = entry[i];
				}
			} else {
				// Column 4 alone is refreshed when nothing else changed.
				lv.Items[entry[0]].SubItems[4].Text = entry[4];
			}
		}
		
		/// <summary>
		/// Copies the current channel's buffer into richTextBoxChat. If the lock is busy,
		/// chatChanged stays true and the next DoUpdate tick retries.
		/// </summary>
		private void updateWebBrowserChat() {
			if( Monitor.TryEnter(dataLock) ) {
				lockErrorCount = 0;
				updateCount++;
				try {
					richTextBoxChat.Text = getChatContent(currentChannel).ToString();
					richTextBoxChat.Invalidate();
					chatChanged[currentChannel] = false;
				} catch(Exception) {
				} finally {
					Monitor.Exit(dataLock);
				}
			}
		}

		/// <summary>
		/// Blocks until dataLock is free, so lines arriving during an update or reset wait here. It
		/// relies on data having been created by resetForm first.
		/// </summary>
		public void parse(string line) {
			lock(dataLock) {
				data.parse(line);
			}
		}		

		private void setStatus(string text) {
			statusLabel.Text = text;
		}
		
		/// <summary>
		/// The first close request is cancelled and handed to exit(). exit() sets callExit before
		/// Application.Exit, so the FormClosing that follows passes through.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
			if(!callExit) {
				e.Cancel = true;
				exit();
			}
		}

		/// <summary>
		/// Order matters: stop the reader, end the update loop, then offer the log deletion and
		/// exit. Errors along the way are ignored so Application.Exit is always reached.
		/// </summary>
		private void exit() {
			try {
				if(cfr != null) {
					cfr.stop();
				}
				running = false;
				// The runner may be waiting in Invoke on this very thread, which cannot serve it
				// while joining, so the wait is capped at two seconds.
				updateThread.Join(2000);
				callExit = true;
				deleteLog();
			} catch(Exception) {
			}
			Application.Exit();
		}

		/// <summary>
		/// DeleteLog 0 never clears the log, 2 clears it without asking, and any other positive
		/// value asks first. Clearing means overwriting the file with empty text, and write errors
		/// are ignored.
		/// </summary>
		private void deleteLog() {
			AODD.Properties.Settings settings = new AODD.Properties.Settings();
			if(settings.DeleteLog > 0) {
				if(currentChar != null && currentChar != "") {
					if(settings.DeleteLog == 2 || MessageBox.Show(currentChar+": Delete logfile?","DoomDump",
						    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
						try {
							File.WriteAllText(AppSettings.getSetting(currentChar),"");
						} catch {}
					}
				}
			}
		}
		
		/// <summary>
		/// Rank is the row's index plus one after sorting. Only rows whose rank changed are
		/// rewritten and recoloured, so an unchanged order causes no repaint.
		/// </summary>
		private void updatePositions(ListView view) {
			int pos = 0;
			foreach(ListViewItem lvi in view.Items) {
				pos = lvi.Index + 1;
				if(pos.ToString() != lvi.SubItems[1].Text) {
					lvi.SubItems[1].Text = pos.ToString();
					lvi.ForeColor = getColor(pos);
				}
			}
		}

		/// <summary>
		/// Rank 1 to 10 each get their own colour and every lower rank is black. drawDiagram uses
		/// the same colours, so a diagram line matches its row.
		/// </summary>
		private Color getColor(int pos) {
			switch(pos) {
				case 1:  return Color.Crimson;
				case 2:  return Color.DodgerBlue;
				case 3:  return Color.Goldenrod;
				case 4:  return Color.DarkOrchid;
				case 5:  return Color.Coral;
				case 6:  return Color.ForestGreen;
				case 7:  return Color.DarkBlue;
				case 8:  return Color.DarkRed;
				case 9:  return Color.DarkCyan;
				case 10: return Color.Gray;
				default: return Color.Black;
			}
		}

		/// <summary>
		/// A click during a running reset is ignored.
		/// </summary>
		private void btnReset_Click(object sender, EventArgs e) {
			if( Monitor.TryEnter(resetLock) ) {
				try {
					resetForm();
				} finally {
					Monitor.Exit(resetLock);
				}
			}
		}
		
		private void lstAllChars_SelectedIndexChanged(object sender, EventArgs e) {
			updateInfo();
		}

		/// <summary>
		/// Shows full statistics for the character picked in the character list or, failing that,
		/// for a member or pet in the team tree; with neither selected the text stays as it is.
		/// </summary>
		private void updateInfo() {
			suspendRedraw(richTextBoxDetails);
			if(lstAllChars.SelectedIndex > -1) {
				Character info = (Character)lstAllChars.SelectedItem;
				richTextBoxDetails.Text = info.getFullStatistic(currentChar);
				// The bar's range is the number of lines that do not fit. With 120 lines, a
				// 533-pixel box and a 13-pixel font, 41 lines fit and the maximum is 79. The
				// scroll handler is then called to keep the current position after the text
				// changes.
				vScrollBarDetail.Maximum = Math.Max(0, richTextBoxDetails.Lines.Count() - (richTextBoxDetails.Height / richTextBoxDetails.Font.Height));
				vScrollBarDetail_Scroll(null,null);
			} else if( treeViewTeam.SelectedNode != null && treeViewTeam.SelectedNode.Level > 0 ) {
				Character info = data.getCharNull(treeViewTeam.SelectedNode.Name);
				richTextBoxDetails.Text = info.getFullStatistic(currentChar);
				vScrollBarDetail.Maximum = Math.Max(0, richTextBoxDetails.Lines.Count() - (richTextBoxDetails.Height / richTextBoxDetails.Font.Height));
				vScrollBarDetail_Scroll(null,null);
			}
			resumeRedraw(richTextBoxDetails);
		}
		public bool AutoAssignPets {
			get { return autoAssignPets; }
		}

		/// <summary>
		/// gdt and td hold only the first page (maxFiles 1). gd and hd have no page limit (maxFiles
		/// 0), but every fifth page asks the user to type the next command instead of chaining. The
		/// method also writes the kill, kill detail and both loot reports, then stamps gstat.
		/// </summary>
		private void buttonGlobalRanking_Click(object sender, EventArgs e) {
			if(currentChar != null && currentChar != "") {
				createDmgListStatistic(listViewGlobal,"Global Damage","gdt",1);
				createDmgListStatistic(listViewGlobal,"Global Damage","gd",0);
				createDmgListStatistic(listViewTeam,"Team Damage","td",1);
				createHealListStatistic(listViewGotHealth,"Heal Dump for "+currentChar,"hdt",1);
				createHealListStatistic(listViewGotHealth,"Heal Dump for "+currentChar,"hd",0);
				saveScript("ks",(HTML_HEAD+data.getKillStatistic()+HTML_TAIL.Replace("%TITLE%","Kill statistics for "+currentChar)).Replace("\n","<br>"));
				createKillStatisticDetail();
				createLootScript(true,false);
				createLootScript(false,false);
				saveScript("gstat","/text Global scripts created: "+DateTime.Now.ToString() + "\n/dd/dstat");
			} else {
				MessageBox.Show("No character for logging selected.");
			}
		}
		
		/// <summary>
		/// Writes the detail scripts for the character selected in the list or, failing that, in
		/// the team tree.
		/// </summary>
		private void btnDetailReport_Click(object sender, EventArgs e) {
			Character c = (Character)lstAllChars.SelectedItem;
			if(c == null && treeViewTeam.SelectedNode != null) {
				c = data.getCharNull(treeViewTeam.SelectedNode.Name);
			} 
			if(c != null) {
				saveScript("sum",(HTML_HEAD+c.getHeader()+c.getSummaryStatistic(Character.HIT)+HTML_TAIL.Replace("%TITLE%","Damage Summary for "+c.Name)).Replace("\n","<br>"));
				// Each detail part ends by calling the previously written one. Running /dd/det
				// shows the summary, then weapon, nanobot and pet details 1.5 s apart, and parts
				// with empty text are left out of the chain.
				string next = "";
				string tpl = c.getPetStatistic();
				if(tpl != "") {
					saveScript("detailpets",(HTML_HEAD+c.getHeader()+tpl+HTML_TAIL.Replace("%TITLE%","Details for "+c.Name+" - Pets")).Replace("\n","<br>")+next);
					next = "\n/delay 1500\n/dd/detailpets";
				}
				tpl = c.getNanoStatistic(Character.HIT);
				if(tpl != "") {
					saveScript("detailnano",(HTML_HEAD+c.getHeader()+tpl+HTML_TAIL.Replace("%TITLE%","Details for "+c.Name+" - Nanobots")).Replace("\n","<br>")+next);
					next = "\n/delay 1500\n/dd/detailnano";
				}
				tpl = c.getWeaponStatistic(Character.HIT);
				if(tpl != "") {
					saveScript("detailwpn",(HTML_HEAD+c.getHeader()+tpl+HTML_TAIL.Replace("%TITLE%","Details for "+c.Name+" - Weapon")).Replace("\n","<br>")+next);
					next = "\n/delay 1500\n/dd/detailwpn";
				}
				saveScript("det",(HTML_HEAD+c.getHeader()+c.getSummaryStatistic(Character.HIT)+HTML_TAIL.Replace("%TITLE%","Details for "+c.Name+" - Summary")).Replace("\n","<br>") + next);
				// HIT gives the character's own misses, GOT_HIT the hits the character avoided.
				saveScript("miss",(HTML_HEAD+c.getHeader()+c.getMissStatistic(Character.HIT, currentChar)+HTML_TAIL.Replace("%TITLE%","Details for "+c.Name+" - Misses")).Replace("\n","<br>"));
				saveScript("avoid",(HTML_HEAD+c.getHeader()+c.getMissStatistic(Character.GOT_HIT, currentChar)+HTML_TAIL.Replace("%TITLE%","Details for "+c.Name+" - Avoided hits")).Replace("\n","<br>"));
				// Writes all four one-player loot variants: plain, with deleted items, with QLs,
				// and with both.
				createLootDetailScript(true,false);
				createLootDetailScript(false,false);
				createLootDetailScript(false,true);
				createLootDetailScript(true,true);
				saveScript("dstat","/text Detail scripts created: "+DateTime.Now.ToString());
			} else {
				MessageBox.Show("No character in damage dealer or team window selected.");
			}
		}

		/// <summary>
		/// Does nothing without a script path. Files go to scriptPath + "dd\" + name, so scriptPath
		/// must end with a separator. Text is written in ISO-8859-1 and write errors are ignored.
		/// </summary>
		public void saveScript(string name,string text) {
			if(scriptPath == null || scriptPath.Trim() == "") {
				return;
			}
			try {
				File.WriteAllText(scriptPath+"dd\\"+name,text,Encoding.GetEncoding("iso-8859-1"));
			} catch(Exception) {
			}
		}

		/// <summary>
		/// Column 0 sorts by name ascending and keeps the diagram on totals. Column 1 (rank) is
		/// ignored. Columns 2 and up sort descending and switch the diagram to series column-2.
		/// Assigning a sorter re-sorts the list, so ranks are renumbered and the diagram redrawn
		/// right after.
		/// </summary>
		private void listViewGlobal_ColumnClick(object sender, ColumnClickEventArgs e) {
			if(e.Column == 0) {
				listViewGlobal.ListViewItemSorter    = new ListViewComparer(e.Column, SortOrder.Ascending);
				globalSort = TOTAL_SORT;
			} else if( e.Column > 1 ) {
				listViewGlobal.ListViewItemSorter    = new ListViewComparer(e.Column, SortOrder.Descending);
				globalSort = (byte)(e.Column - 2);
			}
			updatePositions(listViewGlobal);
			drawDiagrams();
		}

		/// <summary>
		/// Same as the global handler, but it also sets Sorting on the team list.
		/// </summary>
		private void listViewTeam_ColumnClick(object sender, ColumnClickEventArgs e) {
			if(e.Column == 0) {
				listViewTeam.Sorting = SortOrder.Ascending;
				listViewTeam.ListViewItemSorter      = new ListViewComparer(e.Column, SortOrder.Ascending);
				teamSort = TOTAL_SORT;
			} else if( e.Column > 1 ) {
				listViewTeam.Sorting = SortOrder.Descending;
				listViewTeam.ListViewItemSorter      = new ListViewComparer(e.Column, SortOrder.Descending);
				teamSort = (byte)(e.Column - 2);
			}
			updatePositions(listViewTeam);
			drawDiagrams();
		}

		/// <summary>
		/// Only the name column and the healed column change the sort; other clicks just renumber.
		/// </summary>
		private void listViewGotHealth_ColumnClick(object sender, ColumnClickEventArgs e) {
			if(e.Column == 0) {
				listViewGotHealth.ListViewItemSorter = new ListViewComparer(e.Column, SortOrder.Ascending);
			} else if( e.Column == 2 ) {
				listViewGotHealth.ListViewItemSorter = new ListViewComparer(e.Column, SortOrder.Descending);
			}
			updatePositions(listViewGotHealth);
		}

		private void lstAllChars_DoubleClick(object sender, EventArgs e) {
			this.btnAddToTeam_Click(null,null);
		}

		/// <summary>
		/// The tree node's Name is the character name, which DoUpdate and the remove and drag
		/// handlers look up. Existing pets are added as child nodes, and DoUpdate runs at once so
		/// the team list fills without waiting for the next tick.
		/// </summary>
		private void btnAddToTeam_Click(object sender, EventArgs e) {
			if(lstAllChars.SelectedItem != null) {
				if(!treeViewTeam.Nodes[0].Nodes.ContainsKey(lstAllChars.SelectedItem.ToString())) {
					Character c = (Character)lstAllChars.SelectedItem;
					TreeNode n = new TreeNode(c.Name);
					n.Name = c.Name;
					treeViewTeam.Nodes[0].Nodes.Add(n);
					if(c.HasPets) {
						foreach(Character pet in c.getPets()) {
							TreeNode pn = new TreeNode(pet.Name);
							pn.Name = pet.Name;
							n.Nodes.Add(pn);
						}
					}
					treeViewTeam.Sort();
					treeViewTeam.ExpandAll();
					DoUpdate();
				}
				lstAllChars.Focus();
			}
		}

		private void treeViewTeam_DoubleClick(object sender, EventArgs e) {
			btnRemFromTeam_Click(null,null);
		}

		/// <summary>
		/// Works only on member and pet nodes. A pet is detached from its master on both sides
		/// before the node goes, and its row leaves the team list immediately.
		/// </summary>
		private void btnRemFromTeam_Click(object sender, EventArgs e) {
			if(treeViewTeam.SelectedNode != null) {
				if(treeViewTeam.SelectedNode.Level > 0) {
					Character c = data.getCharNull(treeViewTeam.SelectedNode.Name);
					if(c.IsPet) {
						c.PetMaster.removePet(c);
						c.PetMaster.updatePets();
						c.PetMaster = null;
					}
					c.updatePets();
					listViewTeam.Items.RemoveByKey(c.Name);
					treeViewTeam.SelectedNode.Remove();
					DoUpdate();
					treeViewTeam.Focus();
				}
			}
		}

		/// <summary>
		/// Clearing the team selection lets updateInfo and the detail report fall back to the list
		/// selection; treeViewTeam_Click does the reverse.
		/// </summary>
		private void lstAllChars_Click(object sender, EventArgs e) {
			treeViewTeam.SelectedNode = null;
		}
		
		/// <summary>
		/// Invoke blocks the caller until the team tree has been updated on the UI thread.
		/// </summary>
		public void checkNewPet(Character master, Character pet) {
			this.Invoke(checkNewPetCallback, master,pet);
		}

		/// <summary>
		/// Acts only when the master is in the team. The pet's node is added if missing, then
		/// removed again if the pet has no master, so a masterless pet ends up without a node.
		/// </summary>
		public void doCheckNewPet(Character master, Character pet) {
			if( treeViewTeam.Nodes[0].Nodes.ContainsKey(master.Name) ) {
				TreeNode nMaster = treeViewTeam.Nodes[0].Nodes[master.Name];
				if(!nMaster.Nodes.ContainsKey(pet.Name)) {
					TreeNode n = new TreeNode(pet.Name);
					n.Name = pet.Name;
					nMaster.Nodes.Add(n);
				}
				if( nMaster.Nodes.ContainsKey(pet.Name) && pet.PetMaster == null ) {
					nMaster.Nodes[pet.Name].Remove();
				}
			}
			treeViewTeam.Sort();
			treeViewTeam.ExpandAll();
		}
		
		/// <summary>
		/// Splits the list into pages. Each row is built in sbe; when adding it would bring the
		/// page to 1000 characters (tplSize estimates the head, tail and title), the page is saved
		/// as filename+idx and the row opens the next page after the kept header. Rows 1-2 fitting
		/// and row 3 overflowing gives page 1 titled (1-2), and row 3 starts page 2 with from = 3.
		/// </summary>
		private void createDmgListStatistic(ListView view, string description, string filename, int maxFiles) {
			StringBuilder sb  = new StringBuilder();
			StringBuilder sbe = new StringBuilder();
			sb.Append(description).Append(" registered in ").Append(Data.getTotalTime()).Append("<br><br>(Rank. Name - <font color=#40ff40>Totaldamage</font> - Damage per min active/total)").Append("<br><br>");
			int header = sb.Length;
			int from = 1;
			int to   = from;
			int idx  = 1;
			int tplSize = HTML_HEAD.Length + HTML_TAIL.Length + description.Length + 20;
			foreach(ListViewItem lvi in view.Items) {
				sbe.Length = 0;
				sbe.Append(lvi.SubItems[1].Text).Append(". ");
				// Names longer than 15 characters are cut to 15 and marked with "...".
				if(lvi.SubItems[0].Text.Length > 15) {
					sbe.Append(lvi.SubItems[0].Text.Substring(0,15)+"...");
				} else {
					sbe.Append(lvi.SubItems[0].Text);
				}
				sbe.Append(" - <font color=#40ff40>").Append(lvi.SubItems[2].Text).Append("</font> - ")
				   .Append(lvi.SubItems[3].Text).Append(" / ").Append(lvi.SubItems[4].Text).Append("<br>");
				if(sb.Length + tplSize + sbe.Length >= 1000) {
					// When the page limit is reached, the remaining rows are dropped; the page
					// built so far is still saved below as the last one.
					if(maxFiles > 0 && idx == maxFiles) {
						break;
					}
					// Every fifth page stops and tells the user to type the next command; the
					// others call it after 2.5 s.
					if(idx % 5 == 0) {
						saveScript(filename+idx,
							HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%",description+" ("+from+"-"+(--to)+")")
					    	+"\n/delay 1000\n/text To continue type: /dd/"+filename+(++idx));
					} else {
						saveScript(filename+idx,
							HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%",description+" ("+from+"-"+(--to)+")")
					    	+"\n/delay 2500\n/dd/"+filename+(++idx));
					}
					from = to + 1;
					to++;
					sb.Length = header;
					sb.Append(sbe.ToString());
				} else {
					sb.Append(sbe.ToString());
				}
				to++;
			}
			// The last page ends without a call, and the plain filename script always starts at
			// page 1.
			saveScript(filename+idx,
				HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%",description+" ("+from+"-"+(--to)+")"));
			saveScript(filename,
				"/dd/"+filename+"1");
		}

		/// <summary>
		/// Same paging as createDmgListStatistic for heal rows. It skips the TOTAL row, subtracts
		/// one from each rank to make up for it, and shortens the self-heal label.
		/// </summary>
		private void createHealListStatistic(ListView view, string description, string filename, int maxFiles) {
			StringBuilder sb  = new StringBuilder();
			StringBuilder sbe = new StringBuilder();
			sb.Append(description).Append(" registered in ").Append(Data.getTotalTime()).Append("<br><br>(Rank. Name - <font color=#40ff40>Healed</font> - % of Total Heal / % Overheal)").Append("<br><br>");
			int header = sb.Length;
			int from = 1;
			int to   = from;
			int idx  = 1;
			int tplSize = HTML_HEAD.Length + HTML_TAIL.Length + description.Length + 20;
			foreach(ListViewItem lvi in view.Items) {
				if(lvi.SubItems[0].Text != "TOTAL") {
					sbe.Length = 0;
					sbe.Append(Convert.ToInt32(lvi.SubItems[1].Text.PadLeft(2,' '))-1).Append(". ");
					if(lvi.SubItems[0].Text == "Self healed (HD/Nano)") {
						sbe.Append("Self healed");
					} else if(lvi.SubItems[0].Text.Length > 15) {
						sbe.Append(lvi.SubItems[0].Text.Substring(0,15)+"...");
					} else {
						sbe.Append(lvi.SubItems[0].Text);
					}
					sbe.Append(" - <font color=#40ff40>").Append(lvi.SubItems[2].Text).Append("</font> - ")
					   .Append(lvi.SubItems[3].Text).Append(" / ").Append(lvi.SubItems[4].Text).Append("<br>");
					if(sb.Length + tplSize + sbe.Length >= 1000) {
						if(maxFiles > 0 && idx == maxFiles) {
							break;
						}
						if(idx % 5 == 0) {
							saveScript(filename+idx,
								HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%",description+" ("+from+"-"+(--to)+")")
						    	+"\n/delay 1000\n/text To continue type: /dd/"+filename+(++idx));
						} else {
							saveScript(filename+idx,
								HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%",description+" ("+from+"-"+(--to)+")")
						    	+"\n/delay 2500\n/dd/"+filename+(++idx));
						}
						from = to + 1;
						to++;
						sb.Length = header;
						sb.Append(sbe.ToString());
					} else {
						sb.Append(sbe.ToString());
					}
					to++;
				}
			}
			saveScript(filename+idx,
				HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%",description+" ("+from+"-"+(--to)+")"));
			saveScript(filename,
				"/dd/"+filename+"1");
		}
		
		/// <summary>
		/// Temporarily sorts the kill list by kill count, descending, pages the "name (kills)"
		/// lines under a 1000-character limit and adds the unknown-kill count as the last line. It
		/// then restores the sort the user last chose.
		/// </summary>
		public void createKillStatisticDetail() {
			StringBuilder sb  = new StringBuilder();
			StringBuilder sbe = new StringBuilder();
			sb.Append("Detailed kill statistics: Mob name (# of kills)").Append("<br><br>");
			SortLVKills(1);
			int header = sb.Length;
			int idx  = 1;
			int tplSize = HTML_HEAD.Length + HTML_TAIL.Length + 70;
			foreach(ListViewItem lvi in listViewKills.Items) {
				sbe.Length = 0;
				sbe.Append(lvi.SubItems[0].Text).Append(" (").Append(lvi.SubItems[1].Text).Append(")<br>");
				if(sb.Length + tplSize + sbe.Length >= 1000) {
					if(idx % 5 == 0) {
						saveScript("ksdet"+idx,
							HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%","Detailed kill statistics for "+currentChar+" ("+idx+")")
					    	+"\n/delay 1000\n/text To continue type: /dd/ksdet"+(++idx));
					} else {
						saveScript("ksdet"+idx,
							HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%","Detailed kill statistics for "+currentChar+" ("+idx+")")
					    	+"\n/delay 2500\n/dd/ksdet"+(++idx));
					}
					sb.Length = header;
					sb.Append(sbe.ToString());
				} else {
					sb.Append(sbe.ToString());
				}
			}
			// The unknown-kill line goes through the same size check, so it may open a page of its
			// own.
			if(data.UnknownKills > 0) {
				sbe.Length = 0;
				sbe.Append("<br>Unknown kills (").Append(data.UnknownKills).Append(")");
				if(sb.Length + tplSize + sbe.Length >= 1000) {
					if(idx % 5 == 0) {
						saveScript("ksdet"+idx,
							HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%","Detailed kill statistics for "+currentChar+" ("+idx+")")
					    	+"\n/delay 1000\n/text To continue type: /dd/ksdet"+(++idx));
					} else {
						saveScript("ksdet"+idx,
							HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%","Detailed kill statistics for "+currentChar+" ("+idx+")")
					    	+"\n/delay 2500\n/dd/ksdet"+(++idx));
					}
					sb.Length = header;
					sb.Append(sbe.ToString());
				} else {
					sb.Append(sbe.ToString());
				}
			}
			saveScript("ksdet"+idx,
				HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%","Detailed kill statistics for "+currentChar+" ("+idx+")"));
			saveScript("ksdet","/dd/ksdet1");
			SortLVKills(this.lastLVKillsSortColumn);
		}

		private void treeViewTeam_Click(object sender, EventArgs e) {
			lstAllChars.SelectedIndex = -1;
		}

		/// <summary>
		/// The root cannot be dragged. The dragged node becomes lastDragHoverNode until DragOver
		/// moves the highlight.
		/// </summary>
		private void treeViewTeam_ItemDrag(object sender, ItemDragEventArgs e) {
			lastDragHoverNode = (TreeNode)e.Item;
			if(lastDragHoverNode.Level > 0) {
				treeViewTeam.DoDragDrop(new DataObject("TeamTreeNode",e.Item), DragDropEffects.Move);
			}
		}

		/// <summary>
		/// The drop target is the last node highlighted in DragOver, not the point of release. Only
		/// the root or a member accepts a drop, and characters that have pets cannot be moved.
		/// </summary>
		private void treeViewTeam_DragDrop(object sender, DragEventArgs e) {
			lastDragHoverNode.BackColor = System.Drawing.Color.Empty;
			if(lastDragHoverNode.Level < 2) {
				TreeNode n = (TreeNode)e.Data.GetData("TeamTreeNode");
				Character c = data.getCharNull(n.Name);
				if(lastDragHoverNode != n && c != null && !c.HasPets) {
					n.Remove();
					lastDragHoverNode.Nodes.Add(n);
					// Dropped on the root, the character becomes a member with no master. Dropped
					// on a member, it leaves any old master and becomes that member's pet, and
					// both sides refresh their pet data.
					if(lastDragHoverNode.Level == 0) {
						if(c.IsPet) {
							c.PetMaster.removePet(c);
							c.PetMaster.updatePets();
							c.PetMaster = null;
						}
						c.updatePets();
					} else {
						if(c.IsPet) {
							c.PetMaster.removePet(c);
							c.PetMaster.updatePets();
						}
						c.PetMaster = data.getCharNull(lastDragHoverNode.Name);
						c.PetMaster.addPet(c);
						c.updatePets();
						c.PetMaster.updatePets();
					}
					treeViewTeam.Sort();
					treeViewTeam.ExpandAll();
					DoUpdate();
					lstAllChars.Invalidate();
				}
			}
		}

		/// <summary>
		/// Only drags carrying the "TeamTreeNode" format set by ItemDrag are accepted.
		/// </summary>
		private void treeViewTeam_DragEnter(object sender, DragEventArgs e) {
			if (e.Data.GetDataPresent("TeamTreeNode")) {
				e.Effect = DragDropEffects.Move;
			} else {
				e.Effect = DragDropEffects.None;
			}
		}

		private void treeViewTeam_DragLeave(object sender, EventArgs e) {
			lastDragHoverNode.BackColor = System.Drawing.Color.Empty;
		}

		/// <summary>
		/// GetNodeAt needs client coordinates, so the screen mouse position is converted first.
		/// Moving to a new node clears the old highlight. Off any node the highlight is cleared but
		/// lastDragHoverNode is kept, so a drop there still targets that node.
		/// </summary>
		private void treeViewTeam_DragOver(object sender, DragEventArgs e) {
			TreeNode n = treeViewTeam.GetNodeAt(treeViewTeam.PointToClient(Control.MousePosition));
			if(n != null) {
				n.BackColor = System.Drawing.Color.LightGray;
				if(n != lastDragHoverNode) {
					lastDragHoverNode.BackColor = System.Drawing.Color.Empty;
					lastDragHoverNode = n;
				}
			} else if(n == null) {
				lastDragHoverNode.BackColor = System.Drawing.Color.Empty;
			}
		}

		/// <summary>
		/// Does nothing before the first reset has created data; otherwise it flips the pause
		/// state, the button and data.Paused together.
		/// </summary>
		private void btnPause_Click(object sender, EventArgs e) {
			if(data != null) {
				if(paused) {
					paused = false;
					btnPause.Text = BTN_TXT_PAUSE;
					btnPause.BackColor = BTN_COLOR_PAUSE;
				} else {
					paused = true;
					btnPause.Text = BTN_TXT_CONT;
					btnPause.BackColor = BTN_COLOR_CONT;
				}
				data.Paused = paused;
			}
		}

		/// <summary>
		/// Only member and pet nodes show details; selecting the root changes nothing.
		/// </summary>
		private void treeViewTeam_AfterSelect(object sender, TreeViewEventArgs e) {
			if(treeViewTeam.SelectedNode.Level > 0) {
				this.updateInfo();
			}
		}

		/// <summary>
		/// Reloads the character list and selects the new name, which raises
		/// comChars_SelectedIndexChanged and resets to that character.
		/// </summary>
		private void toolStripMenuItemAddNewChar_Click(object sender, EventArgs e) {
			if(newCharDlg.ShowDialog() == DialogResult.OK) {
				updateCharCombo();
				comChars.SelectedItem = newCharDlg.CharName;
			}
		}

		/// <summary>
		/// Removes the character's appSettings entry from the exe config; the combo box, which reads
		/// the file, then no longer lists it.
		/// </summary>
		private void toolStripMenuItemRemoveCurrentChar_Click(object sender, EventArgs e) {
			Configuration config =
				ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

			config.AppSettings.Settings.Remove(this.currentChar);
			config.Save(ConfigurationSaveMode.Modified);
			// Without refreshing the section, the next read through AppSettings.getSettings could
			// return the cached list that still holds the character.
			ConfigurationManager.RefreshSection("appSettings");
			updateCharCombo();
		}

		/// <summary>
		/// Re-reads the cached settings, rebuilds the sound player for a possibly new script path
		/// and writes the standard scripts there.
		/// </summary>
		private void toolStripMenuItemSettings_Click(object sender, EventArgs e) {
			if(settingsDlg.ShowDialog() == DialogResult.OK) {
				AODD.Properties.Settings settings = new AODD.Properties.Settings();
				scriptPath = settings.ScriptPath;
				autoAssignPets = settings.AutoAssignPets;
				playRespawnSound = settings.RespawnSound;
				respawnSoundSec = settings.RespawnSoundSec;
				respawnSound = new AudioPlayer(scriptPath + RESPAWN_SOUND_FILE);
				createStandardScripts();
			}
		}

		private void toolStripMenuItemExit_Click(object sender, EventArgs e) {
			exit();
		}

		private void helpToolStripMenuItem_Click(object sender, EventArgs e) {
			helpDlg.ShowDialog();
		}

		/// <summary>
		/// Only the panel on the visible tab is repainted; the tick reset starts the next
		/// five-update wait either way.
		/// </summary>
		private void drawDiagrams() {
			if(tabControl.SelectedIndex == GLOBAL_VIEW) {
				panelDiagramGlobal.Invalidate();
			} else if(tabControl.SelectedIndex == TEAM_VIEW) {
				panelDiagramTeam.Invalidate();
			}
			diagramTick = 0;
		}
		
		private void panelDiagramGlobal_Paint(object sender, PaintEventArgs e) {
			drawDiagram(GLOBAL_VIEW,e.Graphics);
		}

		private void panelDiagramTeam_Paint(object sender, PaintEventArgs e) {
			drawDiagram(TEAM_VIEW,e.Graphics);
		}

		/// <summary>
		/// Plots the stored per-character series for the first ten rows of the list. MAX and MIN
		/// set the vertical scale, and the horizontal axis has Character.MAX_DOT_POS sample slots.
		/// </summary>
		private void drawDiagram(byte type, Graphics g) {
			ListView view;
			byte sortType;
			if(type == GLOBAL_VIEW) {
				view = listViewGlobal;
				sortType = globalSort;
			} else if(type == TEAM_VIEW) {
				view = listViewTeam;
				sortType = teamSort;
			} else return;
			if(view.Items.Count == 0) return;
			// r is the index of the last plotted row: 9 with ten or more rows, 0 with one.
			int r = Math.Min(view.Items.Count, 10) - 1;
			int h;
			// The first row's maximum and the r-th row's minimum give the initial bounds. In the
			// TOTAL_SORT case every plotted row is then scanned to widen them.
			Character c = data.getCharNull(view.Items[0].SubItems[0].Text);
			int MAX = c.getDOTMinMax(sortType)[1];
			if(r > 0) {
				c = data.getCharNull(view.Items[r].SubItems[0].Text);
			}
			int MIN = c.getDOTMinMax(sortType)[0];
			if(sortType == TOTAL_SORT) {
				int[] res;
				for(int i = 1; i <= r; i++) {
					c = data.getCharNull(view.Items[i].SubItems[0].Text);
					res = c.getDOTMinMax(sortType);
					if(MAX < res[1]) {
						MAX = res[1];
					}
					if(MIN > res[0]) {
						MIN = res[0];
					}
				}
			}
			g.Clear(Color.White);
			float LABEL_WIDTH = g.MeasureString(MAX.ToString("#,##0"),Control.DefaultFont).Width;
			float LABEL_WIDTH_MIN = g.MeasureString(MIN.ToString("#,##0"),Control.DefaultFont).Width;
			float LABEL_HEIGHT = 20;
			// A 20-pixel strip is left for the minimum label, and the plotting width leaves room
			// for the maximum label and 30 pixels of margin.
			float HEIGHT = g.VisibleClipBounds.Height - LABEL_HEIGHT;
			float WIDTH  = g.VisibleClipBounds.Width - 30 - LABEL_WIDTH;
			g.DrawString(MIN.ToString("#,##0"),Control.DefaultFont,blackBrush,10f+LABEL_WIDTH-LABEL_WIDTH_MIN,HEIGHT+5f);
			g.DrawString(MAX.ToString("#,##0"),Control.DefaultFont,blackBrush,10f,5f);
			g.DrawLine(blackPen,15f+LABEL_WIDTH,HEIGHT+10f,15f+LABEL_WIDTH,10f);
			g.DrawLine(blackPen,13f+LABEL_WIDTH,HEIGHT+10,15f+LABEL_WIDTH,HEIGHT+10);
			g.DrawLine(blackPen,13f+LABEL_WIDTH,10f,15f+LABEL_WIDTH,10f);
			float step_w = WIDTH / Character.MAX_DOT_POS;
			// The +1 keeps the division defined when MAX equals MIN. With HEIGHT 158, MAX 1000 and
			// MIN 0, a value of 500 lands about 79 pixels above the baseline.
			float step_h = HEIGHT / (MAX-MIN+1);
			int[] DOT;
			int item, x, y, pos, x_, y_;
			Pen pen;
			// Rows are drawn from rank r up to rank 1, so the leader's line ends up on top.
			for(item = r; item >= 0; item--) {
				pen = new Pen(getColor(item + 1), 1);
				c = data.getCharNull(view.Items[item].SubItems[0].Text);
				DOT = c.getDOT(sortType, out h);
				// The series is a ring buffer read from index h and wrapping around, so the sample
				// at h is plotted at the left edge.
				x_ = DOT[h % Character.MAX_DOT_POS] - MIN;
				x = 0;
				y_ = (int)(HEIGHT-step_h*x_);
				for(pos = 1; pos < Character.MAX_DOT_POS; pos++) {
					int index = (h + pos) % Character.MAX_DOT_POS;
					y = DOT[index] - MIN;
					int X  = (int)(step_w * pos);
					int Y  = (int)(HEIGHT - (step_h * y));
					g.DrawLine(pen, x + 20 + LABEL_WIDTH, y_ + 10, X + 20 + LABEL_WIDTH, Y + 10);
					x = X; y_ = Y;
				}
				pen.Dispose();
			}
		}

		/// <summary>
		/// Scrolls the read-only details box so the line at the bar's value is on top.
		/// </summary>
		private void vScrollBarDetail_Scroll(object sender, ScrollEventArgs e) {
			int firstLine = richTextBoxDetails.GetFirstCharIndexFromLine(vScrollBarDetail.Value);
			// The index is -1 when the bar's value lies past the last line, and the view is then
			// left alone.
			if(firstLine >= 0) {
				richTextBoxDetails.SelectionStart = firstLine;
				richTextBoxDetails.SelectionLength = 1;
				richTextBoxDetails.ScrollToCaret();
			}
		}

		/// <summary>
		/// Invoke blocks the caller until the loot tree is updated on the UI thread.
		/// </summary>
		public void updateLoot(string charName, string item, string ql, bool deleted) {
			this.Invoke(updateLootCallback, charName,item,ql,deleted);
		}

		/// <summary>
		/// The tree runs character, then an optional " Deleted" branch, then item, then QL. Counts
		/// live only in the node texts and are parsed back with regular expressions. The first drop
		/// of an item at QL 100 creates "item (0 x)" and "QL 100 - 1 x", and the item count is then
		/// raised to 1.
		/// </summary>
		public void doUpdateLoot(string charName, string item, string ql, bool deleted) {
			TreeNode rootNode = null;
			TreeNode charNode = treeViewLoot.Nodes[charName];
			if(charNode == null) {
				charNode      = treeViewLoot.Nodes.Add(charName);
				charNode.Name = charName;
				charNode.Expand();
				rootNode      = charNode;
			}
			if(deleted) {
				// " Deleted", with its leading space, is the key the loot scripts look for and
				// skip.
				TreeNode deletedNode = charNode.Nodes[" Deleted"];
				if(deletedNode == null) {
					deletedNode = charNode.Nodes.Add(" Deleted");
					deletedNode.Name = " Deleted";
					deletedNode.ForeColor = COLOR_DEL_ITEM;
				}
				charNode = deletedNode;
			}
			TreeNode itemNode = charNode.Nodes[item];
			if(itemNode == null) {
				itemNode = charNode.Nodes.Add(item +" (0 x)");
				itemNode.Name = item;
				if(deleted) {
					itemNode.ForeColor = COLOR_DEL_ITEM;
				}
			}
			TreeNode qlNode = itemNode.Nodes[ql];
			int nr;
			if(qlNode == null) {
				qlNode = itemNode.Nodes.Add("QL "+ql+" - 1 x");
				qlNode.Name = ql;
			} else {
				// Reads the count after " - " at the end of the QL text and rewrites the text with
				// that count plus one.
				lootRE = Regex.Match(qlNode.Text,@"^[\x20\S]*? - (\d+) x$");
				if(lootRE.Success) {
					nr = Convert.ToInt16(lootRE.Groups[1].ToString()) + 1;
					qlNode.Text = "QL "+ql+" - "+nr+" x";
				}
			}
			// The item count goes up on every drop, whatever the QL, so it equals the sum of its
			// QL counts.
			lootRE = Regex.Match(itemNode.Text,@"^[\x20\S]*? \((\d+) x\)$");
			if(lootRE.Success) {
				nr = Convert.ToInt16(lootRE.Groups[1].ToString()) + 1;
				itemNode.Text = item+" ("+nr+" x)";
			}
			treeViewLoot.Sort();
			// A character node added in this call is expanded again after the sort.
			if(rootNode != null) {
				rootNode.Expand();

			}
		}

		/// <summary>
		/// A character node keeps itself expanded and toggles its item nodes. If it is collapsed
		/// when the handler runs and its first item is expanded, all items collapse; otherwise all
		/// expand. Deeper nodes keep the state they have when the handler runs.
		/// </summary>
		private void treeViewLoot_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
			if(e.Node.Level == 0) {
				if(e.Node.IsExpanded) {
					e.Node.Expand();
				} else if(e.Node.Nodes[0].IsExpanded) {
					foreach(TreeNode n in e.Node.Nodes) {
						n.Collapse();
					}
					e.Node.Expand();
				} else {
					foreach(TreeNode n in e.Node.Nodes) {
						n.Expand();
					}
					e.Node.Expand();
				}
			} else {
				if(e.Node.IsExpanded) {
					e.Node.Expand();
				} else {
					e.Node.Collapse();
				}
			}
		}

		/// <summary>
		/// Pages every character's item lines, or only their deleted branches, under a
		/// 1000-character limit. The file name gains "_del" when deleted items are shown.
		/// </summary>
		private void createLootScript(bool showDeleted, bool showQLs) {
			StringBuilder sb  = new StringBuilder();
			StringBuilder sbe = new StringBuilder();
			string filename = "loot"+(showDeleted || showQLs ? "_" : "")+(showDeleted?"del":"")+(showQLs?"ql":"");
			string description = "Loot ";
			if(showDeleted) {
				description = "Deleted Loot ";
				sb.Append("Deleted loot:<br><br>");
			} else {
				sb.Append("Registered loot:<br><br>");
			}
			int header = sb.Length;
			int idx  = 1;
			int tplSize = HTML_HEAD.Length + HTML_TAIL.Length + 25;
			bool first;
			TreeNode node;
			foreach(TreeNode n in treeViewLoot.Nodes) {
				sbe.Length = 0;
				// The character heading sits in sbe with its first item line. A character with no
				// deleted branch in deleted mode is left out, because sbe is cleared for the next
				// character.
				sbe.Append("<font color=#40ff40>").Append(n.Text).Append("</font><br>");
				first = true;
				node = n;
				if(showDeleted) {
					sbe.Append("<font color=#ff4040>");
					node = n.Nodes[" Deleted"];
				}
				if(node != null) {
					foreach(TreeNode itemNode in node.Nodes) {
						if(itemNode.Text != " Deleted") {
							sbe.Append(" - ").Append(itemNode.Text).Append("<br>");
						}
						// Before a deleted page is saved, the red font tag is closed. When the
						// break falls after the character's first item, the heading and font tag
						// are repeated at the top of the next page.
						if(sb.Length + tplSize + sbe.Length >= 1000) {
							if(showDeleted) {
								sb.Append("</font>");
							}
							if(idx % 5 == 0) {
								saveScript(filename+idx,
									HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%",description+" ("+idx+")")
							    	+"\n/delay 1000\n/text To continue type: /dd/"+filename+(++idx));
							} else {
								saveScript(filename+idx,
									HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%",description+" ("+idx+")")
							    	+"\n/delay 2500\n/dd/"+filename+(++idx));
							}
							sb.Length = header;
							if(!first) {
								sb.Append("<font color=#40ff40>").Append(n.Text).Append("</font><br>");
								if(showDeleted) {
									sb.Append("<font color=#ff4040>");
								}
							}
							sb.Append(sbe.ToString());
						} else {
							sb.Append(sbe.ToString());
						}
						sbe.Length = 0;
						first = false;
					}
				}
			}
			saveScript(filename+idx,
				HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%",description+" ("+idx+")"));
			saveScript(filename,
				"/dd/"+filename+"1");
		}

		/// <summary>
		/// Same as createLootScript, but for the selected character only, optionally with one line
		/// per QL under each item. QL lines page at 800 characters, leaving room below the 1000
		/// limit checked after each item. Without a selected character nothing is written and the
		/// previous files remain.
		/// </summary>
		private void createLootDetailScript(bool showDeleted, bool showQLs) {
			Character cSelect = (Character)lstAllChars.SelectedItem;
			if(cSelect == null && treeViewTeam.SelectedNode != null) {
				cSelect = data.getCharNull(treeViewTeam.SelectedNode.Name);
			} 
			if(cSelect != null) {
				StringBuilder sb  = new StringBuilder();
				StringBuilder sbe = new StringBuilder();
				string filename = "lootone"+(showDeleted || showQLs ? "_" : "")+(showDeleted?"del":"")+(showQLs?"ql":"");
				string description = "Loot ";
				if(showDeleted) {
					description = "Deleted Loot ";
					sb.Append("Deleted loot:<br><br>");
				} else {
					sb.Append("Registered loot:<br><br>");
				}
				int header = sb.Length;
				int idx  = 1;
				int tplSize = HTML_HEAD.Length + HTML_TAIL.Length + 25;
				bool first;
				TreeNode node;
				TreeNode n = treeViewLoot.Nodes[cSelect.Name];
				if(n != null) {
					sbe.Length = 0;
					sbe.Append("<font color=#40ff40>").Append(n.Text).Append("</font><br>");
					first = true;
					node = n;
					if(showDeleted) {
						sbe.Append("<font color=#ff4040>");
						node = n.Nodes[" Deleted"];
					}
					if(node != null) {
						foreach(TreeNode itemNode in node.Nodes) {
							if(itemNode.Text != " Deleted") {
								sbe.Append(" - ").Append(itemNode.Text).Append("<br>");
								if(showQLs) {
									foreach(TreeNode qlNode in itemNode.Nodes) {
										sbe.Append("   - ").Append(qlNode.Text).Append("<br>");
										if(sb.Length + tplSize + sbe.Length >= 800) {
											if(showDeleted) {
												sb.Append("</font>");
											}
											if(idx % 5 == 0) {
												saveScript(filename+idx,
													HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%",description+" ("+idx+")")
											    			+"\n/delay 1000\n/text To continue type: /dd/"+filename+(++idx));
											} else {
												saveScript(filename+idx,
													HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%",description+" ("+idx+")")	
											    			+"\n/delay 2500\n/dd/"+filename+(++idx));
											}
											sb.Length = header;
											if(!first) {
												sb.Append("<font color=#40ff40>").Append(n.Text).Append("</font><br>");
												if(showDeleted) {
													sb.Append("<font color=#ff4040>");
												}
												// A break inside an item's QL lines repeats that
												// item's line on the new page before its remaining
												// QL lines.
												if(sbe.ToString().StartsWith("   - QL")) {
													sb.Append(" - ").Append(itemNode.Text).Append("<br>");
												}
											}
											sb.Append(sbe.ToString());														
										} else {
											sb.Append(sbe.ToString());
										}
										sbe.Length = 0;
										first = false;
									}
								}
							}
							if(sb.Length + tplSize + sbe.Length >= 1000) {
								if(showDeleted) {
									sb.Append("</font>");
								}
								if(idx % 5 == 0) {
									saveScript(filename+idx,
										HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%",description+" ("+idx+")")
								    		+"\n/delay 1000\n/text To continue type: /dd/"+filename+(++idx));
								} else {
									saveScript(filename+idx,
										HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%",description+" ("+idx+")")
								    		+"\n/delay 2500\n/dd/"+filename+(++idx));
								}
								sb.Length = header;
								if(!first) {
									sb.Append("<font color=#40ff40>").Append(n.Text).Append("</font><br>");
									if(showDeleted) {
										sb.Append("<font color=#ff4040>");
									}
								}
								sb.Append(sbe.ToString());
							} else {
								sb.Append(sbe.ToString());
							}
							sbe.Length = 0;
							first = false;
						}
					}
				}
				saveScript(filename+idx,
					HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%",description+" ("+idx+")"));
				saveScript(filename,
					"/dd/"+filename+"1");
			}
		}

		/// <summary>
		/// Invoke blocks the caller until the text is stored on the UI thread.
		/// </summary>
		public void updateChat(string channel, string user, string time, string text) {
			this.Invoke(updateChatCallback, channel, user, time, text);
		}
		/// <summary>
		/// Appends "[day.month.year hour:minute] user: text" to the channel's buffer, with no user
		/// part when user is empty, strips markup and flags the channel for the next refresh.
		/// </summary>
		public void doUpdateChat(string channel, string user, string time, string text) {
			DateTime timeStamp = data.parseTimeStamp(time);
			StringBuilder sb = getChatContent(channel);
			sb.Append("[").Append(timeStamp.ToString("dd.MM.yyyy HH:mm")).Append("] ");
			if(user != "") {
				sb.Append(user).Append(": ");
			}
			sb.Append(removeTags(text)).Append("\n");
			chatChanged[channel] = true;
		}

		/// <summary>
		/// Keeps only text outside angle brackets, counting nesting depth so a "&lt;" inside a tag
		/// is not mistaken for its end. "a&lt;b&gt;c&lt;i&gt;d&lt;/i&gt;" becomes "acd". Text after
		/// a "&lt;" that is never closed is dropped.
		/// </summary>
		private string removeTags(string text) {
			int start = text.IndexOf("<");
			if(start < 0) {
				return text;
			}
			StringBuilder res = new StringBuilder();
			res.Append(text.Substring(0,start));
			int s = text.IndexOf("<",start+1);
			int e = text.IndexOf(">",start+1);
			int open = 1;
			while(s > -1 || e > -1 ) {
				if(e == -1) {
					break;
				}
				if(s == -1 || s > e) {
					open--;
					if(open == 0) {
						if(s > -1) {
							res.Append(text.Substring(e+1,s-e-1));
						} else {
							res.Append(text.Substring(e+1));
						}
					}
					e = text.IndexOf(">",e+1);
				} else if(s < e) {
					open++;
					s = text.IndexOf("<",s+1);
				}
			}
			return res.ToString();
		}

		private string removeLinks(string text) {
			int start = text.IndexOf("<a");
			int end   = 0;
			int s     = text.IndexOf("<",start+2);
			int e     = text.IndexOf(">",start+2);
			if(start < 0) {
				return text;
			}
			StringBuilder res = new StringBuilder();
			res.Append(text.Substring(0,start));
			int open = 1;
			while(start > -1) {
				if(s < e) {
					open++;
					s = text.IndexOf("<",s+1);
				} else {
					open--;
					if(open == 0) {	
						end = text.IndexOf("</a>",e+1);
						res.Append("<u>").Append(text.Substring(e+1,end-e-1)).Append("</u>");
						start = text.IndexOf("<a",end+4);
						if(start > -1) {
							res.Append(text.Substring(end+4,start-end-4));
							open++;
							s = text.IndexOf("<",start+2);
							e = text.IndexOf(">",start+2);
						} else {
							res.Append(text.Substring(end+4));
						}
					} else {
						e = text.IndexOf(">",e+1);
					}
				}
			}
			return res.ToString();
		}

		/// <summary>
		/// The first call for a channel also adds its list item and marks it changed, so a new
		/// channel appears in the list before it is ever selected.
		/// </summary>
		private StringBuilder getChatContent(string channel) {
			if(chatContent.ContainsKey(channel)) {
				return chatContent[channel];
			} else {
				ListViewItem lvi = new ListViewItem(channel);
				lvi.Name = channel;
				listViewChat.Items.Add(lvi);
				StringBuilder res = new StringBuilder();
				chatContent.Add(channel,res);
				chatChanged.Add(channel,true);
				return res;
			}
		}

		/// <summary>
		/// The selected channel is shown in red and copied into the chat box at once. When nothing
		/// is selected, the previous channel turns black and the refresh stops.
		/// </summary>
		private void listViewChat_SelectedIndexChanged(object sender, EventArgs e) {
			if(listViewChat.SelectedItems.Count > 0) {
				currentChannel = listViewChat.SelectedItems[0].Text;
				listViewChat.SelectedItems[0].ForeColor = Color.Red;
				updateWebBrowserChat();
			} else {
				listViewChat.Items[currentChannel].ForeColor = Color.Black;
				currentChannel = "";
			}
		}

		/// <summary>
		/// Invoke blocks the caller until the kill list is updated on the UI thread.
		/// </summary>
		public void updateKills( Character c ) {
			this.Invoke(this.updateKillsCallback, c);
		}

		/// <summary>
		/// Kill rows are keyed by mob name. Columns: 0 name, 1 kill count, 2 kill time shown, 3
		/// full kill timestamp, 4 respawn minutes, 5 respawn time shown, 6 full respawn timestamp,
		/// 7 alert flag. Only checked rows have a running timer, and only those get new times and a
		/// new respawn script.
		/// </summary>
		public void doUpdateKills( Character c ) {
			if(listViewKills.Items.ContainsKey(c.Name)) {
				listViewKills.Items[c.Name].SubItems[1].Text = c.KillCount.ToString();
				listViewKills.Items[c.Name].SubItems[3].Text = c.LastKillTime.ToString("yyyy-MM-dd HH:mm:ss");
				if(listViewKills.Items[c.Name].Checked) {
					listViewKills.Items[c.Name].SubItems[2].Text = c.LastKillTime.ToString("HH:mm:ss");
					this.setRespawnTime(listViewKills.Items[c.Name]);
				}
				listViewKills.Sort();
				if(listViewKills.Items[c.Name].Checked) {
					createRespawnScript();
				}
			} else {
				if(c.Name != "") {
					// A new row starts unchecked, with placeholders and a far-future respawn
					// timestamp that sorts last and never trips the sound check in DoUpdate. A
					// kill with an empty name gets no row.
					ListViewItem lvi = new ListViewItem( new string[]{ c.Name, c.KillCount.ToString(), "--:--:--", c.LastKillTime.ToString("yyyy-MM-dd HH:mm:ss"), "", "--:--:--","2200-01-01 00:00:00",""} );
					lvi.Name = c.Name;
					listViewKills.Items.Add(lvi);
				}
			}
		}

		private void listViewKills_ColumnClick(object sender, ColumnClickEventArgs e) {
			this.lastLVKillsSortColumn = e.Column;
			SortLVKills(e.Column);
		}

		/// <summary>
		/// Column 5 is sorted through hidden column 6, so respawns after midnight still sort after
		/// earlier ones. Columns 1 to 4 sort descending, and other columns leave the sorter as it
		/// is.
		/// </summary>
		private void SortLVKills(int column) {
			switch(column) {
				case 0 :
					listViewKills.ListViewItemSorter = new ListViewComparer(column,SortOrder.Ascending);
					break;
				case 5 :
					listViewKills.ListViewItemSorter = new ListViewComparer(6,SortOrder.Ascending);
					break;
				case 1 :
				case 2 :
				case 4 :
				case 3 :
					listViewKills.ListViewItemSorter = new ListViewComparer(column,SortOrder.Descending);
					break;
			}
		}

		/// <summary>
		/// Checking a row asks for the respawn minutes, defaulting to the last value or 30.
		/// Cancelling unchecks the row again, and input that is not a number is swallowed, leaving
		/// the row checked but without a timer. Unchecking resets the shown times and the sort key;
		/// either way the list is re-sorted and the respawn script rewritten.
		/// </summary>
		private void listViewKills_ItemCheck(object sender, ItemCheckEventArgs e) {
			ListViewItem lvi = listViewKills.Items[e.Index];
			if(e.NewValue == CheckState.Checked) {
				// Substring(11) drops the "yyyy-MM-dd " prefix of the full kill timestamp, leaving
				// the time of day.
				lvi.SubItems[2].Text = lvi.SubItems[3].Text.Substring(11);
				string input = AODD.InputBox.Show("Enter minutes until respawn:","Respawn timer",lvi.SubItems[4].Text == "" ? "30" : lvi.SubItems[4].Text);
				try {
					if(input != null) {
						int min = Convert.ToInt16(input);
						lvi.SubItems[4].Text = min.ToString();
						this.setRespawnTime(lvi);
					} else {
						e.NewValue = CheckState.Unchecked;
						// Mono keeps the tick whatever NewValue says, so it is taken back afterwards.
						this.BeginInvoke(new MethodInvoker(delegate { lvi.Checked = false; }));
						lvi.SubItems[2].Text = "--:--:--";
						lvi.SubItems[5].Text = "--:--:--";
					}
				} catch {}
			} else {
				lvi.SubItems[2].Text = "--:--:--";
				lvi.SubItems[5].Text = "--:--:--";
				lvi.SubItems[6].Text = "2200-01-01 00:00:00";
			}
			listViewKills.Sort();
			createRespawnScript();
		}

		/// <summary>
		/// Respawn = kill time + minutes, stored both as shown time and as full timestamp, and the
		/// alert flag is armed. A kill at 14:10:00 with 30 minutes gives 14:40:00. A value that
		/// cannot be parsed leaves the row as it was.
		/// </summary>
		private void setRespawnTime(ListViewItem lvi) {
			try {
				int min = Convert.ToInt16(lvi.SubItems[4].Text);
				DateTime kt = DateTime.Parse(lvi.SubItems[3].Text);
				lvi.SubItems[5].Text = kt.AddMinutes(min).ToString("HH:mm:ss");
				lvi.SubItems[6].Text = kt.AddMinutes(min).ToString("yyyy-MM-dd HH:mm:ss");
				lvi.SubItems[7].Text = "x";
			} catch { }
		}

		/// <summary>
		/// Lists every row with a shown respawn time, in the list's current order, and overwrites
		/// the respawn script.
		/// </summary>
		private void createRespawnScript() {
			StringBuilder sb  = new StringBuilder();
			sb.Append("Expected respawn times of selected mobs:<br><br>");
			foreach(ListViewItem lvi in listViewKills.Items) {
				if(lvi.SubItems[5].Text != "--:--:--") {
					sb.Append(lvi.SubItems[5].Text).Append(" - ").Append(lvi.Name).Append("<br>");
				}
			}
			saveScript("respawn",
				HTML_HEAD+sb.ToString()+HTML_TAIL.Replace("%TITLE%","Respawn times"));
		}

		/// <summary>
		/// Advances a running timer by one more period, counted from the previous respawn rather
		/// than the kill. A respawn at 14:40 with 30 minutes moves to 15:10, and the sound alert is
		/// armed again.
		/// </summary>
		private void skipRespawnToolStripMenuItem_Click(object sender, EventArgs e) {
			if(listViewKills.SelectedItems.Count > 0 && listViewKills.SelectedItems[0].Checked) {
				try {
					ListViewItem lvi = listViewKills.SelectedItems[0];
					int min = Convert.ToInt16(lvi.SubItems[4].Text);
					DateTime kt = DateTime.Parse(lvi.SubItems[6].Text);
					lvi.SubItems[5].Text = kt.AddMinutes(min).ToString("HH:mm:ss");
					lvi.SubItems[6].Text = kt.AddMinutes(min).ToString("yyyy-MM-dd HH:mm:ss");
					lvi.SubItems[7].Text = "x";
					listViewKills.Sort();
					createRespawnScript();
				} catch {}
			}
		}

		/// <summary>
		/// The entered time is combined with today's date, "Now" takes the current time, and the
		/// respawn is recomputed. Input that is not a valid time is ignored.
		/// </summary>
		private void setKillTimeToolStripMenuItem_Click(object sender, EventArgs e) {
			if(listViewKills.SelectedItems.Count > 0 && listViewKills.SelectedItems[0].Checked) {
				try {
					string input = AODD.InputBox.Show("Enter killtime: (hh:mm[:ss] or 'Now')","Respawn timer","Now");
					if(input != null) {
						DateTime kt;
						if(input != "Now") {
							kt = Convert.ToDateTime(input);
						} else {
							kt = DateTime.Now;
						}
						ListViewItem lvi = listViewKills.SelectedItems[0];
						lvi.SubItems[2].Text = kt.ToString("HH:mm:ss");
						lvi.SubItems[3].Text = DateTime.Now.ToString("yyyy-MM-dd") + " " + kt.ToString("HH:mm:ss");
						setRespawnTime(lvi);
						listViewKills.Sort();
						createRespawnScript();
					}
				} catch {}
			}
		}

		/// <summary>
		/// Creates a row for a manual timer with zero kills. Checking it afterwards raises
		/// listViewKills_ItemCheck, which asks for the minutes and starts the timer.
		/// </summary>
		private void newEntryToolStripMenuItem_Click(object sender, EventArgs e) {
			string nameInput = AODD.InputBox.Show("Mob/timer name:","Respawn timer","");
			if(!listViewKills.Items.ContainsKey(nameInput)) {
				string input = AODD.InputBox.Show("Enter killtime: (hh:mm[:ss] or 'Now')","Respawn timer","Now");
				try {
					if(input != null) {
						DateTime kt;
						if(input != "Now") {
							kt = Convert.ToDateTime(input);
						} else {
							kt = DateTime.Now;
						}
						ListViewItem lvi = new ListViewItem(new string[]{ nameInput,"0",
							"--:--:--",DateTime.Now.ToString("yyyy-MM-dd") + " " + kt.ToString("HH:mm:ss"),"",
							"--:--:--","2200-01-01 00:00:00","" });
						lvi.Name = nameInput;
						listViewKills.Items.Add(lvi);
						lvi.Checked = true;
					}				
				} catch {}
			}
		}

		/// <summary>
		/// Only rows with a running timer can be deleted; the respawn script is rewritten without
		/// it.
		/// </summary>
		private void deleteEntryToolStripMenuItem_Click(object sender, EventArgs e) {
			if(listViewKills.SelectedItems.Count > 0 && listViewKills.SelectedItems[0].Checked) {
				listViewKills.SelectedItems[0].Remove();
				createRespawnScript();
			}
		}

		/// <summary>
		/// Invoke blocks the caller until the command has run on the UI thread.
		/// </summary>
		public void handleVicinityCommand(int command, string[] param ) {
			this.Invoke(vicinityCommandCallback, command, param);
		}

		/// <summary>
		/// Runs a chat command as if the matching button were pressed. A detail request selects the
		/// named character in the list first, or overwrites the detail and one-player loot scripts
		/// with a not-found line.
		/// </summary>
		public void doVicinityCommand(int command, string[] param ) {
			int idx;
			switch(command) {
				case VIC_CMD_RANKING:
					buttonGlobalRanking_Click(null,null);
					break;
				case VIC_CMD_DETAILRANKING:
					idx = lstAllChars.FindStringExact(param[0]);
					if(idx != -1) {
						lstAllChars.SelectedIndex = idx;
						btnDetailReport_Click(null,null);
					} else {
						saveScript("sum","Character not found - "+param[0]+" - Summary");
						saveScript("det","Character not found - "+param[0]+" - Details");
						saveScript("miss","Character not found - "+param[0]+" - Misses");
						saveScript("avoid","Character not found - "+param[0]+" - Avoided hits");
						saveScript("lootone","Character not found - "+param[0]+" - Loot");
						saveScript("lootone_del","Character not found - "+param[0]+" - Loot");
						saveScript("lootone_ql","Character not found - "+param[0]+" - Loot");
						saveScript("lootone_delql","Character not found - "+param[0]+" - Loot");
					}
					break;
				case VIC_CMD_PAUSE:
					// Setting the opposite state before the toggle makes pause always end paused
					// and continue always end running, whatever the state was before.
					paused = false;
					btnPause_Click(null,null);
					break;
				case VIC_CMD_CONT:
					paused = true;
					btnPause_Click(null,null);
					break;
				case VIC_CMD_RESET:
					btnReset_Click(null,null);
					break;
			}
		}

		/// <summary>
		/// Saves the window position on every move after the first skipped ones, so the next start
		/// reopens it there.
		/// </summary>
		private void MainForm_Move(object sender, EventArgs e) {
			if(moveDisableCount > 0) {
				moveDisableCount--;
				return;
			}
			AODD.Properties.Settings settings = new AODD.Properties.Settings();
			settings.PosX = Location.X;
			settings.PosY = Location.Y;
			settings.Save();
		}
	}
}
