// Stands in for the RTLService plug-in (right-to-left text for a renderer that draws glyphs left
// to right): shapes Arabic letters into their joined forms and puts Arabic runs in visual order.
using System.Collections.Generic;
using System.Text;

namespace RTLService
{
    public class RTL
    {
        public enum NumberFormat
        {
            ENGLISH = 0,    // Arabic-Indic digits become 0-9
            AS_IS = 3,      // digits are left as they are
        }

        // Isolated form of each joining letter; final, initial and medial follow it in that order.
        // dual: the letter also joins the letter after it (four forms), else only two forms.
        static readonly Dictionary<char, KeyValuePair<char, bool>> forms = new Dictionary<char, KeyValuePair<char, bool>>();

        static RTL()
        {
            string rightJoining = "\u0622\uFE81\u0623\uFE83\u0624\uFE85\u0625\uFE87\u0627\uFE8D\u0629\uFE93\u062F\uFEA9\u0630\uFEAB\u0631\uFEAD\u0632\uFEAF\u0648\uFEED\u0649\uFEEF\u0698\uFB8A";
            string dualJoining = "\u0626\uFE89\u0628\uFE8F\u062A\uFE95\u062B\uFE99\u062C\uFE9D\u062D\uFEA1\u062E\uFEA5\u0633\uFEB1\u0634\uFEB5\u0635\uFEB9\u0636\uFEBD\u0637\uFEC1\u0638\uFEC5\u0639\uFEC9\u063A\uFECD\u0641\uFED1\u0642\uFED5\u0643\uFED9\u0644\uFEDD\u0645\uFEE1\u0646\uFEE5\u0647\uFEE9\u064A\uFEF1\u067E\uFB56\u0686\uFB7A\u06A9\uFB8E\u06AF\uFB92\u06CC\uFBFC";
            for (int i = 0; i < rightJoining.Length; i += 2) forms[rightJoining[i]] = new KeyValuePair<char, bool>(rightJoining[i + 1], false);
            for (int i = 0; i < dualJoining.Length; i += 2) forms[dualJoining[i]] = new KeyValuePair<char, bool>(dualJoining[i + 1], true);
        }

        public static string Convert(string text, NumberFormat numberFormat, bool isLTRContext)
        {
            if (numberFormat == NumberFormat.ENGLISH)
            {
                var digits = text.ToCharArray();
                for (int i = 0; i < digits.Length; i++)
                {
                    if (digits[i] >= '\u0660' && digits[i] <= '\u0669') digits[i] = (char)('0' + digits[i] - '\u0660');
                    if (digits[i] >= '\u06F0' && digits[i] <= '\u06F9') digits[i] = (char)('0' + digits[i] - '\u06F0');
                }
                text = new string(digits);
            }
            return Reorder(Shape(text), isLTRContext);
        }

        static bool IsMark(char c) { return c >= '\u064B' && c <= '\u065F'; }

        static bool JoinsForward(char c) { return c == '\u0640' || (forms.ContainsKey(c) && forms[c].Value); }

        static bool Joins(char c) { return c == '\u0640' || forms.ContainsKey(c); }

        static char Neighbour(string text, int i, int step)
        {
            for (i += step; i >= 0 && i < text.Length; i += step)
                if (!IsMark(text[i])) return text[i];
            return '\0';
        }

        static string Shape(string text)
        {
            var output = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (!forms.ContainsKey(c))
                {
                    output.Append(c);
                    continue;
                }
                bool joinsBefore = JoinsForward(Neighbour(text, i, -1));
                int lamAlef = c == '\u0644' && i + 1 < text.Length ? "\u0622\u0623\u0625\u0627".IndexOf(text[i + 1]) : -1;
                if (lamAlef >= 0)
                {
                    // Lam followed by alef is one ligature, which joins only to the letter before.
                    output.Append((char)("\uFEF5\uFEF7\uFEF9\uFEFB"[lamAlef] + (joinsBefore ? 1 : 0)));
                    i++;
                    continue;
                }
                bool joinsAfter = forms[c].Value && Joins(Neighbour(text, i, 1));
                int form = joinsBefore ? (joinsAfter ? 3 : 1) : (joinsAfter ? 2 : 0);
                output.Append((char)(forms[c].Key + form));
            }
            return output.ToString();
        }

        static bool IsRTL(char c)
        {
            return (c >= '\u0590' && c <= '\u08FF' && !char.IsDigit(c)) || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF');
        }

        // Runs of right-to-left letters are reversed and, in a right-to-left context, the runs are
        // laid out from right to left; Latin words and numbers keep their order inside.
        static string Reorder(string text, bool isLTRContext)
        {
            int n = text.Length;
            var dir = new char[n];
            bool anyRTL = false;
            for (int i = 0; i < n; i++)
            {
                char c = text[i];
                dir[i] = IsRTL(c) ? 'R' : (char.IsLetterOrDigit(c) ? 'L' : 'N');
                anyRTL |= dir[i] == 'R';
            }
            if (!anyRTL) return text;
            char baseDir = isLTRContext ? 'L' : 'R';
            for (int i = 0; i < n; i++)
            {
                if (dir[i] != 'N') continue;
                int j = i;
                while (j < n && dir[j] == 'N') j++;
                char before = i > 0 ? dir[i - 1] : baseDir, after = j < n ? dir[j] : baseDir;
                char resolved = before == after ? before : baseDir;
                for (int k = i; k < j; k++) dir[k] = resolved;
                i = j - 1;
            }
            var runs = new List<string>();
            for (int i = 0; i < n; )
            {
                int j = i;
                while (j < n && dir[j] == dir[i]) j++;
                string run = text.Substring(i, j - i);
                if (dir[i] == 'R')
                {
                    var chars = run.ToCharArray();
                    System.Array.Reverse(chars);
                    for (int k = 0; k < chars.Length; k++)
                    {
                        int m = "()[]{}<>".IndexOf(chars[k]);
                        if (m >= 0) chars[k] = ")(][}{><"[m];
                    }
                    run = new string(chars);
                }
                runs.Add(run);
                i = j;
            }
            if (!isLTRContext) runs.Reverse();
            return string.Concat(runs);
        }
    }
}
