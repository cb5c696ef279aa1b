/*
 * Converts association link type rows to AssociationLinkType entities and back. It copies the key,
 * internal name, description and display order. The name and description are set through
 * SetInternalFields when loading.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.DAL.Model;
using Omu.ValueInjecter;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    public class AssociationLinkTypesRecordDALToBLLMapper : BaseMapper<AssociationLinkTypesRecord, AssociationLinkType>
    {
        public override AssociationLinkType Map(AssociationLinkTypesRecord source)
        {
            var result = new AssociationLinkType();
            MapToInstance(source, result);
            return result;
        }

        public override AssociationLinkTypesRecord ReverseMap(AssociationLinkType source)
        {
            var result = new AssociationLinkTypesRecord();
            ReverseMapToInstance(source, result);
            return result;
        }

        public override void MapToInstance(AssociationLinkTypesRecord source, AssociationLinkType target)
        {
            target.Id = source.AssociationLinkTypeId;
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
        }

        public override void ReverseMapToInstance(AssociationLinkType source, AssociationLinkTypesRecord target)
        {
            // Only the key is optional here. A new entity leaves the record's default key, while
            // the name, description and display order are always copied.
            if (source.Id != null)
            {
                target.AssociationLinkTypeId = source.Id.Value;
            }
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
