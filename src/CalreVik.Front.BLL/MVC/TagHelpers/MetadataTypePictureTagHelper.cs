/*
 * Renders a MetadataTypePicture element as the picture of a metadata type loaded by id. Without an
 * id, or when the lookup returns null, nothing is rendered. Otherwise the picture service supplies
 * an image path and a CSS class, and the type label becomes alt and title. A null path yields an
 * <i> icon styled only by classes.
 */
using Microsoft.AspNetCore.Razor.TagHelpers;
using System;
using NLog;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.Pictures.MetadataPicture;

namespace CalreVik.Front.BLL.MVC.TagHelpers
{
    [HtmlTargetElement("MetadataTypePicture")]
    public class MetadataTypePictureTagHelper : TagHelper
    {
        private readonly IMetadataTypePictureService _pictureService;
        private readonly IMetadataTypeService _metadataTypeService;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public MetadataTypePictureTagHelper(IMetadataTypePictureService pictureService, IMetadataTypeService metadataTypeService)
        {
            _pictureService = pictureService;
            _metadataTypeService = metadataTypeService;
        }

        /// <summary>
        /// Id of a Metadata Type
        /// </summary>
        [HtmlAttributeName("metadataTypeId")]
        public long? MetadataTypeId { get; set; }

        /// <summary>
        /// If true, add a cache prevention param to img source (defined from curent time)
        /// </summary>
        [HtmlAttributeName("refreshImgCache")]
        public bool RefreshImgCache { get; set; }

        /// <summary>
        /// Class to for the displayed image (or icon)
        /// </summary>
        [HtmlAttributeName("class")]
        public string Class { get; set; }

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            if (!MetadataTypeId.HasValue)
            {
                Logger.Debug("MetadataTypePictureTagHelper invoked without MetadataTypeId");
                output.TagName = "";
                output.Content.SetContent(string.Empty);
                return;
            }

            var metadataType = _metadataTypeService.GetById(MetadataTypeId.Value, true, false);
            if (metadataType == null)
            {
                Logger.Debug("MetadataType with id " + MetadataTypeId.ToString() + " was not existing");
                output.TagName = "";
                output.Content.SetContent(string.Empty);
                return;
            }

            // GetPictureFor may return null, which selects the icon form in CreateImgTag.
            var picturePath = _pictureService.GetPictureFor(metadataType);
            // Custom classes follow the service class; Trim removes the space when either part is
            // empty.
            var pictureClass = (_pictureService.GetClassFor(metadataType) + " " + Class).Trim();

            string tooltip = metadataType.GetLabel();

            this.CreateImgTag(output, picturePath, pictureClass, tooltip);
        }

        /// <summary>
        /// Emits a self-closing &lt;img&gt; with src when a path exists, or else an &lt;i&gt; with
        /// start and end tags; class and tooltip attributes are added independently of that choice.
        /// </summary>
        private void CreateImgTag(TagHelperOutput output, string picturePath, string pictureClass, string tooltip)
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
                // A query string holding the current tick count differs on each render, so the
                // browser requests the image again instead of reusing a cached copy; for example,
                // pic.png becomes pic.png?updated= followed by the ticks.
                if (RefreshImgCache)
                {
                    picturePath = $"{picturePath}?updated={DateTime.Now.Ticks}";
                }

                output.Attributes.SetAttribute("src", picturePath);
            }

            if (pictureClass != null)
            {
                output.Attributes.SetAttribute("class", pictureClass);
            }

            // Unlike MetadataPictureTagHelper, the tooltip goes into alt and title, not
            // data-tooltip.
            if (tooltip != null)
            {
                // add tooltip
                output.Attributes.SetAttribute("alt", tooltip);
                output.Attributes.SetAttribute("title", tooltip);
            }
        }
    }
}
