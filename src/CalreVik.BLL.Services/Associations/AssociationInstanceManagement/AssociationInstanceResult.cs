/*
 * Plain data holder for an association instance, its nullable Id, several display strings, an
 * AssociationInstanceResultEnum value and a RefreshPortal flag. It has no behaviour of its own.
 */
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.BLL.Services.Associations.AssociationInstanceManagement
{
    public class AssociationInstanceResult
    {
        public long? AssociationInstanceId { get; set; }

        public string AssociationInstanceMainLabel { get; set; }

        public string LinkTypeLabel { get; set; }

        public string FirstMetadataNames { get; set; }   

        public string LastMetadataName { get; set; }

        public AssociationInstanceResultEnum AssociationInstanceResultEnum { get; set; }

        public AssociationInstance AssociationInstance { get; set; }

        public bool RefreshPortal { get; set; }      

    }
}
