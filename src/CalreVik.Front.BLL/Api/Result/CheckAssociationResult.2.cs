/*
 * Result of checking an association instance, carrying the instance, its nullable id and a list of
 * metadata instances that the constructor starts empty, alongside the inherited messages.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Api.Result
{
    public class CheckAssociationResult : CheckElementResult
    {
        public List<MetadataInstance> MetadataInstances { get; set; }
        public AssociationInstance AssociationInstance { get; set; }
        public long? AssociationInstanceId { get; set; }

        public CheckAssociationResult()
        {
            Messages = new List<string>();
            MetadataInstances = new List<MetadataInstance>();
        }

    }
}
