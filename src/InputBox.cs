/*
 * Prompts modally for one line of text through the static Show. Show fills a new dialog, returns
 * the text on OK and null on Cancel or on closing the window, and then disposes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AODD {
	/// <summary>
	/// A small modal prompt for one line of text.
	/// </summary>
	class InputBox : Form {
		private Label   lblPrompt;
		private TextBox textBoxInput;
		private Button  btnOK;
		private Button  btnCancel;

		private InputBox() {
			InitializeComponent();
		}

		/// <summary>
		/// Returns the entered text on OK and null on Cancel.
		/// </summary>
		public static string Show(string prompt, string title, string defaultValue) {
			using(InputBox box = new InputBox()) {
				box.Text              = title;
				box.lblPrompt.Text    = prompt;
				box.textBoxInput.Text = defaultValue;
				return box.ShowDialog() == DialogResult.OK ? box.textBoxInput.Text : null;
			}
		}

		private void InitializeComponent() {
			this.lblPrompt = new System.Windows.Forms.Label();
			this.textBoxInput = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblPrompt
			// 
			this.lblPrompt.AutoSize = true;
			this.lblPrompt.Location = new System.Drawing.Point(12, 12);
			this.lblPrompt.Name = "lblPrompt";
			this.lblPrompt.TabIndex = 0;
			// 
			// textBoxInput
			// 
			this.textBoxInput.Location = new System.Drawing.Point(12, 32);
			this.textBoxInput.Name = "textBoxInput";
			this.textBoxInput.Size = new System.Drawing.Size(270, 20);
			this.textBoxInput.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(126, 64);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(207, 64);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// InputBox
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(294, 99);
			this.Controls.Add(this.lblPrompt);
			this.Controls.Add(this.textBoxInput);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InputBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
