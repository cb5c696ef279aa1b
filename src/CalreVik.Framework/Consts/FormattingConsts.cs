/*
 * Date format patterns; the first two contain no slashes or colons, so their results can sit in
 * filenames.
 */
namespace CalreVik.Framework.Consts
{
    public class FormattingConsts
    {
        public const string ShortDateWithTimeForFilename = "ddMMyyyy_HHmm";
        public const string ShortDateWithPreciseTimeForFilename = "ddMMyyyy_HHmmssfff";
        public const string DefaultDateTimeFormat = "G";
    }
}
