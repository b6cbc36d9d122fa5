/*
 * Splits text into runs of word characters and drops punctuation and whitespace, e.g. good phone!
 * gives good and phone; an empty string gives an empty array.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace SelriLia
{
    public class StringSplitter
    {
        public string[] Split(string text)
        {
            return Regex.Matches(text, "\\w+").Cast<Match>().Select(m => m.Value).ToArray();
        }
    }
}
