using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.Front.UI.CustomModelBinder
{
    /// <summary>
    /// Binds values like "[1,2,3]" or "1,2,3" to a List of long.
    /// </summary>
    public class LongArrayModelBinder : IModelBinder
    {

        public Task BindModelAsync(ModelBindingContext bindingContext)
        {
            if (bindingContext == null)
            {
                throw new ArgumentNullException(nameof(bindingContext));
            }

            var modelName = bindingContext.ModelName;

            // Try to fetch the value of the argument by name
            var valueProviderResult = bindingContext.ValueProvider.GetValue(modelName);

            // No value for this name leaves the result unset, so the parameter stays unbound
            // rather than empty.
            if (valueProviderResult.Any() == false)
            {
                // Atleast this model is not the type of data that we are looking for,
                // So we don't set the binding result here. 
                return Task.CompletedTask;
            }

            // Only the first value is read; one pair of outer brackets is stripped. E.g.
            // "[4,,x,7]" yields 4 and 7.
            var cleanedValue = valueProviderResult.FirstValue
                .TrimStart('[').TrimEnd(']');

            var result = new List<long>();

            if (cleanedValue != null)
            {
                var splitData = cleanedValue
                    .Split(new string[] { ","}, StringSplitOptions.RemoveEmptyEntries);

                foreach (var dataPoint in splitData)
                {
                    if (string.IsNullOrEmpty(dataPoint) == false)
                    {
                        // Entries that fail to parse as long, including overflow, are silently
                        // dropped rather than failing binding.
                        var item = dataPoint.TryParse<long>();
                        if (item.HasValue)
                        {
                            result.Add(item.Value);
                        }
                    }
                }
            }

            // As we reached this point, binding is successful. 
            bindingContext.Result = ModelBindingResult.Success(result);

            return Task.CompletedTask;
        }
        
    }
}
