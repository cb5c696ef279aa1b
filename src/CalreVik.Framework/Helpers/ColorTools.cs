namespace CalreVik.Framework.Helpers
{
    /// <summary>
    ///     Wrapper for the colors used in MeMo
    /// </summary>
    public static class ColorTools
    {
        private static readonly string[] Colors = {
            "#6E81BD", 
            "#53872A",
            "#FF0000",
            "#FF73BF",
            "#808080",
            "#800000",
            "#FF8000",
            "#007D34",
            "#F6768E",
            "#00538A",
            "#FF7A5C",
            "#53377A",
            "#FF8E00",
            "#B32851",
            "#F4C800",
            "#7F180D",
            "#93AA00",
            "#F13A13"
        };

        /// <summary>
        ///     Return a color. Depending on the 'i' argument, the color could be the same, but the list of colors is quite long to guarantee the uniqueness
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static string GetColor(long i)
        {
            // Negative inputs all collapse to the first colour so the modulo never produces a
            // negative index.
            if(i < 0)
            {
                i = 0;
            }
            // Colours cycle every 18 values, so 0 and 18 both give "#6E81BD"; uniqueness holds
            // only for fewer than 18 consecutive indexes.
            return Colors[i % Colors.Length];
        }


    }
}
