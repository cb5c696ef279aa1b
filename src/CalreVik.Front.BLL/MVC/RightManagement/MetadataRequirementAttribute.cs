/*
 * Attribute applying MetadataRequirementFilter with the metadata type name; the other constructor
 * arguments come from dependency injection.
 */
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.BLL.MVC.RightManagement
{
    public class MetadataRequirementAttribute : TypeFilterAttribute
    {
        public MetadataRequirementAttribute(string metadataType) : base(typeof(MetadataRequirementFilter))
        {
            Arguments = new object[] { metadataType };
        }
    }
}
