/*
 * Renders a MenuPicture element as the picture of a menu item found by internal name. A picture
 * key with no dot becomes an <i> icon; any other key becomes an <img>. An unknown menu name
 * renders nothing.
 */
using Microsoft.AspNetCore.Razor.TagHelpers;
using System;
using NLog;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Entities.Features;

namespace CalreVik.Front.BLL.MVC.TagHelpers
{
    [HtmlTargetElement("MenuPicture")]
    public class MenuPictureTagHelper : TagHelper
    {
        private readonly IMenuService _menuService;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public MenuPictureTagHelper(IMenuService menuService)
        {
            _menuService = menuService;
        }

        [HtmlAttributeName("Menu")]
        public string MenuInternalName { get; set; }

        [HtmlAttributeName("class")]
        public string Class { get; set; }

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            IMenuItem menuItem = _menuService.GetByInternalName(MenuInternalName);

            if (menuItem != null)
            {
                this.CreateImgTag(output, menuItem.PictureKey, menuItem.Area);
            }
            else
            {
                // An empty tag name with empty content makes the element render nothing at all.
                output.TagName = "";
                output.Content.SetContent(string.Empty);
            }
        }

        private void CreateImgTag(TagHelperOutput output, string picture, string area)
        {
            // With no picture key, the output is left as Razor built it from the source element.
            if (string.IsNullOrEmpty(picture))
                return;

            // A dot marks a file path. For example, icons/menu.png becomes an img src, while fas
            // fa-home becomes the classes of an <i> with a closing tag.
            if (!picture.Contains("."))
            {
                output.TagName = "i";
                output.Attributes.SetAttribute("class", $"{picture} mr-3 {Class}");
                output.TagMode = TagMode.StartTagAndEndTag;
            }
            else
            {
                output.TagName = "img";
                output.Attributes.SetAttribute("src", picture);
                output.TagMode = TagMode.SelfClosing;

                var imgClass = Class;
                // Items of the Import area also get technology-picture in front of the custom
                // classes.
                if (area == "Import")
                {
                    imgClass = $"technology-picture {Class}";
                }

                output.Attributes.SetAttribute("class", imgClass);
            }
            
        }
    }
}
