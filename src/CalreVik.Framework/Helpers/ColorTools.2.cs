/*
 * Maps an integer index onto a fixed palette of colour strings that repeats.
 */
namespace CalreVik.Framework.Helpers
{
    public static class ColorTools
    {
        private static string[] Colors = { "#6E81BD", "#53872A", "#FF0000", "#FF73BF", "#808080", "#800000", "#FF8000", "#007D34", "#F6768E", "#00538A", "#FF7A5C", "#53377A", "#FF8E00", "#B32851", "#F4C800", "#7F180D", "#93AA00", "#F13A13"};

        public static string GetColor(long i)
        {
            // Negative indexes map to the first entry. With 18 entries, 20 % 18 picks index 2.
            if (i < 0) i = 0;
            return Colors[i % Colors.Length];
        }
    }
}
