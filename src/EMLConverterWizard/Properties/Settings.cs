namespace PDFBuddyWizard.Properties
{
	/// <summary>The user settings, as the designer of Settings.settings makes them.</summary>
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		/// <summary>
		/// Synchronized wraps the shared instance so that several threads can use it.
		/// </summary>
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string last_used_directory
		{
			get { return ((string)(this["last_used_directory"])); }
			// A new value is kept only for this run until Save is called on the settings.
			set { this["last_used_directory"] = value; }
		}
	}
}
