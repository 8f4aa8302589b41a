/*
 * Builds plain-text output: a boxed block with a title over a body, and a newline-joined name
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RMDataModels.Util
{
    internal class Helper
    {
        public static string GetFormattedTextBlock(string title, string body)
        {

            // The box is 50 wide, or the title length plus 10 for titles longer than 50; a
            // 60-character title gives 70. Title must not be null.
            int miniumLength = title.Length > 50 ? title.Length + 10 : 50;

            StringBuilder msgBuf = new StringBuilder();

            // Padding "+" to width+1 and appending "+" gives a border width+2 long, the same as
            // the closing asterisk row.
            msgBuf.Append("+".PadRight(miniumLength + 1, '-'));
            msgBuf.AppendLine("+");

            msgBuf.AppendFormat(" {0}:", title);
            msgBuf.AppendLine("");


            msgBuf.Append("+".PadRight(miniumLength + 1, '-'));
            msgBuf.AppendLine("+");

            msgBuf.AppendLine(body);

            msgBuf.Append("".PadRight(miniumLength + 2, '*'));
            msgBuf.AppendLine("");

            return msgBuf.ToString();


        }

        /// <summary>
        /// One name per line, skipping nulls; "None" when no name is left.
        /// </summary>
        public static string JoinOrNone(IEnumerable<string> names)
        {
            // The filtered names are put into a list once, so the count check and the join don't
            // enumerate the source twice.
            var chosen = names.Where(n => n != null).ToList();
            return chosen.Count == 0 ? "None" : string.Join(System.Environment.NewLine, chosen);
        }
    }
}
