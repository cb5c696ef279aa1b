/*
 * Renders a UserPicture element as an img showing the navigation context's current user's
 * medium-sized profile picture, with an optional id and classes. When the picture service returns
 * no path, a warning naming the user is logged and the element is removed. The refreshImgCache
 * attribute adds a changing query string so the browser fetches the picture again instead of using
 * its cached copy.
 */
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Feedback;
using CalreVik.BLL.Core.Entities.Security.User;
using Microsoft.AspNetCore.Razor.TagHelpers;
using NLog;
using System;
using CalreVik.Framework.Net.Url;

namespace CalreVik.Front.BLL.MVC.TagHelpers
{
    [HtmlTargetElement("UserPicture")]
    public class UserPictureTagHelper : TagHelper
    {
        #region Properties

        [HtmlAttributeName("class")]
        public string Class { get; set; }

        [HtmlAttributeName("id")]
        public string Id { get; set; }

        /// <summary>
        /// When true, a tick-based query string is added to the picture URL on every render.
        /// </summary>
        [HtmlAttributeName("refreshImgCache")]
        public bool RefreshImgCache { get; set; }

        #endregion

        #region Ctor

        public UserPictureTagHelper(IUserPictureService userPictureService, INavigationContextManager navigationContextManager)
        {
            _userPictureService = userPictureService;
            _navigationContextManager = navigationContextManager;
        }

        #endregion

        #region Fields
        
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IUserPictureService _userPictureService;

        private readonly INavigationContextManager _navigationContextManager;

        #endregion

        #region Methods

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            // The user comes from the navigation context and not from an attribute, so every
            // UserPicture element on a page shows the same user's picture.
            string profilePicture = _userPictureService.GetForUser(_navigationContextManager.User, UserPicturePredefinedFormats.Medium, true);
            if (profilePicture == null)
            {
                Logger.Warn($"Impossible to load user profile picture for user {_navigationContextManager.User.PrintableIdentifier}");
                output.TagName = "";
                output.Content.SetContent(string.Empty);
                return;
            }

            CreateImgTag(output, profilePicture);
        }

        private void CreateImgTag(TagHelperOutput output, string picturePath)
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
            output.TagMode = TagMode.SelfClosing;

            // Class and Id are copied only when they are set, so an omitted attribute is not
            // written out.
            if (Class != null)
            {
                output.Attributes.SetAttribute("class", Class);
            }

            if (Id != null)
            {
                output.Attributes.SetAttribute("id", Id);
            }

            if (picturePath != null)
            {
                if (RefreshImgCache)
                {
                    // Ticks change on every render, so the src becomes the path followed by
                    // ?updated= and the current tick count, a new URL on each request.
                    picturePath = $"{picturePath}?updated={DateTime.Now.Ticks}";
                }

                output.Attributes.SetAttribute("src", picturePath);

            }
        }

        #endregion
    }
}
