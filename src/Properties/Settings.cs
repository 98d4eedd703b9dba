using System.Configuration;

namespace AODD.Properties {
	/// <summary>
	/// The user's settings, kept per user by the settings provider. Each new instance reads the
	/// values that were last saved.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase {
		[UserScopedSetting()]
		[DefaultSettingValue("")]
		public string LastChar {
			get { return (string)this["LastChar"]; }
			set { this["LastChar"] = value; }
		}

		/// <summary>
		/// The game's scripts folder with a trailing directory separator; empty writes no script.
		/// </summary>
		[UserScopedSetting()]
		[DefaultSettingValue("")]
		public string ScriptPath {
			get { return (string)this["ScriptPath"]; }
			set { this["ScriptPath"] = value; }
		}

		[UserScopedSetting()]
		[DefaultSettingValue("True")]
		public bool AutoAssignPets {
			get { return (bool)this["AutoAssignPets"]; }
			set { this["AutoAssignPets"] = value; }
		}

		[UserScopedSetting()]
		[DefaultSettingValue("True")]
		public bool RespawnSound {
			get { return (bool)this["RespawnSound"]; }
			set { this["RespawnSound"] = value; }
		}

		[UserScopedSetting()]
		[DefaultSettingValue("60")]
		public int RespawnSoundSec {
			get { return (int)this["RespawnSoundSec"]; }
			set { this["RespawnSoundSec"] = value; }
		}

		[UserScopedSetting()]
		[DefaultSettingValue("100")]
		public int PosX {
			get { return (int)this["PosX"]; }
			set { this["PosX"] = value; }
		}

		[UserScopedSetting()]
		[DefaultSettingValue("100")]
		public int PosY {
			get { return (int)this["PosY"]; }
			set { this["PosY"] = value; }
		}

		[UserScopedSetting()]
		[DefaultSettingValue("True")]
		public bool CheckForUpdate {
			get { return (bool)this["CheckForUpdate"]; }
			set { this["CheckForUpdate"] = value; }
		}

		/// <summary>
		/// 0 keeps the log, 1 asks, 2 empties it without asking.
		/// </summary>
		[UserScopedSetting()]
		[DefaultSettingValue("0")]
		public int DeleteLog {
			get { return (int)this["DeleteLog"]; }
			set { this["DeleteLog"] = value; }
		}

		/// <summary>
		/// Where UpdateChecker reads the newest published version number; set in the program's
		/// config file (applicationSettings).
		/// </summary>
		[ApplicationScopedSetting()]
		[DefaultSettingValue("http://ddtools.example/version")]
		public string UpdateUrl {
			get { return (string)this["UpdateUrl"]; }
		}
	}
}
