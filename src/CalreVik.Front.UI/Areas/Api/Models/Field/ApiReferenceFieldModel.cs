/*
 * Extends the API field model with a value string and the optional ID of the referenced metadata
 * instance.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Api;

namespace CalreVik.Front.UI.Areas.Api.Models.Field
{
    public class ApiReferenceFieldModel : ApiFieldModel
    {        
        public string Value { get; set; }
        public long? MetadataInstanceIdReferenced { get; set; }       

        public ApiReferenceFieldModel()
        {
        }

    }
}
