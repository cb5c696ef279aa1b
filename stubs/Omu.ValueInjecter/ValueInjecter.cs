// Stand-in for the Omu.ValueInjecter package (not served by the registry here).
// Holds only what the code calls: InjectFrom(injection, source) and LoopInjection.
using Omu.ValueInjecter.Injections;

namespace Omu.ValueInjecter
{
    public static class StaticValueInjecter
    {
        /// <summary>
        /// Runs the injection from <paramref name="source"/> into <paramref name="target"/> and returns the target.
        /// </summary>
        public static object InjectFrom(this object target, IValueInjection injection, object source)
        {
            injection.Map(source, target);
            return target;
        }
    }
}

namespace Omu.ValueInjecter.Injections
{
    public interface IValueInjection
    {
        object Map(object source, object target);
    }

    /// <summary>
    /// Copies every public readable property of the source onto the target property of the same
    /// name and type that has a public setter, except the ignored names.
    /// </summary>
    public class LoopInjection : IValueInjection
    {
        protected readonly string[] IgnoredProps;

        public LoopInjection()
        {
            IgnoredProps = System.Array.Empty<string>();
        }

        public LoopInjection(string[] ignoredProps)
        {
            IgnoredProps = ignoredProps ?? System.Array.Empty<string>();
        }

        public object Map(object source, object target)
        {
            if (source == null || target == null)
            {
                return target;
            }

            var targetType = target.GetType();
            foreach (var sp in source.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
            {
                if (!sp.CanRead || sp.GetIndexParameters().Length > 0 || System.Array.IndexOf(IgnoredProps, sp.Name) >= 0)
                {
                    continue;
                }

                var tp = targetType.GetProperty(sp.Name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                if (tp == null || tp.GetSetMethod() == null || tp.PropertyType != sp.PropertyType)
                {
                    continue;
                }

                tp.SetValue(target, sp.GetValue(source));
            }

            return target;
        }
    }
}
