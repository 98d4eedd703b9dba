/*
 * Copies the saved user settings into the controls each time the dialog is shown. On OK it
 * normalises the scripts folder, creates its dd subfolder, writes every value back and saves them
 * before closing with OK. Cancel only closes the dialog, since nothing is written before OK. Each
 * step reads through a new Settings object, so the dialog shows the values last saved rather than
 * values edited but never saved.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AODD {
	/// <summary>
	/// Edits the settings that MainForm reloads after OK. It shows the saved values each time it
	/// opens; OK saves them, Cancel changes nothing.
	/// </summary>
	public class SettingsDlg : Form {
		public SettingsDlg() {
			InitializeComponent();
		}

		/// <summary>
		/// DeleteLog must be 0, 1 or 2, the indexes of the three comDeleteLog entries.
		/// RespawnSoundSec must lie between 0 and 3600, the limits of numRespawnSoundSec. The
		/// controls reject a stored value outside these ranges with an exception.
		/// </summary>
		private void SettingsDlg_Shown(object sender, EventArgs e) {
			AODD.Properties.Settings settings = new AODD.Properties.Settings();
			textBoxScriptPath.Text = settings.ScriptPath;
			cbxAutoAssignPets.Checked = settings.AutoAssignPets;
			cbxRespawnSound.Checked = settings.RespawnSound;
			numRespawnSoundSec.Value = settings.RespawnSoundSec;
			comDeleteLog.SelectedIndex = settings.DeleteLog;
			cbxCheckForUpdate.Checked = settings.CheckForUpdate;
		}

		private void btnBrowse_Click(object sender, EventArgs e) {
			folderBrowserDialogScripts.SelectedPath = textBoxScriptPath.Text;
			if(folderBrowserDialogScripts.ShowDialog() == DialogResult.OK) {
				textBoxScriptPath.Text = folderBrowserDialogScripts.SelectedPath;
			}
		}

		/// <summary>
		/// The script path keeps a trailing separator, because the scripts are written to
		/// scriptPath + "dd\" + name; the folder dd is created here, since saveScript creates none.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e) {
			// For example, "C:\Game\scripts" becomes "C:\Game\scripts\" and the folder
			// "C:\Game\scripts\dd" is created. A path that already ends in \ or / is left as it
			// is. An empty path is saved as empty and creates no folder.
			string scriptPath = textBoxScriptPath.Text.Trim();
			if(scriptPath != "" && !scriptPath.EndsWith(Path.DirectorySeparatorChar.ToString())
			   && !scriptPath.EndsWith(Path.AltDirectorySeparatorChar.ToString())) {
				scriptPath += Path.DirectorySeparatorChar;
			}
			if(scriptPath != "") {
				Directory.CreateDirectory(scriptPath + "dd");
			}
			AODD.Properties.Settings settings = new AODD.Properties.Settings();
			settings.ScriptPath = scriptPath;
			settings.AutoAssignPets = cbxAutoAssignPets.Checked;
			settings.RespawnSound = cbxRespawnSound.Checked;
			settings.RespawnSoundSec = (int)numRespawnSoundSec.Value;
			settings.DeleteLog = comDeleteLog.SelectedIndex;
			settings.CheckForUpdate = cbxCheckForUpdate.Checked;
			settings.Save();
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent() {
			this.lblScriptPath = new System.Windows.Forms.Label();
			this.textBoxScriptPath = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.cbxAutoAssignPets = new System.Windows.Forms.CheckBox();
			this.cbxRespawnSound = new System.Windows.Forms.CheckBox();
			this.numRespawnSoundSec = new System.Windows.Forms.NumericUpDown();
			this.lblRespawnSoundSec = new System.Windows.Forms.Label();
			this.lblDeleteLog = new System.Windows.Forms.Label();
			this.comDeleteLog = new System.Windows.Forms.ComboBox();
			this.cbxCheckForUpdate = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.folderBrowserDialogScripts = new System.Windows.Forms.FolderBrowserDialog();
			((System.ComponentModel.ISupportInitialize)(this.numRespawnSoundSec)).BeginInit();
			this.SuspendLayout();
			// 
			// lblScriptPath
			// 
			this.lblScriptPath.AutoSize = true;
			this.lblScriptPath.Location = new System.Drawing.Point(12, 15);
			this.lblScriptPath.Name = "lblScriptPath";
			this.lblScriptPath.TabIndex = 0;
			this.lblScriptPath.Text = "Scripts folder:";
			// 
			// textBoxScriptPath
			// 
			this.textBoxScriptPath.Location = new System.Drawing.Point(110, 12);
			this.textBoxScriptPath.Name = "textBoxScriptPath";
			this.textBoxScriptPath.Size = new System.Drawing.Size(300, 20);
			this.textBoxScriptPath.TabIndex = 1;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(416, 10);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(75, 23);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// cbxAutoAssignPets
			// 
			this.cbxAutoAssignPets.AutoSize = true;
			this.cbxAutoAssignPets.Location = new System.Drawing.Point(15, 44);
			this.cbxAutoAssignPets.Name = "cbxAutoAssignPets";
			this.cbxAutoAssignPets.TabIndex = 3;
			this.cbxAutoAssignPets.Text = "Assign pets to their masters automatically";
			this.cbxAutoAssignPets.UseVisualStyleBackColor = true;
			// 
			// cbxRespawnSound
			// 
			this.cbxRespawnSound.AutoSize = true;
			this.cbxRespawnSound.Location = new System.Drawing.Point(15, 70);
			this.cbxRespawnSound.Name = "cbxRespawnSound";
			this.cbxRespawnSound.TabIndex = 4;
			this.cbxRespawnSound.Text = "Play a sound before a respawn, seconds ahead:";
			this.cbxRespawnSound.UseVisualStyleBackColor = true;
			// 
			// numRespawnSoundSec
			// 
			this.numRespawnSoundSec.Location = new System.Drawing.Point(300, 69);
			this.numRespawnSoundSec.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
			this.numRespawnSoundSec.Name = "numRespawnSoundSec";
			this.numRespawnSoundSec.Size = new System.Drawing.Size(60, 20);
			this.numRespawnSoundSec.TabIndex = 5;
			// 
			// lblRespawnSoundSec
			// 
			this.lblRespawnSoundSec.AutoSize = true;
			this.lblRespawnSoundSec.Location = new System.Drawing.Point(366, 71);
			this.lblRespawnSoundSec.Name = "lblRespawnSoundSec";
			this.lblRespawnSoundSec.TabIndex = 6;
			this.lblRespawnSoundSec.Text = "sec.";
			// 
			// lblDeleteLog
			// 
			this.lblDeleteLog.AutoSize = true;
			this.lblDeleteLog.Location = new System.Drawing.Point(12, 100);
			this.lblDeleteLog.Name = "lblDeleteLog";
			this.lblDeleteLog.TabIndex = 7;
			this.lblDeleteLog.Text = "On char switch and exit:";
			// 
			// comDeleteLog
			// 
			this.comDeleteLog.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comDeleteLog.Items.AddRange(new object[] {
			"Keep the log file",
			"Ask to delete the log file",
			"Delete the log file"});
			this.comDeleteLog.Location = new System.Drawing.Point(160, 97);
			this.comDeleteLog.Name = "comDeleteLog";
			this.comDeleteLog.Size = new System.Drawing.Size(200, 21);
			this.comDeleteLog.TabIndex = 8;
			// 
			// cbxCheckForUpdate
			// 
			this.cbxCheckForUpdate.AutoSize = true;
			this.cbxCheckForUpdate.Location = new System.Drawing.Point(15, 128);
			this.cbxCheckForUpdate.Name = "cbxCheckForUpdate";
			this.cbxCheckForUpdate.TabIndex = 9;
			this.cbxCheckForUpdate.Text = "Check for a new version at start";
			this.cbxCheckForUpdate.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(335, 158);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(416, 158);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// folderBrowserDialogScripts
			// 
			this.folderBrowserDialogScripts.Description = "The game's scripts folder";
			// 
			// SettingsDlg
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(503, 193);
			this.Controls.Add(this.lblScriptPath);
			this.Controls.Add(this.textBoxScriptPath);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.cbxAutoAssignPets);
			this.Controls.Add(this.cbxRespawnSound);
			this.Controls.Add(this.numRespawnSoundSec);
			this.Controls.Add(this.lblRespawnSoundSec);
			this.Controls.Add(this.lblDeleteLog);
			this.Controls.Add(this.comDeleteLog);
			this.Controls.Add(this.cbxCheckForUpdate);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingsDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Settings";
			this.Shown += new System.EventHandler(this.SettingsDlg_Shown);
			((System.ComponentModel.ISupportInitialize)(this.numRespawnSoundSec)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lblScriptPath;
		private System.Windows.Forms.TextBox textBoxScriptPath;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.CheckBox cbxAutoAssignPets;
		private System.Windows.Forms.CheckBox cbxRespawnSound;
		private System.Windows.Forms.NumericUpDown numRespawnSoundSec;
		private System.Windows.Forms.Label lblRespawnSoundSec;
		private System.Windows.Forms.Label lblDeleteLog;
		private System.Windows.Forms.ComboBox comDeleteLog;
		private System.Windows.Forms.CheckBox cbxCheckForUpdate;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogScripts;
	}
}
