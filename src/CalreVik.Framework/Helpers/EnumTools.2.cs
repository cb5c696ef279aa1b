/*
 * Reads DescriptionAttribute text from enum values and can format it with arguments. It also wraps
 * enum parsing and value listing with a run-time check that the generic type really is an enum.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using NLog;

namespace CalreVik.Framework.Helpers
{
    public static class EnumTools
    {

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        
        
        public static string GetDescriptionFormat(Enum value, params object[] args)
        {
            var raw = GetDescription(value);
            try
            {
                // A format failure is logged at Info level and the raw text is returned instead of
                // an exception. Examples are "{0} of {1}" with one argument, or a null description
                // because the value has no attribute, in which case null comes back.
                return string.Format(raw,args);
            }
            catch (Exception e)
            {
                Logger.Info(e,$"Invalid call to GetDescriptionFormat for translation with value '{raw}' with args count " + args.Length);
                return raw;
            }
        }
        
        public static string GetDescription(Enum value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            // ToString yields the member name, which is then looked up as a field. An undefined
            // value such as 42 renders as "42", has no matching field and is rejected below.
            FieldInfo fi = value.GetType().GetField(value.ToString());

            if (fi == null)
            {
                throw new ArgumentException("The value " + value + " does not exist in enum", nameof(value));
            }

            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            
            string toReturn = null;
            // Only the first attribute is used, and a member without one gives null.
            if (attributes.Length > 0)
            {
                toReturn = attributes[0].Description;
            }
            return toReturn;
        }

        public static T Parse<T>(string value, bool ignoreCase = false) where T : struct
        {
            // The struct constraint cannot require an enum, so the check happens at run time.
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enum type. Was : " + typeof(T).Name);
            }

            try
            {
                return (T) Enum.Parse(typeof(T), value, ignoreCase);
            }
            catch (Exception e)
            {
                // Any parse failure, such as a null, empty or unknown name, is rethrown as an
                // ArgumentException with the original as its inner exception.
                throw new ArgumentException("Unable to parse " + value + " as a possible value of enum " + typeof(T).Name, e);
            }
        }

        public static IEnumerable<T> GetValues<T>() where T : struct
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enum type. Was : " + typeof(T).Name);
            }
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
    }
}
