/*
 * Patterns for storing dates, times and spans as strings; backslashes keep T and colons literal,
 * and zzz adds the offset.
 */
namespace CalreVik.Framework.Consts
{
    public class StorageFormattingConsts
    {
        public static string StringStorageDateTimeFormat = @"yyyy-MM-dd\THH\:mm\:ss zzz";
        public static string StringStorageDateTimeUtc = @"yyyy-MM-dd\THH\:mm\:ssZ";

        public static string StringStorageDateFormat = "yyyy-MM-dd";
        public static string StringStorageTimeSpanFormat = @"h\:mm";
    }
}
