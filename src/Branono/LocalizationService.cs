/*
 * Picks a locale code from the system language. It loads a compiled catalog of messages from a
 * Resources path and looks up translated strings by key. Get falls back to the key itself, so the
 * service works with no catalog loaded.
 */
using UnityEngine;

namespace Branono
{
	public class LocalizationService : MonoBehaviour
	{

        public LocalizationService ()
		{
            parser = null;
		}




        private MoParser parser;
		/// <summary>
		/// A static field shared by all instances, holding the last GetLocale result. It starts as
		/// "en_US".
		/// </summary>
		private static string locale = "en_US";

		/// <summary>
		/// Return the locale from the System Language using a predefine table.
		/// </summary>
		/// <returns> This depend of the plateform that you will compile, acording to specification on the Unity Documentation.</returns>
		public static string GetLocale()
		{
			// Languages without a case, and Unknown, map to "en_US".
			switch (Application.systemLanguage)
			{

				case SystemLanguage.Chinese:
					locale = "zh_CN";
					break;
				case SystemLanguage.English:
					locale = "en_US";
					break;
				case SystemLanguage.French:
					locale = "fr_FR";
					break;
				case SystemLanguage.German:
					locale = "de_DE";
					break;
				case SystemLanguage.Italian:
					locale = "it_IT";
					break;
				case SystemLanguage.Japanese:
					locale = "ja_JP";
					break;
				case SystemLanguage.Korean:
					locale = "ko_KR";
					break;
				case SystemLanguage.Portuguese:
					locale = "pt_BR";
					break;
				case SystemLanguage.Russian:
					locale = "ru_RU";
					break;
				case SystemLanguage.Spanish:
					locale = "es_ES";
					break;
				case SystemLanguage.Turkish:
					locale = "tr_TR";
					break;
				case SystemLanguage.Unknown:
					locale = "en_US";
					break;
				default:
					locale = "en_US";
					break;

			}

			return locale;
		}

        public void Load(string path)
        {
            this.parser = new MoParser(path);
        }

        public string Get(string key)
        {
			string value = string.Empty;
			// The key is returned in three cases: when Load was never called, when Messages is
			// null because of a missing resource or bad header, and when the key is absent. For
			// example, Get("Play") returns "Play".
			if (this.parser != null && this.parser.Messages != null && this.parser.Messages.TryGetValue(key, out value))
			{
				return value;
			}
			else
			{
				return key;
			}
        }
	}
}
