/*
 * Converts association link termination rows to AssociationLinkTermination entities and back. It
 * needs no services. The name and description go in through SetInternalFields when loading, and
 * come back out through the InternalName and InternalDescription properties when saving.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.DAL.Model;
using Omu.ValueInjecter;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    public class AssociationLinkTerminationsRecordDALToBLLMapper : BaseMapper<AssociationLinkTerminationsRecord, AssociationLinkTermination>
    {
        public override AssociationLinkTermination Map(AssociationLinkTerminationsRecord source)
        {
            var result = new AssociationLinkTermination();
            MapToInstance(source, result);
            return result;
        }

        public override AssociationLinkTerminationsRecord ReverseMap(AssociationLinkTermination source)
        {
            var result = new AssociationLinkTerminationsRecord();
            ReverseMapToInstance(source, result);
            return result;
        }

        public override void MapToInstance(AssociationLinkTerminationsRecord source, AssociationLinkTermination target)
        {
            target.Id = source.AssociationLinkTerminationId;

            target.AssociationLinkTypeId = source.AssociationLinkTypeId;
            // Name and description are set together through SetInternalFields rather than through
            // separate property assignments.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
            target.PictureKey = source.PictureKey;
            target.StyleKey = source.StyleKey;
        }

        public override void ReverseMapToInstance(AssociationLinkTermination source, AssociationLinkTerminationsRecord target)
        {
            if (source.Id != null)
            {
                target.AssociationLinkTerminationId = source.Id.Value;
            }

            // The link type id is read through Value without a check, so a termination must belong
            // to a link type before it is reverse mapped.
            target.AssociationLinkTypeId = source.AssociationLinkTypeId.Value;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
            target.PictureKey = source.PictureKey;
            target.StyleKey = source.StyleKey;
        }
    }
}
