/*
 * Converts value lists between the ValueList entity and ValueListDTO in both directions. The
 * entity needs an IEntityTranslationProvider when it is constructed, so the mapper holds the
 * injected provider and hands it to every entity that ReverseMap creates. Map builds a DTO with
 * its parameterless constructor. The ToInstance methods copy identity, parent choice id, name and
 * description, display and sort settings, the selection limit, the audit fields and two flags.
 */
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO.ValueList;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.ValueList
{
    public class ValueListBLLToDTOMapper : BaseMapper<Entities.ValueLists.ValueList, ValueListDTO>
    {
        /// <summary>
        /// Used only by ReverseMap; the forward copy never reads it.
        /// </summary>
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public ValueListBLLToDTOMapper(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }


        public override ValueListDTO Map(Entities.ValueLists.ValueList source)
        {
            var target = new ValueListDTO();

            MapToInstance(source, target);

            return target;
        }

        public override Entities.ValueLists.ValueList ReverseMap(ValueListDTO source)
        {
            var target = new Entities.ValueLists.ValueList(_entityTranslationProvider);

            ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(Entities.ValueLists.ValueList source, ValueListDTO target)
        {
            // The DTO exposes the entity's Id as ValueListId, so an entity with Id 12 yields a DTO
            // whose ValueListId is 12.
            target.ValueListId = source.Id;
            target.ValueListChoiceParentId = source.ValueListChoiceParentId;
            target.InternalName = source.InternalName;
            target.UserCanAddValues = source.UserCanAddValues;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
            target.AlphabeticalSort = source.AlphabeticalSort;
            // MaxSelectionCount is copied as is; neither direction checks its range.
            target.MaxSelectionCount = source.MaxSelectionCount;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;

            target.IsProtected = source.IsProtected;
            target.IsPictureList = source.IsPictureList;

        }

        public override void ReverseMapToInstance(ValueListDTO source, Entities.ValueLists.ValueList target)
        {
            // Reverses the rename, writing ValueListId to Id. The other fields, including
            // IsProtected and IsPictureList, overwrite whatever the target entity already held.
            target.Id = source.ValueListId;
            target.ValueListChoiceParentId = source.ValueListChoiceParentId;
            target.InternalName = source.InternalName;
            target.UserCanAddValues = source.UserCanAddValues;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
            target.AlphabeticalSort = source.AlphabeticalSort;
            target.MaxSelectionCount = source.MaxSelectionCount;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;

            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;

            target.IsProtected = source.IsProtected;
            target.IsPictureList = source.IsPictureList;
        }

    }
}
