/*
 * Renders a MetadataPicture element as the picture of a metadata instance, using
 * IMetadataTypePictureService for the image path and for the type's CSS class. Missing metadata,
 * or metadata that is deleted and cannot be recovered, renders nothing. Otherwise the element
 * becomes an <img> when a path is found, or an <i> icon when the path is null. Its tooltip is made
 * of the type label and, if present, the state label.
 */
using Microsoft.AspNetCore.Razor.TagHelpers;
using System;
using NLog;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.BLL.MVC.TagHelpers
{
    [HtmlTargetElement("MetadataPicture")]
    public class MetadataPictureTagHelper : TagHelper
    {
        private readonly IMetadataTypePictureService _pictureService;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public MetadataPictureTagHelper(IMetadataTypePictureService pictureService)
        {
            _pictureService = pictureService;
        }

        /// <summary>
        /// Metadata whose picture is displayed
        /// </summary>
        [HtmlAttributeName("metadata")]
        public MetadataInstance Metadata { get; set; }

        /// <summary>
        /// True to use MetadataType when Metadata is a technology
        /// </summary>
        [HtmlAttributeName("useSpecificTypeForTechno")]
        public bool UseSpecificTypeForTechno { get; set; }

        /// <summary>
        /// Class to for the displayed image (or icon)
        /// </summary>
        [HtmlAttributeName("class")]
        public string Class { get; set; }

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            if (Metadata == null)
            {
                Logger.Debug("MetadataPictureTagHelper invoked without metadataId");
                output.TagName = "";
                output.Content.SetContent(string.Empty);
                return;
            }

            // Deleted metadata still gets a picture when CanBeRecovered is true.
            if (Metadata == null || (Metadata.IsDeleted && !Metadata.CanBeRecovered))
            {
                Logger.Debug("Metadata with id " + Metadata.Id.ToString() + " was not existing");
                output.TagName = "";
                output.Content.SetContent(string.Empty);
                return;
            }

            bool isSharedFunction = false;
            // Only the overload taking the whole instance reports isSharedFunction; with the type
            // overload the flag stays false and no background colour is set.
            string picturePath = UseSpecificTypeForTechno ? _pictureService.GetPictureFor(Metadata, out isSharedFunction) : _pictureService.GetPictureFor(Metadata.MetadataType);
            string pictureColor = isSharedFunction ? "White" : "";
            // Trim drops the separator when one side is empty; for example, a type class with a
            // null Class gives just the type class.
            string pictureClass = (_pictureService.GetClassFor(Metadata.MetadataType) + " " + Class).Trim();

            // The tooltip reads as the type label, then the state label in parentheses when a
            // state is set.
            string tooltip = Metadata.MetadataType.GetLabel();
            if (Metadata.State != null)
            {
                tooltip += $" ({Metadata.State.GetLabel()})";
            }

            this.CreateImgTag(output, picturePath, pictureColor, pictureClass, tooltip);
        }

        /// <summary>
        /// A null path means the picture is drawn by CSS classes alone, so an &lt;i&gt; with a
        /// closing tag is emitted; a path gives a self-closing &lt;img&gt; with src.
        /// </summary>
        private void CreateImgTag(TagHelperOutput output, string picturePath, string pictureColor, string pictureClass, string tooltip)
        {
            // by default : picture is an image located in some folder
            if (picturePath == null)
            {
                output.TagName = "i";
            }
            else
            {
                output.TagName = "img";
            }

            output.TagMode = picturePath == null ? TagMode.StartTagAndEndTag : TagMode.SelfClosing;

            if (picturePath != null)
            {
                output.Attributes.SetAttribute("src", picturePath);
            }

            if (!string.IsNullOrWhiteSpace(pictureColor))
            {
                output.Attributes.SetAttribute("style ", "background-color:" + pictureColor + " !important");
            }

            // Any tooltip also adds kendo-picture-tooltip to the classes, after the custom ones.
            if (tooltip != null)
            {
                // add tooltip
                output.Attributes.SetAttribute("data-tooltip", tooltip);
                pictureClass += " kendo-picture-tooltip";
            }

            if (pictureClass != null)
            {
                output.Attributes.SetAttribute("class", pictureClass);
            }
        }
    }
}
