using System;
using System.Globalization;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace AODD {
	/// <summary>
	/// Asks the program's web site for the newest published version number (setting UpdateUrl)
	/// and tells the user when it is higher than the running one.
	/// </summary>
	class UpdateChecker {
		/// <summary>
		/// The site is read on a background thread, so the window is not held up. An unreachable
		/// site, or an answer that is no version number, is ignored.
		/// </summary>
		public Thread check(string version) {
			string url = Url;
			Thread checkThread = new Thread(delegate() { compare(url, version); });
			checkThread.IsBackground = true;
			checkThread.Start();
			return checkThread;
		}

		private void compare(string url, string version) {
			try {
				string answer;
				using(WebClient client = new WebClient()) {
					answer = client.DownloadString(url).Trim();
				}
				decimal newest, running;
				if(decimal.TryParse(answer, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out newest)
				   && decimal.TryParse(version, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out running)
				   && newest > running) {
					tell(answer, version);
				}
			} catch(Exception) {
			}
		}

		/// <summary>
		/// Where the number is published: the setting UpdateUrl of the program's config file.
		/// </summary>
		protected virtual string Url {
			get { return new AODD.Properties.Settings().UpdateUrl; }
		}

		protected virtual void tell(string newest, string running) {
			MessageBox.Show("A new version of " + MainForm.FULLNAME + " is available: " + newest + "\nThis is version " + running + ".",
			                MainForm.FULLNAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
