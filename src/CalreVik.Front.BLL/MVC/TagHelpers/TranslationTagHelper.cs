/*
 * Replaces a translation element with the label found for its GroupKey and ItemKey, emitting no
 * surrounding tag.
 */
using Microsoft.AspNetCore.Razor.TagHelpers;
using NLog;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

namespace CalreVik.Front.BLL.MVC.TagHelpers
{
    [HtmlTargetElement("translation")]
    public class TranslationTagHelper : TagHelper
    {
        private readonly IUITranslationProvider _translationContext;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();


        public TranslationTagHelper(IUITranslationProvider translationContext)
        {
            _translationContext = translationContext;
        }

        [HtmlAttributeName("groupKey")]
        public string GroupKey { get; set; }

        [HtmlAttributeName("itemKey")]
        public string ItemKey { get; set; }

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            // Both keys must contain non-whitespace text; otherwise the element renders empty and
            // the keys are logged at debug level.
            if (string.IsNullOrWhiteSpace(GroupKey) || string.IsNullOrWhiteSpace(ItemKey))
            {
                Logger.Debug("Translation TagHelper invoked with null or empty GroupKey or ItemKey. GroupKey = " + GroupKey + ", ItemKey = " + ItemKey);
                output.TagName = "";
                output.Content.SetContent(string.Empty);
                return;
            }

            // The empty tag name drops the translation tag itself, leaving only its content.
            output.TagName = "";
            // SetContent HTML-encodes the label, so markup inside a translation shows as text.
            output.Content.SetContent(_translationContext.GetLabel(GroupKey, ItemKey));
        }
    }
}
