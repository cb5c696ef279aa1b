/*
 * Renders a MetadataPicture element as the picture of a metadata instance's type. The picture
 * service gives either an image path or, when there is none, a CSS class for an i element. The
 * workflow state's display colour becomes a background colour, and the tooltip joins the type
 * label with the state label. Missing or deleted metadata removes the element and logs a debug
 * message.
 */
using System;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using Microsoft.AspNetCore.Razor.TagHelpers;
using NLog;

namespace CalreVik.Front.BLL.MVC.TagHelpers
{
    [HtmlTargetElement("MetadataPicture")]
    public class MetadataPictureTagHelper : TagHelper
    {
        #region Properties

        [HtmlAttributeName("metadata")]
        public MetadataInstance Metadata { get; set; }

        [HtmlAttributeName("class")]
        public string Class { get; set; }
        
        #endregion

        #region Ctor

        public MetadataPictureTagHelper(IMetadataTypePictureService pictureService)
        {
            _pictureService = pictureService;
        }

        #endregion

        #region Fields

        private readonly IMetadataTypePictureService _pictureService;

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        
        #endregion

        #region Methods

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            MetadataInstance metadata = Metadata;

            if (metadata == null)
            {
                Logger.Debug("MetadataPictureTagHelper invoked without metadataId");
                output.TagName = "";
                output.Content.SetContent(string.Empty);
                return;
            }

            // Deleted metadata is hidden the same way as missing metadata.
            if (metadata == null || metadata.IsDeleted)
            {
                Logger.Debug($"Metadata with id {metadata.Id} was not existing");
                output.TagName = "";
                output.Content.SetContent(string.Empty);
                return;
            }

            var picture = _pictureService.GetPictureFor(metadata.MetadataType);
            // Null when the metadata has no state, in which case no style attribute is written.
            var pictureColor = metadata.State?.DisplayColor;
            // The service class and the caller's classes are joined with a space and then trimmed,
            // so a null Class leaves only the service class and a null service class leaves only
            // Class.
            var pictureClass = (_pictureService.GetClassFor(metadata.MetadataType) + " " + Class).Trim();
            // For example, a type labelled Document in state Draft gives the tooltip Document
            // (Draft).
            var tooltip = metadata.MetadataType.GetLabel();
            if (metadata.State != null)
            {
                tooltip = $"{tooltip} ({metadata.State.GetLabel()})";
            }
            
            CreateImgTag(output, picture, pictureColor, pictureClass, tooltip);
        }

        /// <summary>
        /// A null path means the picture is drawn by CSS classes on an i element, which needs an
        /// explicit closing tag. An image path gives a self-closing img with that src.
        /// </summary>
        private void CreateImgTag(TagHelperOutput output, string picturePath, string pictureColor, string pictureClass, string tooltip)
        {
            if (picturePath == null)
            {
                output.TagName = "i";
            }
            else
            {
                output.TagName = "img";
            }
            // Force close tag for Img
            output.TagMode = picturePath == null ? TagMode.StartTagAndEndTag : TagMode.SelfClosing;

            if (picturePath != null)
            {
                output.Attributes.SetAttribute("src", picturePath);
            }

            if (pictureColor != null)
            {
                output.Attributes.SetAttribute("style ", "background-color:" + pictureColor + "");
            }

            // The caller builds pictureClass by concatenation, so it is never null on that path
            // and the class attribute is always written.
            if (pictureClass != null)
            {
                output.Attributes.SetAttribute("class", pictureClass);
            }

            if (tooltip != null)
            {
                output.Attributes.SetAttribute("alt", tooltip);
                output.Attributes.SetAttribute("title", tooltip);
            }
        }

        #endregion
    }
}
