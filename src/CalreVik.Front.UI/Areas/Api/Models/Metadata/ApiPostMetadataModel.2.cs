/*
 * Incoming metadata payload: a target domain, a reference-data flag and the field values to store.
 */
using CalreVik.Front.UI.Areas.Api.Models.Field;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Api.Models.Metadata
{
    public class ApiPostMetadataModel
    {
        public long DomainId { get; set; }

        public bool IsReferenceData { get; set; }

        public List<ApiPostFieldValueModel> FieldValues { get; set; }

        /// <summary>
        /// FieldValues starts empty, so a payload that omits it leaves an empty list rather than
        /// null.
        /// </summary>
        public ApiPostMetadataModel()
        {
            FieldValues = new List<ApiPostFieldValueModel>();
        }
    }
}
