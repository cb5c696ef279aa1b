/*
 * Binds a string model from the first submitted value with Windows line endings turned into \n, so
 * "a\r\nb" binds as "a\nb".
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using System.Threading.Tasks;

namespace CalreVik.Front.BLL.MVC.ModelBinders
{
    public class NormalizedStringModelBinder : IModelBinder
    {
        public Task BindModelAsync(ModelBindingContext bindingContext)
        {
            var valueProviderResult = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);

            // With no value present, Result stays unset and binding is not reported as successful.
            if (valueProviderResult == ValueProviderResult.None)
            {
                return Task.CompletedTask;
            }

            var value = valueProviderResult.FirstValue;

            // Normalize all \r\n to \n,
            string normalizedValue = value?.Replace("\r\n", "\n");

            bindingContext.Result = ModelBindingResult.Success(normalizedValue);

            return Task.CompletedTask;
        }
    }
}
