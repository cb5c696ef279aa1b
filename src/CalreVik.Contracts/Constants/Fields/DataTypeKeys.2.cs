/*
 * Names the field data types as string constants and answers three yes/no questions about a type
 * key. Each check is an exact, case-sensitive comparison against the constants, so a key with
 * other casing, or an unknown key, falls to the default return.
 */
namespace CalreVik.Contracts.Constants.Fields
{
    public static class DataTypeKeys
    {
        public const string String = "String";
        public const string Boolean = "Boolean";
        public const string LongInteger = "LongInteger";
        public const string Decimal = "Decimal";
        public const string MultilineText = "MultilineText";
        public const string RichMultilineText = "RichMultilineText";
        public const string Date = "Date";
        public const string DateTime = "DateTime";
        public const string Time = "Time";
        public const string PredefinedList = "PredefinedList";
        public const string Icon = "Icon";
        public const string ProtectedString = "ProtectedString";
        public const string FileAttachment = "FileAttachment";
        public const string Json = "Json";
        public const string ReferenceField = "ReferenceField";


        /// <summary>
        /// Returns true only for the three text types; null or any other key, such as 'Json',
        /// returns false.
        /// </summary>
        public static bool IsTranslatable(string key)
        {
            if (key == String || key == MultilineText || key == RichMultilineText) return true;
            return false;
        }

        /// <summary>
        /// Returns true for String, LongInteger and Decimal; Boolean, the date types and all the
        /// rest return false.
        /// </summary>
        public static bool CanBeIncludedInLabel(string key)
        {
            if (key == String || key == LongInteger || key == Decimal) return true;
            return false;
        }

        /// <summary>
        /// Works by exclusion: six types are refused, and every other string returns true,
        /// including null or an unknown key.
        /// </summary>
        public static bool AuthorizeInitialValueForField(string key)
        {
            if (key == ProtectedString || key == Json || key == ReferenceField || key == PredefinedList || key == Icon || key == FileAttachment) return false;
            return true;
        }
    }
}
