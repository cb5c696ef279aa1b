/*
 * Converts translation groups between entity and DTO. In the forward direction the group's
 * TranslationType object is reduced to its id, and a missing type throws ArgumentNullException. In
 * the reverse direction the id is turned back into an object by calling the translation type
 * service, so every ReverseMap call reaches into that service. The key, internal description and
 * user-updatable flag are copied unchanged in both directions.
 */
using System;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class TranslationGroupBLLToDTOMapper : BaseMapper<TranslationGroup, TranslationGroupDTO>
    {
        #region Fields

        readonly ITranslationTypeService _translationTypeService;

        #endregion

        #region Constructors

        public TranslationGroupBLLToDTOMapper(
            ITranslationTypeService translationTypeService)
        {
            _translationTypeService = translationTypeService;
        }

        #endregion

        #region Methods

        public override TranslationGroupDTO Map(TranslationGroup source)
        {
            TranslationGroupDTO target = new TranslationGroupDTO();
            this.MapToInstance(source, target);
            return target;
        }

        public override TranslationGroup ReverseMap(TranslationGroupDTO source)
        {
            TranslationGroup target = new TranslationGroup();
            this.ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(TranslationGroup source, TranslationGroupDTO target)
        {
            target.Id = source.Id;
            // A group without a type fails here rather than producing a DTO with a default type
            // id, and the exception names "TranslationType" as its parameter.
            target.TranslationTypeId = source.TranslationType?.Id ?? throw new ArgumentNullException(nameof(TranslationType));
            target.TranslationGroupKey = source.TranslationGroupKey;
            target.InternalDescription = source.InternalDescription;
            target.UserUpdatable = source.UserUpdatable;
        }

        public override void ReverseMapToInstance(TranslationGroupDTO source, TranslationGroup target)
        {
            target.Id = source.Id;
            // Resolves the id through the service rather than building a stub, so the entity gets
            // whatever GetById returns for that id.
            target.TranslationType = _translationTypeService.GetById(source.TranslationTypeId, false);
            target.TranslationGroupKey = source.TranslationGroupKey;
            target.InternalDescription = source.InternalDescription;
            target.UserUpdatable = source.UserUpdatable;
        }

        #endregion
    }
}
