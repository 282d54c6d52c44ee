/*
 * Pairs display text with any value; ToString returns Text, which list controls show by default.
 */
namespace TaltaDex
{
    public class ComboboxItem
    {
        public string Text { get; set; }
        public object Value { get; set; }

        public ComboboxItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
