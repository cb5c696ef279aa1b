/*
 * Result of checking an association instance: it carries the instance, its id and a list of
 * metadata instances, which the constructor sets to an empty list so it is not null at creation.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.BLL.Api.Result
{
    public class CheckAssociationResult : CheckElementResult
    {
        public AssociationInstance AssociationInstance { get; set; }
        public long? AssociationInstanceId { get; set; }
        public List<MetadataInstance> MetadataInstances { get; set; }
        
        public CheckAssociationResult()
        {
            Messages = new ();
            MetadataInstances = new ();
        }
    }
}
