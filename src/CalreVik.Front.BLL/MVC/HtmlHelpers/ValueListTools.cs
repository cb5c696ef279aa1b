using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.BLL.MVC.HtmlHelpers
{
    public static class ValueListTools
    {
        /// <summary>
        /// Select list of a value list's choices (value: choice id, text: choice label); no list gives an
        /// empty select list. The translation key given comes back as its label when one exists.
        /// </summary>
        public static SelectList SelectListFromValueList(IEnumerable<ValueListChoice> valueList, ref string translationKey, IUITranslationProvider translationProvider)
        {
            translationKey = translationProvider.GetLabel("Generic.Labels", translationKey) ?? translationKey;
            var items = (valueList ?? Enumerable.Empty<ValueListChoice>())
                .Select(choice => new SelectListItem { Value = choice.Id.ToString(), Text = choice.GetLabel() })
                .ToList();
            return new SelectList(items, nameof(SelectListItem.Value), nameof(SelectListItem.Text));
        }
    }
}
