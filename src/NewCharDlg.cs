/*
 * Collects a character name and a log file path and passes the pair to AppSettings.addSetting.
 * When that accepts it, the name is kept for CharName and the dialog closes with OK. The text
 * boxes are emptied on every Shown, so one instance can be shown again and again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AODD {
	/// <summary>
	/// Asks for a character's name and its chat log, and stores the pair in the program's
	/// appSettings. The same instance is shown each time, so it is emptied when shown.
	/// </summary>
	public class NewCharDlg : Form {
		/// <summary>
		/// Starts empty and is only overwritten by a successful OK, so after a Cancel it still
		/// holds the previous name.
		/// </summary>
		private string charName = "";

		public NewCharDlg() {
			InitializeComponent();
		}

		/// <summary>
		/// The name of the character added by the last OK.
		/// </summary>
		public string CharName {
			get { return charName; }
		}

		private void NewCharDlg_Shown(object sender, EventArgs e) {
			textBoxName.Text = "";
			textBoxLogFile.Text = "";
			textBoxName.Focus();
		}

		private void btnBrowse_Click(object sender, EventArgs e) {
			if(openFileDialogLog.ShowDialog() == DialogResult.OK) {
				textBoxLogFile.Text = openFileDialogLog.FileName;
			}
		}

		/// <summary>
		/// The dialog stays open until a new name and a log file are given.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e) {
			// Trimming first means input of only spaces counts as empty. btnOK has no DialogResult
			// of its own, so a warning leaves the dialog open. Only an accepted pair sets
			// DialogResult and closes it.
			string name = textBoxName.Text.Trim();
			string path = textBoxLogFile.Text.Trim();
			if(name == "" || path == "") {
				MessageBox.Show("Please enter a name and a log file.", MainForm.FULLNAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			} else if(!AppSettings.addSetting(name, path)) {
				MessageBox.Show("The character " + name + " exists already.", MainForm.FULLNAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			} else {
				charName = name;
				this.DialogResult = DialogResult.OK;
			}
		}

		private void InitializeComponent() {
			this.lblName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.lblLogFile = new System.Windows.Forms.Label();
			this.textBoxLogFile = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.openFileDialogLog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(12, 15);
			this.lblName.Name = "lblName";
			this.lblName.TabIndex = 0;
			this.lblName.Text = "Character name:";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(110, 12);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(200, 20);
			this.textBoxName.TabIndex = 1;
			// 
			// lblLogFile
			// 
			this.lblLogFile.AutoSize = true;
			this.lblLogFile.Location = new System.Drawing.Point(12, 44);
			this.lblLogFile.Name = "lblLogFile";
			this.lblLogFile.TabIndex = 2;
			this.lblLogFile.Text = "Chat log file:";
			// 
			// textBoxLogFile
			// 
			this.textBoxLogFile.Location = new System.Drawing.Point(110, 41);
			this.textBoxLogFile.Name = "textBoxLogFile";
			this.textBoxLogFile.Size = new System.Drawing.Size(300, 20);
			this.textBoxLogFile.TabIndex = 3;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(416, 39);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(75, 23);
			this.btnBrowse.TabIndex = 4;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(335, 76);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(416, 76);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// openFileDialogLog
			// 
			this.openFileDialogLog.Title = "Chat log file";
			// 
			// NewCharDlg
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(503, 111);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.lblLogFile);
			this.Controls.Add(this.textBoxLogFile);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewCharDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add new char";
			this.Shown += new System.EventHandler(this.NewCharDlg_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Label lblLogFile;
		private System.Windows.Forms.TextBox textBoxLogFile;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.OpenFileDialog openFileDialogLog;
	}
}
