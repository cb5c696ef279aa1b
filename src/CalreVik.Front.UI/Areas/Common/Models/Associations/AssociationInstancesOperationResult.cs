/*
 * Carries the outcome of an association instance operation: user notifications, starting as an
 * empty list, and whether the portal needs refreshing.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using CalreVik.Front.BLL.Notification;

namespace CalreVik.Front.UI.Areas.Common.Models.Associations
{
    public class AssociationInstancesOperationResult
    {
        public AssociationInstancesOperationResult()
        {
            Notifications = new List<UserNotification>();
        }
        public List<UserNotification> Notifications { get; set; }

        public bool RequiredPortalRefresh { get; set; }
    }
}
