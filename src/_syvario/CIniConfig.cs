/*
 * Wraps a synchronized key-to-value table behind a lazily created shared instance and returns the
 * caller's default for absent keys; destroy drops the instance so the next instance() call starts
 * empty.
 */
using System.Collections;
namespace _syvario
{	
	class CIniConfig
	{
		static CIniConfig _iniConfig;
		private Hashtable IniArray = Hashtable.Synchronized(new Hashtable());

		public static CIniConfig instance()
		{
			if (_iniConfig == null)
			{
				_iniConfig = new CIniConfig();
			}

			return _iniConfig;
		}

		public static void destroy()
		{
			_iniConfig = null;
		}

		~CIniConfig()
		{
			IniArray.Clear();
		}

		bool isValidLine(string line)
		{
			if (string.IsNullOrEmpty(line) || line.StartsWith("//") || line.StartsWith("#"))
				return false;
			return true;
		}

		public int getInt(string key, int defaultValue)
		{
			if (IniArray.ContainsKey(key))
			{
				object value = IniArray[key];
				// An empty stored string yields the default; a non-numeric one makes int.Parse
				// throw FormatException.
				return string.IsNullOrEmpty(value.ToString()) ? defaultValue : int.Parse(value.ToString());
			}
			return defaultValue;
		}

		public string getString(string key, string defaultValue)
		{
			if (IniArray.ContainsKey(key))
			{
				object value = IniArray[key];
				return value.ToString();
			}

			return defaultValue;
		}
	}
}
