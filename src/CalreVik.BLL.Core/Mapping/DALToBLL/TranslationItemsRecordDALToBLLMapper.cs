/*
 * Converts translation item records into TranslationItem entities and back. Reading resolves the
 * stored group id into a TranslationGroup through the group service. Writing requires the item's
 * group to carry an Id and stores only that id. The two directions are symmetric for the element
 * id, string key, description and updatable flag.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Mapper for DAL -> BLL conversion of <see cref="TranslationItemsRecord"/>
    /// </summary>
    public class TranslationItemsRecordDALToBLLMapper : BaseMapper<TranslationItemsRecord, TranslationItem>
    {
        /// <summary>
        /// Used only when reading, to expand TranslationGroupId into a full group entity.
        /// </summary>
        private readonly ITranslationGroupService _translationGroupService;

        public TranslationItemsRecordDALToBLLMapper(ITranslationGroupService translationGroupService)
        {
            _translationGroupService = translationGroupService;
        }

        /// <inheritdoc/>
        public override TranslationItem Map(TranslationItemsRecord source)
        {
            var target = new TranslationItem();
            MapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override TranslationItemsRecord ReverseMap(TranslationItem source)
        {
            var target = new TranslationItemsRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override void MapToInstance(TranslationItemsRecord source, TranslationItem target)
        {
            target.Id = source.TranslationItemId;
            // Each mapped item triggers its own group lookup; the false flag is passed straight to
            // GetById.
            target.TranslationGroup = _translationGroupService.GetById(source.TranslationGroupId, false);
            target.ElementId = source.ElementId;
            target.ElementStringKey = source.ElementStringKey;
            target.InternalDescription = source.InternalDescription;
            target.UserUpdatable = source.UserUpdatable;
        }

        /// <inheritdoc/>
        public override void ReverseMapToInstance(TranslationItem source, TranslationItemsRecord target)
        {
            // The item id is copied only when present, so new items rely on the data layer for
            // their key.
            if (source.Id.HasValue)
            {
                target.TranslationItemId = source.Id.Value;
            }

            // Both a missing group and a group that has not been saved yet fail here with a
            // TechnicalException, so a record is never written with an unset group key.
            if (source?.TranslationGroup?.Id == null)
            {
                throw new TechnicalException("Unable to save TranslationItem without associated group");
            }

            // The check above has already proven the Id is set, so GetValueOrThrow only unwraps
            // the nullable here.
            target.TranslationGroupId = source.TranslationGroup.Id.GetValueOrThrow();
            target.ElementId = source.ElementId;
            target.ElementStringKey = source.ElementStringKey;
            target.InternalDescription = source.InternalDescription;
            target.UserUpdatable = source.UserUpdatable;
        }
    }
}
