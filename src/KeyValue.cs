/*
 * Mutable pair of a string key and an integer value, both settable after construction.
 */
namespace SelriLia
{
    public class KeyValue
    {
        public KeyValue(string key, int value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }
        public int Value { get; set; }
    }
}
