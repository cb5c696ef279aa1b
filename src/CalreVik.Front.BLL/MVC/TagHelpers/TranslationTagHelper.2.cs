/*
 * Replaces a translation element with the plain label text looked up by group and item keys, with
 * no surrounding tag. A blank key gives nothing and logs a debug message with both keys.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using Microsoft.AspNetCore.Razor.TagHelpers;
using NLog;

namespace CalreVik.Front.BLL.MVC.TagHelpers
{
    [HtmlTargetElement("translation")]
    public class TranslationTagHelper : TagHelper
    {
        #region Properties

        [HtmlAttributeName("groupKey")]
        public string GroupKey { get; set; }

        [HtmlAttributeName("itemKey")]
        public string ItemKey { get; set; }

        #endregion

        #region Fields

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IUITranslationProvider _translationContext;

        #endregion

        #region Constructors

        public TranslationTagHelper(IUITranslationProvider translationContext)
        {
            _translationContext = translationContext;
        }

        #endregion

        #region Methods

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            if (string.IsNullOrWhiteSpace(GroupKey) || string.IsNullOrWhiteSpace(ItemKey))
            {
                Logger.Debug($"Translation TagHelper invoked with null or empty GroupKey or ItemKey. GroupKey = {GroupKey}, ItemKey = {ItemKey}");
                output.TagName = "";
                output.Content.SetContent(string.Empty);
                return;
            }

            // An empty tag name drops the translation start and end tags, so only the label is
            // written. SetContent HTML-encodes the text, so markup inside a label is shown as
            // text, not parsed.
            output.TagName = "";
            output.Content.SetContent(_translationContext.GetLabel(GroupKey, ItemKey));
        }

        #endregion
    }
}
