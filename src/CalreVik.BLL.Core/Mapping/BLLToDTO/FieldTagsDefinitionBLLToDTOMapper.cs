/*
 * Converts field tag definitions, and the links between a field tag definition and a data type,
 * between business entities and their DTOs in both directions. In each mapper, Map and ReverseMap
 * create a new object and pass it to the matching ...ToInstance method. That way each direction's
 * property list exists in one place and can also be applied to an object that already exists. The
 * two mappers share no state and can be called in any order.
 */
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class FieldTagsDefinitionBLLToDTOMapper : BaseMapper<Entities.Meta.FieldTagsDefinition, FieldTagsDefinitionDTO>
    {
        public override FieldTagsDefinitionDTO Map(Entities.Meta.FieldTagsDefinition source)
        {
            var ret = new FieldTagsDefinitionDTO();
            this.MapToInstance(source, ret);
            return ret;
        }

        public override Entities.Meta.FieldTagsDefinition ReverseMap(FieldTagsDefinitionDTO source)
        {
            var ret = new Entities.Meta.FieldTagsDefinition();
            this.ReverseMapToInstance(source, ret);
            return ret;
        }

        /// <summary>
        /// Only these five properties are written, by plain assignment; any other state already on
        /// target stays as it was.
        /// </summary>
        public override void MapToInstance(Entities.Meta.FieldTagsDefinition source, FieldTagsDefinitionDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
            target.Enabled = source.Enabled;
        }

        public override void ReverseMapToInstance(FieldTagsDefinitionDTO source, Entities.Meta.FieldTagsDefinition target)
        {
            target.Id = source.Id;
            // Name and description are passed to the entity together through SetInternalFields
            // rather than through two setters, so whatever that method does with them applies
            // here; the other three properties are copied directly.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
            target.Enabled = source.Enabled;
        }
    }
    public class FieldTagsDefinitionDataTypeBLLToDTOMapper : BaseMapper<Entities.Meta.FieldTagsDefinitionDataType, FieldTagsDefinitionDataTypeDTO>
    {
        public override FieldTagsDefinitionDataTypeDTO Map(Entities.Meta.FieldTagsDefinitionDataType source)
        {
            var ret = new FieldTagsDefinitionDataTypeDTO();
            this.MapToInstance(source, ret);
            return ret;
        }

        public override Entities.Meta.FieldTagsDefinitionDataType ReverseMap(FieldTagsDefinitionDataTypeDTO source)
        {
            var ret = new Entities.Meta.FieldTagsDefinitionDataType();
            this.ReverseMapToInstance(source, ret);
            return ret;
        }

        /// <summary>
        /// Only identifiers are copied: the link row's own Id and the two foreign keys. A DTO
        /// mapped to an entity and back therefore returns the same three values.
        /// </summary>
        public override void MapToInstance(Entities.Meta.FieldTagsDefinitionDataType source, FieldTagsDefinitionDataTypeDTO target)
        {
            target.Id = source.Id;
            target.FieldTagsDefinitionId = source.FieldTagsDefinitionId;
            target.DataTypeId = source.DataTypeId;
        }

        public override void ReverseMapToInstance(FieldTagsDefinitionDataTypeDTO source, Entities.Meta.FieldTagsDefinitionDataType target)
        {
            target.Id = source.Id;
            target.FieldTagsDefinitionId = source.FieldTagsDefinitionId;
            target.DataTypeId = source.DataTypeId;
        }

        public FieldTagsDefinitionDataTypeBLLToDTOMapper()
        {
        }
    }
}
