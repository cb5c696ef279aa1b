/*
 * Renders a MetadataStateColor element as a span whose background shows a workflow state's display
 * colour, with optional caller classes. Without a state, the element is removed and a debug
 * message is logged.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using Microsoft.AspNetCore.Razor.TagHelpers;
using NLog;

namespace CalreVik.Front.BLL.MVC.TagHelpers
{
    [HtmlTargetElement("MetadataStateColor")]
    public class MetadataStateColorTagHelper : TagHelper
    {
        #region Properties

        [HtmlAttributeName("state")]
        public State State { get; set; }

        [HtmlAttributeName("class")]
        public string Class { get; set; }
        
        #endregion

        #region Fields

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        
        #endregion

        #region Methods

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            if (State == null)
            {
                Logger.Debug("StateColorTagHelper invoked without State");
                output.TagName = "";
                output.Content.SetContent(string.Empty);
                return;
            }

            // The tag mode is not changed, so the span keeps the form the element was written in
            // within the view.
            output.TagName = "span";

            if (!string.IsNullOrEmpty(Class))
            {
                output.Attributes.SetAttribute("class", Class);
            }
            // A state with no colour still renders the span, just without a style.
            if (!string.IsNullOrEmpty(State.DisplayColor))
            {
                output.Attributes.SetAttribute("style ", "background-color:" + State.DisplayColor + "");
            }
        }

        #endregion
    }
}
