/*
 * Renders a MenuPicture element as the picture of the menu item found by its internal name. The
 * picture is either a Font Awesome icon on an i tag or an image on an img tag, and an unknown menu
 * name removes the element from the output.
 */
using System;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Abstractions;
using Microsoft.AspNetCore.Razor.TagHelpers;
using NLog;

namespace CalreVik.Front.BLL.MVC.TagHelpers
{
    [HtmlTargetElement("MenuPicture")]
    public class MenuPictureTagHelper : TagHelper
    {
        #region Properties

        /// <summary>
        /// In markup this attribute is written Menu, and its value is passed unchanged to the menu
        /// service lookup.
        /// </summary>
        [HtmlAttributeName("Menu")]
        public string MenuInternalName { get; set; }

        #endregion

        #region Fields
        
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IMenuService _menuService;

        #endregion

        #region Ctor

        public MenuPictureTagHelper(IMenuService menuService)
        {
            _menuService = menuService;
        }

        #endregion

        #region Methods
        
        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            IMenuItem menuItem = _menuService.GetByInternalName(MenuInternalName);

            if (menuItem != null)
            {
                CreateImgTag(output, menuItem.PictureKey);
            }
            else
            {
                output.TagName = "";
                output.Content.SetContent(string.Empty);
            }
        }


        private void CreateImgTag(TagHelperOutput output, string picture)
        {
            // An empty key returns before any tag or attribute is set, so the output keeps
            // whatever Razor gave it.
            if (string.IsNullOrEmpty(picture))
            {
                return;
            }

            // A dot marks a file path: a value like fa fa-folder becomes an i tag, while a value
            // like a .png path becomes an img tag with that src.
            if (!picture.Contains("."))
            {
                // Picture format is a font-awesome class (example : <i class="fa fa-folder">)
                output.TagName = "i";
                output.Attributes.SetAttribute("class", picture);
                output.TagMode = TagMode.StartTagAndEndTag;
            }
            else
            {
                // Picture format is an image relative path (example: <img src="~/Static/Images/default_profil_picture.png">)
                output.TagName = "img";
                output.Attributes.SetAttribute("src", picture);
                output.TagMode = TagMode.SelfClosing;
            }
        }

        #endregion
    }
}
