/*
 * Serves two JSON endpoints for the signed-in user's metadata subscriptions. Subscribing returns
 * the posted model with a notification and, on success, the new subscription id. Unsubscribing
 * returns only a list of notifications. Both pass the user id from NavigationContextManager to the
 * subscription manager and pick success or error labels from the Generic.Notifications group.
 */
using CalreVik.BLL.Core.DependencyInjection;
using CalreVik.BLL.Services.Meta.Subscription;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Common.Models.MetadataSubscription;
using CalreVik.Framework.Exceptions;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    [Area("Common")]
    public class MetadataSubscriptionController : CalreVikControllerBase
    {
        /// <summary>
        /// Does every subscription read and write for this controller; the controller keeps no
        /// other state.
        /// </summary>
        private readonly ISubscriptionManager _subscriptionManager;

        public MetadataSubscriptionController(ISubscriptionManager subscriptionManager)
        {
            _subscriptionManager = subscriptionManager;
        }

        [HttpPost]
        public IActionResult SubscribeMetadata([FromBody] SubscriptionActionViewModel subscriptionActionViewModel)
        {
            var subscribeId = _subscriptionManager.MetadataSubscribe(NavigationContextManager.UserId.Value, subscriptionActionViewModel.MetadataId, subscriptionActionViewModel.IsMetadataParent);
            // A null result counts as failure, and Id then keeps whatever value was posted.
            if (subscribeId.HasValue)
            {
                subscriptionActionViewModel.Notifications.Add(new UserNotification("success", UITranslationProvider.GetLabel("Generic.Notifications", "subscriptionSuccess", null), null));
                subscriptionActionViewModel.Id = subscribeId;
            }
            else
            {
                subscriptionActionViewModel.Notifications.Add(new UserNotification("error", UITranslationProvider.GetLabel("Generic.Notifications", "subscriptionError", null), null));
            }
            // The whole model is returned, so the client also gets its MetadataId and
            // IsMetadataParent back.
            return Json(subscriptionActionViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult UnsubscribeMetadata(long subscribeId)
        {
            IList<UserNotification> userNotifications = new List<UserNotification>();
            // Only a subscription of the signed-in user is removed.
            var isSuccess = _subscriptionManager.GetAllSubscriptionsForUser(NavigationContextManager.UserId.Value).Any(s => s.Id == subscribeId)
                            && _subscriptionManager.MetadataUnsubscribe(subscribeId);
            // Since && short-circuits, MetadataUnsubscribe is never called for an id outside the
            // user's subscriptions, and that case gets the same error as a failed removal.
            if (isSuccess)
            {
                userNotifications.Add(new UserNotification("success", UITranslationProvider.GetLabel("Generic.Notifications", "unsubscriptionSuccess", null), null));
            }
            else
            {
                userNotifications.Add(new UserNotification("error", UITranslationProvider.GetLabel("Generic.Notifications", "unsubscriptionError", null), null));
            }
            return Json(userNotifications);
        }
    }
}
