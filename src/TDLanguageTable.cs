/*
 * Text and constant tables read as key-to-string JSON; Load must run before lookups, and an
 * unknown key throws.
 */
using System.Collections.Generic;

namespace SydaTia.Game
{
	public static class TDLanguageTable
	{
		private static Dictionary<string, string> m_Texts;

		public static void Load()
		{
			m_Texts = TDTableReader.Read<Dictionary<string, string>>("TDLanguage");
		}

		public static string Get(string key)
		{
			return m_Texts[key];
		}

		public static string GetFormat(string key, params object[] args)
		{
			// The args fill the {0}, {1} slots of the looked-up text.
			return string.Format(Get(key), args);
		}
	}

	public enum ConstType
	{
		SOUND_DEFAULT_BUTTON,
		SOUND_HARVEST_CROP,
	}

	public static class TDConstTable
	{
		private static Dictionary<string, string> m_Consts;

		public static void Load()
		{
			m_Consts = TDTableReader.Read<Dictionary<string, string>>("TDConst");
		}

		public static string QueryString(ConstType type)
		{
			// The key is the enum member's name, such as "SOUND_HARVEST_CROP".
			return m_Consts[type.ToString()];
		}
	}
}
