/*
 * Renders a type name with its generic arguments expanded recursively.
 */
using System;
using System.Linq;

namespace CalreVik.Framework.Helpers
{
    public class TypeTools
    {
        public string GetTypeNameWithGenericParameters(Type type)
        {
            var baseName = type.Name;
            if (type.GenericTypeArguments.Any())
            {
                baseName += "<";
                for (int index = 0; index < type.GenericTypeArguments.Length; index++)
                {
                    if (index > 0 && type.GenericTypeArguments.Length > index - 1)
                    {
                        baseName += ", ";
                    }

                    var genericType = type.GenericTypeArguments[index];
                    // Name keeps the arity suffix, so Dictionary<string, List<int>> renders as
                    // Dictionary`2<String, List`1<Int32>>. Open generic definitions have no
                    // arguments and render as the bare name.
                    baseName += GetTypeNameWithGenericParameters(genericType);
                }

                baseName += ">";
            }

            return baseName;
        }
        //https://stackoverflow.com/a/7903189
    }
}
