/*
 * Renders a CustomTooltip element as a Bootstrap tooltip icon. TagName sets the element name, a
 * translation label looked up by the group and item keys gives the tooltip text, and IconClass and
 * Color set how the icon looks. TooltipPosition becomes the data-placement value. When any of
 * GroupKey, ItemKey or TagName is blank, nothing is rendered and a debug message is logged.
 */
using CalreVik.Front.BLL.Enums;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using Microsoft.AspNetCore.Razor.TagHelpers;
using NLog;

namespace CalreVik.Front.BLL.MVC.TagHelpers
{
    [HtmlTargetElement("CustomTooltip")]
    public class CustomTooltipTagHelper : TagHelper
    {
        #region Properties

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

        /// <summary>
        /// Tooltip position relative to icon displayed
        /// </summary>
        [HtmlAttributeName("tooltipPosition")]
        public CustomTooltipPositionEnum TooltipPosition { get; set; }

        /// <summary>
        /// Name of the HTML element written out, such as span or i. A blank value suppresses the
        /// whole output, just like a missing key.
        /// </summary>
        [HtmlAttributeName("tagName")]
        public string TagName { get; set; }

        #endregion

        #region Fields

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Gives labels by group and item key. It is set once in the constructor and read in
        /// Process.
        /// </summary>
        private readonly IUITranslationProvider _translationContext;

        #endregion

        #region Constructors

        public CustomTooltipTagHelper(IUITranslationProvider translationContext)
        {
            _translationContext = translationContext;
        }

        #endregion

        #region Methods

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            // Id, Color and IconClass are not checked. Only the two keys and the element name are
            // needed to render anything.
            if (string.IsNullOrWhiteSpace(GroupKey) || string.IsNullOrWhiteSpace(ItemKey) || string.IsNullOrWhiteSpace(TagName))
            {
                Logger.Debug($"Tooltip TagHelper invoked with null or empty GroupKey, ItemKey or TagName. GroupKey = {GroupKey}, ItemKey = {ItemKey}, TagName = {TagName}");
                // An empty tag name drops the start and end tags, and clearing the content removes
                // the inner markup, so the element disappears from the page.
                output.TagName = "";
                output.Content.SetContent(string.Empty);
                return;
            }

            // The label goes into the title attribute, which is where Bootstrap's tooltip reads
            // its text.
            var label = _translationContext.GetLabel(GroupKey, ItemKey);

            output.TagName = TagName;
            // Forces an explicit closing tag even if the Razor element was written self-closing.
            output.TagMode = TagMode.StartTagAndEndTag;
            output.Attributes.SetAttribute("id", Id);

            // Configure Bootstrap tooltip
            output.Attributes.SetAttribute("data-toggle", "tooltip");
            output.Attributes.SetAttribute("title", label);
            output.Attributes.SetAttribute("class", IconClass);
            // Color is inserted as it is: for example, red gives style="color:red;".
            output.Attributes.SetAttribute("style", $"color:{Color};");

            // Configure Position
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
                // Any value other than the four named positions falls back to bottom placement.
                default:
                    output.Attributes.SetAttribute("data-placement", "bottom");
                    break;
            }
        }

        #endregion
    }
}
