/*
 * Page model for the organization recycle bin. The constructor routes it to
 * Organization/RecycleBin/Index, enables help, the top bar, the right menu in its Organization
 * context, and action tracking under "Management". It hides the user profile button.
 */
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.BLL.Core.Entities.Meta;
using Microsoft.AspNetCore.Http;
using System;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Organization.Models.RecycleBin
{
    public class RecycleBinViewModel: CalreVikViewModelBase
    {
        public RecycleBinViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            ControllerLabel = "RecycleBin";
            ActionLabel = "Index";
            AreaLabel = "Organization";

            DisplayingHelp = true;
            DisplayingUserProfileButton = false;

            ActiveActionTracking = true;
            ActionTrackingContext = "Management";

            DisplayingRightMenu = true;
            DisplayingTopBar = true;
            RightMenuContext = RightMenuContextMenu.Organization;            
        }            

        public bool UserHasRestoreMetadataRight { get; set; }
    }
}
