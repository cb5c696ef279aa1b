/*
 * Renders a MetadataStateColor element as a <span> whose background is the display colour of the
 * given workflow State, or renders nothing when no State is bound.
 */
using Microsoft.AspNetCore.Razor.TagHelpers;
using NLog;
using CalreVik.BLL.Core.Entities.Workflows;

namespace CalreVik.Front.BLL.MVC.TagHelpers
{
    [HtmlTargetElement("MetadataStateColor")]
    public class MetadataStateColorTagHelper : TagHelper
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// State whose color is displayed
        /// </summary>
        [HtmlAttributeName("state")]
        public State State { get; set; }

        /// <summary>
        /// Class to for the displayed color
        /// </summary>
        [HtmlAttributeName("class")]
        public string Class { get; set; }

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            if (State == null)
            {
                Logger.Debug("StateColorTagHelper invoked without State");
                output.TagName = "";
                output.Content.SetContent(string.Empty);
                return;
            }

            // The tag mode is left as written, so content inside the source element stays inside
            // the span.
            output.TagName = "span";

            if (!string.IsNullOrEmpty(Class))
            {
                output.Attributes.SetAttribute("class", Class);
            }

            // DisplayColor is written into the style unchanged; with an empty colour no style
            // attribute is set.
            if (!string.IsNullOrEmpty(State.DisplayColor))
            {
                output.Attributes.SetAttribute("style ", "background-color:" + State.DisplayColor);
            }
        }
    }
}
