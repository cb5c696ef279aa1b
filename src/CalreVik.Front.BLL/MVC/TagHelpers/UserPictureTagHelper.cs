/*
 * Renders a UserPicture element as a user's picture. IsNew forces a generic user icon. Otherwise
 * the bound User, or else the navigation context's current user, is passed to IUserPictureService.
 * A returned path becomes an <img>, and a null path becomes a coloured span with the user's
 * initials. Id and custom classes are copied to the element that is produced.
 */
using CalreVik.BLL.Core.Authentication;
using Microsoft.AspNetCore.Razor.TagHelpers;
using System;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using CalreVik.BLL.Core.Entities.Users;
using NLog;

namespace CalreVik.Front.BLL.MVC.TagHelpers
{
    [HtmlTargetElement("UserPicture")]
    public class UserPictureTagHelper : TagHelper
    {
        private readonly IUserPictureService _userPictureService;
        private readonly INavigationContextManager _navigationContextManager;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public UserPictureTagHelper(IUserPictureService userPictureService, INavigationContextManager navigationContextManager)
        {
            _userPictureService = userPictureService;
            _navigationContextManager = navigationContextManager;
        }

        [HtmlAttributeName("class")]
        public string Class { get; set; }

        [HtmlAttributeName("id")]
        public string Id { get; set; }

        [HtmlAttributeName("refreshImgCache")]
        public bool RefreshImgCache { get; set; }

        [HtmlAttributeName("format")]
        public UserPictureFormat ImageFormat { get; set; }

        [HtmlAttributeName("user")]
        public User User { get; set; }

        [HtmlAttributeName("isNew")]
        public bool IsNew { get; set; } = false;

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            // New users get the generic icon even when a User is bound.
            if(IsNew)
            {
                CreateDefaultUserAvatar(output, null);
                return;
            }

            // An explicitly bound User takes precedence over the user of the current navigation
            // context.
            IUserExtendedInfos user = User ?? _navigationContextManager.User;

            string picturePath = _userPictureService.GetForUser(user, ImageFormat);

            if (picturePath == null)
            {
                CreateDefaultUserAvatar(output, user);
                return;
            }

            this.CreateImgTag(output, picturePath);
        }

        private void CreateDefaultUserAvatar(TagHelperOutput output, IUserExtendedInfos user)
        {
            if (user != null)
            {
                output.TagName = "span";

                // Initials are the upper-cased first letters of first and last name; for example,
                // ada and lovelace give AL. An empty name part is skipped, so two empty parts give
                // an empty span.
                string shortName = (string.IsNullOrEmpty(user.FirstName) ? "" : user.FirstName.Substring(0, 1).ToUpper()) + (string.IsNullOrEmpty(user.LastName) ? "" : user.LastName.Substring(0, 1).ToUpper());

                output.Content.SetContent(shortName);

                // The avatar class is appended to the Class property, which is written as the
                // class attribute at the end; a null Class yields the appended name alone.
                Class += " default-user-avatar";

                string defaultColor = _userPictureService.GetDefaultColorForUser(user);
                output.Attributes.SetAttribute("style", "background-color:" + defaultColor + ";");
            }
            else
            {
                // Without a user, a large Font Awesome user icon is shown instead of initials.
                output.TagName = "i";
                output.Attributes.SetAttribute("style", "font-size: 150px!important;");
                Class += " fa-solid fa-user";
            }

            if (Id != null)
            {
                output.Attributes.SetAttribute("id", Id);
            }

            output.Attributes.SetAttribute("class", Class);
        }

        /// <summary>
        /// Called from Process only with a non-null path, so the &lt;img&gt; branch is the one
        /// taken; class and id are set only when given.
        /// </summary>
        private void CreateImgTag(TagHelperOutput output, string picturePath)
        {
            // by default : picture is an image located in some folder
            if (picturePath == null)
            {
                output.TagName = "i";
            }
            else
            {
                output.TagName = "img";
                output.TagMode = TagMode.SelfClosing;
            }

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
                // The tick-count query string differs on each render, which makes the browser
                // fetch the image again rather than reuse a cached one.
                if (RefreshImgCache)
                {
                    picturePath = $"{picturePath}?updated={DateTime.Now.Ticks}";
                }

                output.Attributes.SetAttribute("src", picturePath);
            }
        }
    }
}
