/*
 * Counts word n-grams: the injected StringSplitter turns the text into words, and every run of the
 * requested number of consecutive words is tallied under its space-joined key.
 */
using System.Collections.Generic;

namespace SelriLia
{
    public class Parser
    {
        private StringSplitter _splitter;

        public Parser(StringSplitter splitter)
        {
            _splitter = splitter;
        }

        public Dictionary<string, int> Parse(string text, int words)
        {
            string[] _words = _splitter.Split(text);
            Dictionary<string, int> result = new Dictionary<string, int>();
            // Windows move one word at a time and overlap, so 5 words with words=2 give 4 windows;
            // if words exceeds the word count, the result is empty. Keys compare case-sensitively,
            // so Good and good are counted apart.
            for (int i = 0; i + words <= _words.Length; i++)
            {
                string key = string.Join(" ", _words, i, words);
                result[key] = result.ContainsKey(key) ? result[key] + 1 : 1;
            }
            return result;
        }
    }
}
