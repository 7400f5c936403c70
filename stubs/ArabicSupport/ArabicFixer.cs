// Stand-in for the Arabic shaping plug-in (ArabicSupport.ArabicFixer) that the game used on the engine.
// Written for this project: joins Arabic letters into their presentation forms, builds lam-alef
// ligatures, optionally keeps tashkeel and uses Arabic-Indic digits, then reorders every line
// right-to-left for left-to-right drawing, keeping runs of non-Arabic text in their reading order.
// Lines without Arabic text come back unchanged.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // letter -> first presentation form (isolated, final, initial, medial follow it) and form count:
        // 1 = never joins, 2 = joins only to the letter before it, 4 = joins on both sides.
        static readonly Dictionary<char, (char form, int count)> letters = buildTable();

        static Dictionary<char, (char form, int count)> buildTable()
        {
            var t = new Dictionary<char, (char form, int count)>();
            const string counts = "12222424244444222244444444" + "4444444224"; // U+0621..U+063A, U+0641..U+064A
            int form = 0xFE80;
            for (int i = 0; i < counts.Length; i++)
            {
                int n = counts[i] - '0';
                t[(char)(i < 26 ? 0x621 + i : 0x641 + i - 26)] = ((char)form, n);
                form += n;
            }
            int[] extra = { 0x671, 0xFB50, 2, 0x67E, 0xFB56, 4, 0x686, 0xFB7A, 4, 0x698, 0xFB8A, 2,
                            0x6A4, 0xFB6A, 4, 0x6A9, 0xFB8E, 4, 0x6AF, 0xFB92, 4, 0x6CC, 0xFBFC, 4 };
            for (int i = 0; i < extra.Length; i += 3) t[(char)extra[i]] = ((char)extra[i + 1], extra[i + 2]);
            return t;
        }

        static bool isMark(char c) => (c >= '\u064B' && c <= '\u065F') || c == '\u0670';

        // Right-to-left characters (Arabic letters, marks, punctuation, presentation forms); digits excluded.
        static bool isRtl(char c) =>
            (c >= '\u0600' && c <= '\u06FF' && !(c >= '\u0660' && c <= '\u066C') && !(c >= '\u06F0' && c <= '\u06F9'))
            || (c >= '\uFB50' && c <= '\uFDFF') || (c >= '\uFE70' && c < '\uFEFF');

        static char mirror(char c)
        {
            int i = "()[]{}<>".IndexOf(c);
            return i < 0 ? c : ")(][}{><"[i];
        }

        public static string Fix(string text, bool showTashkeel, bool useHinduNumbers)
        {
            if (string.IsNullOrEmpty(text)) return text;
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++) lines[i] = fixLine(lines[i], showTashkeel, useHinduNumbers);
            return string.Join("\n", lines);
        }

        static string fixLine(string line, bool showTashkeel, bool hindu)
        {
            bool any = false;
            foreach (char c in line) if (isRtl(c)) { any = true; break; }
            if (!any) return line;
            string cr = line.EndsWith("\r") ? "\r" : "";
            if (cr.Length > 0) line = line.Substring(0, line.Length - 1);
            string s = shape(line, showTashkeel, hindu);

            // Mark the non-Arabic runs that keep their own order: from the first to the last letter/digit
            // of each span of non-RTL characters, widened over enclosing bracket pairs such as "{1}".
            var keep = new bool[s.Length];
            for (int i = 0; i < s.Length;)
            {
                if (isRtl(s[i])) { i++; continue; }
                int e = i;
                while (e < s.Length && !isRtl(s[e])) e++;
                int a = i, b = e - 1;
                while (a <= b && !char.IsLetterOrDigit(s[a])) a++;
                while (b >= a && !char.IsLetterOrDigit(s[b])) b--;
                if (a <= b)
                {
                    int k;
                    while (a > i && b < e - 1 && (k = "([{<".IndexOf(s[a - 1])) >= 0 && s[b + 1] == ")]}>"[k]) { a--; b++; }
                    for (k = a; k <= b; k++) keep[k] = true;
                }
                i = e;
            }

            // Reverse the line; kept runs stay in order, a letter stays in front of its marks.
            var sb = new StringBuilder(s.Length + 1);
            for (int end = s.Length; end > 0;)
            {
                int st = end - 1;
                if (keep[st])
                {
                    while (st > 0 && keep[st - 1]) st--;
                    sb.Append(s, st, end - st);
                }
                else
                {
                    while (st > 0 && isMark(s[st]) && !keep[st - 1]) st--;
                    sb.Append(mirror(s[st])).Append(s, st + 1, end - st - 1);
                }
                end = st;
            }
            return sb.Append(cr).ToString();
        }

        static string shape(string line, bool showTashkeel, bool hindu)
        {
            var sb = new StringBuilder(line.Length);
            bool prevJoins = false; // the previous letter connects forward to this one
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (isMark(c)) { if (showTashkeel) sb.Append(c); continue; }
                if (hindu && c >= '0' && c <= '9') c = (char)(c - '0' + 0x660);
                if (c == '\u0640') { sb.Append(c); prevJoins = true; continue; } // tatweel
                if (!letters.TryGetValue(c, out var f)) { sb.Append(c); prevJoins = false; continue; }

                int j = i + 1;
                while (j < line.Length && isMark(line[j])) j++;
                char next = j < line.Length ? line[j] : '\0';
                int alef = c == '\u0644' && next != '\0' ? "\u0622\u0623\u0625\u0627".IndexOf(next) : -1;
                if (alef >= 0)
                {
                    sb.Append((char)(0xFEF5 + alef * 2 + (prevJoins ? 1 : 0)));
                    if (showTashkeel) sb.Append(line, i + 1, j - i - 1);
                    i = j;
                    prevJoins = false;
                    continue;
                }
                bool nextJoins = next == '\u0640' || (letters.TryGetValue(next, out var nf) && nf.count > 1);
                int form = f.count == 1 ? 0
                         : f.count == 2 ? (prevJoins ? 1 : 0)
                         : prevJoins ? (nextJoins ? 3 : 1) : (nextJoins ? 2 : 0);
                sb.Append((char)(f.form + form));
                prevJoins = f.count == 4;
            }
            return sb.ToString();
        }
    }
}
