/*
 * Turns a MetadataTypePicture element that has a metadataTypeId attribute into an img tag pointing
 * at the type's picture, or into an i tag that carries only CSS classes when the type has no
 * picture. The type is loaded by id through the metadata type service. The picture service
 * supplies both the image path and the base class. The type's label becomes the alt and title
 * text.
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
    /// <summary>
    /// Renders the picture of a metadata type loaded by id, or nothing when there is no id or no
    /// such type.
    /// </summary>
    [HtmlTargetElement("MetadataTypePicture")]
    public class MetadataTypePictureTagHelper : TagHelper
    {
        #region Properties

        [HtmlAttributeName("metadataTypeId")]
        public long? MetadataTypeId { get; set; }

        /// <summary>
        /// When true, a timestamp query parameter is added to the image path so browsers fetch the
        /// picture again instead of reusing a cached copy.
        /// </summary>
        [HtmlAttributeName("refreshImgCache")]
        public bool RefreshImgCache { get; set; }

        /// <summary>
        /// Extra classes, placed after the class supplied by the picture service.
        /// </summary>
        [HtmlAttributeName("class")]
        public string Class { get; set; }
        
        #endregion

        #region Ctor

        public MetadataTypePictureTagHelper(IMetadataTypePictureService pictureService, IMetadataTypeService metadataTypeService)
        {
            _pictureService = pictureService;
            _metadataTypeService = metadataTypeService;
        }

        #endregion

        #region Fields

        private readonly IMetadataTypePictureService _pictureService;

        private readonly IMetadataTypeService _metadataTypeService;

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        
        #endregion

        #region Methods

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            if (!MetadataTypeId.HasValue)
            {
                Logger.Debug("MetadataTypePictureTagHelper invoked without MetadataTypeId");
                // Clearing the tag name and the content makes the helper output no element and no
                // content.
                output.TagName = "";
                output.Content.SetContent(string.Empty);
                return;
            }

            // The two flags are passed as the metadata type service expects them.
            var metadataType = _metadataTypeService.GetById(MetadataTypeId.Value, true, false);

            // An id with no matching type is treated the same way as a missing id.
            if (metadataType == null)
            {
                Logger.Debug($"MetadataType with id {MetadataTypeId} was not existing");
                output.TagName = "";
                output.Content.SetContent(string.Empty);
                return;
            }

            var picture = _pictureService.GetPictureFor(metadataType);
            // Trim removes the extra space when Class is null or empty; a service class x and a
            // null Class give "x " and then "x".
            var pictureClass = (_pictureService.GetClassFor(metadataType) + " " + Class).Trim();
            var tooltip = metadataType.GetLabel();

            CreateImgTag(output, picture, pictureClass, tooltip);
        }

        private void CreateImgTag(TagHelperOutput output, string picturePath, string pictureClass, string tooltip)
        {
            // Without a picture an i element is used, so the classes alone can display an icon.
            if (picturePath == null)
            {
                output.TagName = "i";
            }
            else
            {
                output.TagName = "img";
            }
            // To force close tag for Img 
            output.TagMode = picturePath == null ? TagMode.StartTagAndEndTag : TagMode.SelfClosing;

            if (picturePath != null)
            {
                // Ticks changes on every render, so each page load gets a new URL and the browser
                // cache is bypassed.
                if (RefreshImgCache)
                {
                    // Assumes the path has no query string of its own, since "?" is appended
                    // directly.
                    picturePath = $"{picturePath}?updated={DateTime.Now.Ticks}";
                }

                output.Attributes.SetAttribute("src", picturePath);
            }

            if (pictureClass != null)
            {
                output.Attributes.SetAttribute("class", pictureClass);
            }

            // The label fills alt for screen readers and title for the hover tooltip.
            if (tooltip != null)
            {
                output.Attributes.SetAttribute("alt", tooltip);
                output.Attributes.SetAttribute("title", tooltip);
            }
        }

        #endregion
    }
}
