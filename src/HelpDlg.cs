/*
 * Shows a read-only help text that the constructor builds from fixed lines. The text box grows
 * with the window, and the single Close button closes the dialog with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AODD {
	/// <summary>
	/// Shows how to set up the program, the vicinity commands and the chat scripts it writes.
	/// </summary>
	public class HelpDlg : Form {
		public HelpDlg() {
			InitializeComponent();
			// The text can only be set after InitializeComponent has created textBoxHelp. The
			// lines are joined with Environment.NewLine because a multiline TextBox breaks lines
			// at CR LF and not at a bare LF.
			textBoxHelp.Text = string.Join(Environment.NewLine, new string[] {
				MainForm.FULLNAME + " v" + MainForm.VERSION,
				"",
				"Setup:",
				"1. File > Add new char: the character's name and its chat log file.",
				"2. File > Settings: the game's scripts folder, where the chat scripts are written into dd.",
				"3. Choose the character in the Char box; its log is followed from now on (or from its start",
				"   with \"Read log from start\").",
				"4. Press Global Report or, with a damage dealer selected, Detail Report, then run the",
				"   scripts in a chat channel of the game, e.g. /dd/gdt. /dd/help creates macros for all of them.",
				"",
				"Commands to use in the Vicinity channel:",
				"dd_ranking - creates the ranking and global statistic scripts",
				"dd_detail <name> - creates the detail report scripts for <name>",
				"dd_pause - pauses the statistic",
				"dd_cont - continues the statistic",
				"dd_reset - resets the statistic",
				"",
				"Scripts:",
				"/dd/help - this help in the game",
				"/dd/status - creation times of the global and detail reports",
				"/dd/gdt, /dd/gd - global damage (top dealers, all dealers)",
				"/dd/td - team damage",
				"/dd/hdt, /dd/hd - heal dump (top healers, all healers)",
				"/dd/sum, /dd/det - damage summary and details of one dealer",
				"/dd/miss, /dd/avoid - misses and avoided hits of one dealer",
				"/dd/ks, /dd/ksdet - kill statistic and its details",
				"/dd/loot, /dd/loot_del - loot of all players, and deleted loot",
				"/dd/lootone, /dd/lootone_del, /dd/lootone_ql, /dd/lootone_delql - loot of one player",
				"/dd/respawn - expected respawn times of the ticked mobs",
				"/dd/tok - current token chance in a team mission",
				"/dd/mob - mobs still to kill for a mission"});
		}

		/// <summary>
		/// The text box is anchored on all four sides, so it resizes with the form while the Close
		/// button stays in the bottom right corner. No FormBorderStyle is set, so the form keeps
		/// the default sizable border. Close is both AcceptButton and CancelButton, so Enter and
		/// Esc both return DialogResult.OK.
		/// </summary>
		private void InitializeComponent() {
			this.textBoxHelp = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxHelp
			// 
			this.textBoxHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxHelp.Location = new System.Drawing.Point(12, 12);
			this.textBoxHelp.Multiline = true;
			this.textBoxHelp.Name = "textBoxHelp";
			this.textBoxHelp.ReadOnly = true;
			this.textBoxHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxHelp.Size = new System.Drawing.Size(560, 400);
			this.textBoxHelp.TabIndex = 1;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Location = new System.Drawing.Point(497, 420);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 0;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			// 
			// HelpDlg
			// 
			this.AcceptButton = this.btnClose;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(584, 455);
			this.Controls.Add(this.textBoxHelp);
			this.Controls.Add(this.btnClose);
			this.MinimizeBox = false;
			this.Name = "HelpDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Help";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.TextBox textBoxHelp;
		private System.Windows.Forms.Button btnClose;
	}
}
