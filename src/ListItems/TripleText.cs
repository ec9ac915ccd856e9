/*
 * Holds three strings in public fields as a plain data object.
 */
namespace ListItems
{
    public class TripleText
    {
        public string PrimaryText;
        public string SecondaryText;
        public string TertiaryText;

        public TripleText()
        {
        }
    }
}
