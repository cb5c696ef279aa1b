/*
 * Turns one request value such as "[1,2,3]" into a List<long> for a model parameter, dropping
 * entries that NullableTools.TryParse yields no value for.
 */
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.Front.UI.CustomModelBinder
{
    public class LongArrayModelBinder : IModelBinder
    {
        public Task BindModelAsync(ModelBindingContext bindingContext)
        {
            if (bindingContext == null)
            {
                throw new ArgumentNullException(nameof(bindingContext));
            }

            var modelName = bindingContext.ModelName;

            var valueProviderResult = bindingContext.ValueProvider.GetValue(modelName);

            // With no value for the model name, Result is left unset, so binding is not reported
            // as successful.
            if (!valueProviderResult.Any())
            {
                return Task.CompletedTask;
            }
            else
            {
                // Only the first value is read; all leading '[' and trailing ']' characters are
                // stripped, so "[4,,9]" becomes "4,,9".
                var value = valueProviderResult.FirstValue.TrimStart('[').TrimEnd(']');
                var longIds = new List<long>();
                if (value != null)
                {
                    // RemoveEmptyEntries drops the empty piece between doubled commas, leaving "4"
                    // and "9".
                    var stringValues = value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var str in stringValues)
                    {
                        if (!string.IsNullOrEmpty(str))
                        {
                            var longNullValue = NullableTools.TryParse<long>(str);
                            if (longNullValue.HasValue)
                            {
                                longIds.Add(longNullValue.Value);
                            }
                        }
                    }
                }
                // Success is reported even when no entry parsed, giving an empty list.
                bindingContext.Result = ModelBindingResult.Success(longIds);
            }

            return Task.CompletedTask;
        }
    }
}
