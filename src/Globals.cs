/*
 * Static fields holding one reference to each secondary window, shared across the program; each is
 * null until some code assigns it.
 */
namespace SelriLia
{
    public static class Globals
    {
        public static KeywordDialog KeywordDialog;
        public static About About;
        public static Settings Settings;
        public static StopWords StopWords;
        public static ExportResults ExportResults;
    }
}
