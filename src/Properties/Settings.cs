/*
 * Keeps the form's address and port as strings, the two request counters as longs and three
 * checkbox flags. Each setting is user-scoped, with the default shown in its attribute. Values sit
 * in the base class indexer, persist across runs only after Save, and are reread by Reload.
 */
using System.Configuration;

namespace PS3.PROXi.Properties
{
	/// <summary>
	/// The form's user settings, kept between runs by the standard settings provider.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		/// <summary>
		/// Synchronized wraps the single shared instance so that Default can be read and written
		/// from more than one thread.
		/// </summary>
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("127.0.0.1")]
		public string ip
		{
			get { return (string)this["ip"]; }
			set { this["ip"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("80")]
		public string port
		{
			get { return (string)this["port"]; }
			set { this["port"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public long processed
		{
			get { return (long)this["processed"]; }
			set { this["processed"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public long notprossed
		{
			get { return (long)this["notprossed"]; }
			set { this["notprossed"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("False")]
		public bool autoload
		{
			get { return (bool)this["autoload"]; }
			set { this["autoload"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("False")]
		public bool exporttime
		{
			get { return (bool)this["exporttime"]; }
			set { this["exporttime"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool showicon
		{
			get { return (bool)this["showicon"]; }
			set { this["showicon"] = value; }
		}
	}
}
