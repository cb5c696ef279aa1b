/*
 * Names the field data types and answers three yes/no questions about a type key. Each check uses
 * ==, which is an exact, case-sensitive ordinal match. So "string", null or an unknown key matches
 * none of the listed types: the two positive checks then return false, while
 * AuthorizeInitialValueForField returns true.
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
        public const string Url = "Url";
        public const string ReferenceField = "ReferenceField";
        /// <summary>
        /// True only for the three text types String, MultilineText and RichMultilineText; any
        /// other key, null included, gives false.
        /// </summary>
        public static bool IsTranslatable(string key)
        {
            if (key == String || key == MultilineText || key == RichMultilineText)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Only String, LongInteger and Decimal pass; Date, Boolean or any other key gives false.
        /// </summary>
        public static bool CanBeIncludedInLabel(string key)
        {
            if (key == String || key == LongInteger || key == Decimal)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Works by exclusion: the six listed types are refused, and every other key is allowed,
        /// null and unknown keys included.
        /// </summary>
        public static bool AuthorizeInitialValueForField(string key)
        {
            if ( key == ProtectedString
                 || key == Json
                 || key == ReferenceField
                 || key == PredefinedList
                 || key == Icon 
                 || key == FileAttachment
                )
            {
                return false;
            }
            return true;
        }

    }
}
