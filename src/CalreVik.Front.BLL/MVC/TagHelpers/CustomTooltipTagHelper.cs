/*
 * Renders a CustomTooltip element as a tooltip element. Razor binds the listed attributes to
 * properties. Process then looks up the tooltip text by group and item key through the translation
 * provider and writes the requested tag with id, class, inline color and
 * data-toggle/data-placement attributes. If either key or the tag name is blank, it logs at debug
 * level and clears the tag name and content instead of rendering.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.Enums;
using Microsoft.AspNetCore.Razor.TagHelpers;
using NLog;

namespace CalreVik.Front.BLL.MVC.TagHelpers
{
    /// <summary>
    /// Matches markup written as CustomTooltip; the properties below receive the attributes named
    /// in their HtmlAttributeName.
    /// </summary>
    [HtmlTargetElement("CustomTooltip")]
    public class CustomTooltipTagHelper : TagHelper
    {
        private readonly IUITranslationProvider _translationContext;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public CustomTooltipTagHelper(IUITranslationProvider translationContext)
        {
            _translationContext = translationContext;
        }

        [HtmlAttributeName("id")]
        public string Id { get; set; }

        [HtmlAttributeName("groupKey")]
        public string GroupKey { get; set; }

        [HtmlAttributeName("itemKey")]
        public string ItemKey { get; set; }

        [HtmlAttributeName("color")]
        public string Color { get; set; }

        [HtmlAttributeName("iconClass")]
        public string IconClass { get; set; }

        [HtmlAttributeName("tooltipPosition")]
        public CustomTooltipPositionEnum TooltipPosition { get; set; }
        
        [HtmlAttributeName("tagName")]
        public string TagName { get; set; }

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            // All three values are needed: the two keys select the translated title, and TagName
            // becomes the emitted element, so a blank value leaves nothing meaningful to render.
            if (string.IsNullOrWhiteSpace(GroupKey) || string.IsNullOrWhiteSpace(ItemKey) || string.IsNullOrWhiteSpace(TagName))
            {
                Logger.Debug("Tooltip TagHelper invoked with null or empty GroupKey, ItemKey or TagName. GroupKey = " + GroupKey + ", ItemKey = " + ItemKey + ", TagName = " + TagName);
                output.TagName = "";
                output.Content.SetContent(string.Empty);
                return;
            }

            var text = _translationContext.GetLabel(GroupKey, ItemKey);

            // Razor does not copy bound attributes such as id into output.Attributes, so each one
            // that must reach the page is set here. SetAttribute also replaces any same-named
            // attribute written in the markup.
            output.TagName = TagName;
            output.TagMode = TagMode.StartTagAndEndTag;
            output.Attributes.SetAttribute("id", Id);
            output.Attributes.SetAttribute("data-toggle", "tooltip");
            output.Attributes.SetAttribute("title", text);
            output.Attributes.SetAttribute("class", IconClass);
            // With Color "red" this yields style="color:red;"; with no color given it yields
            // "color:;".
            output.Attributes.SetAttribute("style", "color:" + Color + ";");

            // Any value other than the four named positions falls back to bottom, the same as
            // Bottom.
            switch (TooltipPosition)
            {
                case CustomTooltipPositionEnum.Top:
                    output.Attributes.SetAttribute("data-placement", "top");
                    break;
                case CustomTooltipPositionEnum.Bottom:
                    output.Attributes.SetAttribute("data-placement", "bottom");
                    break;
                case CustomTooltipPositionEnum.Left:
                    output.Attributes.SetAttribute("data-placement", "left");
                    break;
                case CustomTooltipPositionEnum.Right:
                    output.Attributes.SetAttribute("data-placement", "right");
                    break;
                default:
                    output.Attributes.SetAttribute("data-placement", "bottom");
                    break;
            }
        }
    }
}
