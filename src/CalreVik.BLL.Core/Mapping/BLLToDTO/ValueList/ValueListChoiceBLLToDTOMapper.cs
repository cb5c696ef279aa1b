/*
 * Converts value list choices between the ValueListChoice entity and ValueListChoiceDTO in both
 * directions. The entity constructor takes a translation provider and a value list service, so the
 * mapper stores both and passes them into each entity that ReverseMap creates; Map builds a plain
 * DTO. Both directions delegate to the ToInstance methods, which copy the same twelve properties.
 */
using System;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO.ValueList;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.ValueList
{
    public class ValueListChoiceBLLToDTOMapper : BaseMapper<ValueListChoice, ValueListChoiceDTO>
    {
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly IValueListService _valueListService;


        public ValueListChoiceBLLToDTOMapper(IEntityTranslationProvider entityTranslationProvider, IValueListService valueListService)
        {
            // Unlike the other service-holding mappers here, this constructor rejects null
            // dependencies at once with ArgumentNullException. A missing dependency therefore
            // surfaces when the mapper is built, before any entity is created.
            _entityTranslationProvider = entityTranslationProvider ?? throw new ArgumentNullException(nameof(entityTranslationProvider));
            _valueListService = valueListService ?? throw new ArgumentNullException(nameof(valueListService));
        }

        public override ValueListChoiceDTO Map(ValueListChoice source)
        {
            var target = new ValueListChoiceDTO();

            MapToInstance(source, target);

            return target;
        }

        public override ValueListChoice ReverseMap(ValueListChoiceDTO source)
        {
            var target = new ValueListChoice(_entityTranslationProvider,_valueListService);

            ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(ValueListChoice source, ValueListChoiceDTO target)
        {
            // The entity's Id appears in the DTO as ValueListChoiceId, while ValueListId keeps its
            // name. For example, a choice with Id 40 in list 5 becomes a DTO with
            // ValueListChoiceId 40 and ValueListId 5.
            target.ValueListChoiceId = source.Id;
            target.ValueListId = source.ValueListId;
            target.InternalName = source.InternalName;
            target.IsDefault = source.IsDefault;
            target.IsTranslatable = source.IsTranslatable;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
            target.PictureKey = source.PictureKey;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;

        }

        public override void ReverseMapToInstance(ValueListChoiceDTO source, ValueListChoice target)
        {
            // ValueListChoiceId is written back to Id. The flags, PictureKey and audit fields
            // replace the target's values as given.
            target.Id = source.ValueListChoiceId;
            target.ValueListId = source.ValueListId;
            target.InternalName = source.InternalName;
            target.IsDefault = source.IsDefault;
            target.IsTranslatable = source.IsTranslatable;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
            target.PictureKey = source.PictureKey;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;

        }
    }
}
