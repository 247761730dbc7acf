/*
 * Loads the Json/i18n text resource on first access to instance and parses it into dictionaries
 * keyed by language, then by key. GetTranslation returns the text for a language and key, or "@@"
 * plus the key when either one is missing.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx;

namespace SELSAVIO.I18N
{
    public class HardCodeSystem
    {
        private static HardCodeSystem _instance;
        public readonly Dictionary<string, Dictionary<string, string>> stringDic;

        private HardCodeSystem() {
            TextAsset json = Resources.Load<TextAsset>("Json/i18n");
            stringDic = JsonUtil.ToObject<Dictionary<string, Dictionary<string, string>>>(json.text);
        }

        public static HardCodeSystem instance {
            get {
                if (_instance == null) {
                    _instance = new HardCodeSystem();
                }
                return _instance;
            }
        }


        public string GetTranslation(string lang, string Key) {
            if (stringDic.ContainsKey(lang)) {
                Dictionary<string, string> tempDic = stringDic[lang];
                if (tempDic.ContainsKey(Key)) {
                    return tempDic[Key];
                }
            }
            return "@@" + Key;
        }

        public string GetTranslation(string Key) {
            // Uses whatever I18n.lang holds at call time.
            return GetTranslation(I18n.lang, Key);
        }

    }
}
