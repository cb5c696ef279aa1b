/*
 * Holds the audit data and field values shared by exported elements, and turns stored creator and
 * updater ids into display names through the user service.
 */
using System;
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;

namespace CalreVik.BLL.Services.Export
{
    public class ElementExportBase
    {
        public string CreationUserName { get; set; }
        public DateTime? CreationTime { get; set; }

        public string UpdateUserName { get; set; }
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// Starts as an empty list, so callers can add entries without a null check.
        /// </summary>
        public List<FieldAndFieldValueExport> FieldsAndFieldValues { get; set; }

        public ElementExportBase()
        {
            this.FieldsAndFieldValues = new List<FieldAndFieldValueExport>();
        }

        /// <summary>
        /// Creation and update data are filled independently: when an id is absent, that name and
        /// time stay unset, even if the element carries a time.
        /// </summary>
        public void LoadTrackingFields(IUserService userService, ITrackableElement element)
        {
            if (element.CreationUserId.HasValue)
            {
                var user = userService.GetById(element.CreationUserId.Value, false, false);
                this.CreationUserName = $"{user.FirstName} {user.LastName}";
                this.CreationTime = element.CreationTime;
            }
            if (element.UpdateUserId.HasValue)
            {
                var user = userService.GetById(element.UpdateUserId.Value, false, false);
                this.UpdateUserName = $"{user.FirstName} {user.LastName}";
                this.UpdateTime = element.UpdateTime;
            }
        }
    }

    public class FieldAndFieldValueExport
    {
        public string FieldValue { get; set; }
        public long FieldId { get; set; }
        public long? FieldValueId { get; set; }
        public int DisplayOrder { get; set; }
    }
}
