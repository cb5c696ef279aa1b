/*
 * Adds every value of an enum or nullable enum to its schema description as "number = name" pairs,
 * after the prefix "Valeurs possibles : ".
 */
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;
using System;
using System.Linq;

namespace CalreVik.Front.UI.Swagger
{
  public class EnumSchemaFilter : ISchemaFilter
  {
    public void Apply(OpenApiSchema schema, SchemaFilterContext context)
    {
      var enumType = Nullable.GetUnderlyingType(context.Type) ?? context.Type;
      if (!enumType.IsEnum) return;

      var names = Enum.GetNames(enumType);
      // For enum { A = 0, B = 2 }, this gives "0 = A, 2 = B". Convert.ToInt32 throws
      // OverflowException for a value outside the int range.
      var possibleValues = names.Select(name => $"{Convert.ToInt32(Enum.Parse(enumType, name))} = {name}");
      var possibleValuesString = string.Join(", ", possibleValues);

      schema.Description = string.IsNullOrWhiteSpace(schema.Description) ? "Valeurs possibles : " + possibleValuesString : schema.Description + " Valeurs possibles : " + possibleValuesString;
    }
  }
}
