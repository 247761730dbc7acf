/*
 * Looks up text by key in the dictionary given to Init or, while none is set and lang is
 * non-empty, in HardCodeSystem for lang. Found text has each #{name} placeholder filled from pair
 * and each literal backslash-n turned into a newline; a key that is not found returns "@@" plus
 * the key.
 */
using System;
using System.Collections.Generic;

namespace SELSAVIO.I18N
{
    public class I18n
    {

        static Dictionary<string, string> dic;
        public static string lang;
        public static string T(string key, Dictionary<string, object> pair = null)
        {
            var text = string.Empty;
            var found = false;
            if (dic == null)
            {
                if (!string.IsNullOrEmpty(lang))
                {
                    // HardCodeSystem returns "@@" plus the key on a miss, so this path always
                    // counts as found.
                    text = HardCodeSystem.instance.GetTranslation(lang, key);
                    found = true;
                }

            }
            else
            {
                if (dic.ContainsKey(key))
                {
                    text = dic[key];
                    found = true;

                }
            }

            if (found)
            {
                if (pair != null)
                {
                    foreach (var item in pair)
                    {
                        if (item.Value != null && text != null)
                        {
                            // Example: "Level #{n}" with pair n = 5 becomes "Level 5"; entries
                            // with null values are skipped.
                            text = text.Replace("#{" + item.Key + "}", item.Value.ToString());
                        }
                    }
                }
                if (!string.IsNullOrEmpty(text))
                {
                    text = text.Replace("\\n", "\n");
                    return text;
                }
                else
                    return string.Empty;

            }
            return "@@" + key;

        }

        public static bool Contain(string key)
        {
            // dic stays null until Init is called.
            return dic.ContainsKey(key);
        }

        public static void Init(Dictionary<string, string> dic)
        {
            I18n.dic = dic;
        }
    }
}
