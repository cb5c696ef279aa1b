/*
 * Handles two POST actions that add a metadata item to the current user's favorites or remove it,
 * and answers with a JSON list holding one UserNotification. Each action calls the favorites
 * layer, then reads the item's main label through MetadataInstanceService. It then picks a success
 * or error key from the Generic.Notifications group and formats the message with that label. A
 * failed add or remove is reported only through the error notification.
 */
namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    using Microsoft.AspNetCore.Mvc;
    using System.Collections.Generic;
    using CalreVik.Front.BLL.MVC.Controllers;
    using CalreVik.Front.BLL.Notification;
    using CalreVik.BLL.Core.Entities.Meta;

    [Area("Common")]
    public class FavoriteController : CalreVikControllerBase
    {
        #region constructor
        public FavoriteController()
        {
        }
        #endregion

        #region Actions

        [HttpPost]
        public IActionResult AddMetadataToFavorites(long metadataId)
        {
            IList<UserNotification> notes = new List<UserNotification>();
            // A null identifier counts as a failed add and selects the error message below; any
            // non-null value counts as success.
            long? idResult = FavoriteManager.AddMetadataToFavorites(NavigationContextManager.UserId.Value, metadataId);
            MetadataInstance currentMetadataInstance = MetadataInstanceService.GetById(metadataId);
            string metadataName = currentMetadataInstance.GetMainLabel();
            if(idResult != null)
            {
                notes.Add(new UserNotification("success", UITranslationProvider.GetLabelFormat("Generic.Notifications", "addFavoriteSuccess",
                metadataName)));
            }
            else
            {
                notes.Add(new UserNotification("error", UITranslationProvider.GetLabelFormat("Generic.Notifications", "addFavoriteError",
               metadataName)));
            }
            return Json(notes);
        }

        [HttpPost]
        public IActionResult RemoveMetadataFromFavorites(long metadataId)
        {
            IList<UserNotification> notes = new List<UserNotification>();
            CalreVik.BLL.Core.Entities.Meta.Favorite favorite = FavoriteService.GetByValues(NavigationContextManager.UserId.Value, metadataId);
            // The favorite is looked up by user and metadata first, so its own id can be passed to
            // the removal; when none exists, the label still comes from the requested metadataId.
            MetadataInstance currentMetadataInstance = MetadataInstanceService.GetById(favorite != null ? favorite.MetadataId.Value : metadataId);
            string metadataName = currentMetadataInstance.GetMainLabel();
            // Short-circuits when no favorite was found, so removal is never attempted and the
            // error notification is sent.
            bool result = favorite != null && FavoriteManager.RemoveMetadataFromFavorites(favorite.Id.Value);
            if ( result == true)
            {
                notes.Add(new UserNotification("success", UITranslationProvider.GetLabelFormat("Generic.Notifications", "removeFavoriteSuccess",
                    metadataName)));
            }
            else
            {
                notes.Add(new UserNotification("error", UITranslationProvider.GetLabelFormat("Generic.Notifications", "removeFavoriteError",
                    metadataName)));
            }
            return Json(notes);
        }
        #endregion
    }
}
