/*
 * Converts translation group records into TranslationGroup entities and back. The record stores
 * only the translation type's numeric id. MapToInstance turns that id into a full TranslationType
 * through the injected type service, and ReverseMapToInstance reduces the type back to its id.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Mapper for DAL -> BLL conversion of <see cref="TranslationGroupsRecord"/>
    /// </summary>
    public class TranslationGroupsRecordDALToBLLMapper : BaseMapper<TranslationGroupsRecord, TranslationGroup>
    {
        /// <summary>
        /// Used only when reading records, to expand the stored type id into a TranslationType.
        /// </summary>
        private readonly ITranslationTypeService _translationTypeService;

        public TranslationGroupsRecordDALToBLLMapper(ITranslationTypeService translationTypeService)
        {
            _translationTypeService = translationTypeService;
        }

        /// <inheritdoc/>
        public override TranslationGroup Map(TranslationGroupsRecord source)
        {
            var target = new TranslationGroup();
            MapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override TranslationGroupsRecord ReverseMap(TranslationGroup source)
        {
            var target = new TranslationGroupsRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override void MapToInstance(TranslationGroupsRecord source, TranslationGroup target)
        {
            target.Id = source.TranslationGroupId;
            // One service lookup per mapped record; the false argument goes to GetById unchanged.
            target.TranslationType = _translationTypeService.GetById(source.TranslationTypeId, false);
            target.TranslationGroupKey = source.TranslationGroupKey;
            target.InternalDescription = source.InternalDescription;
            target.UserUpdatable = source.UserUpdatable;
        }

        /// <inheritdoc/>
        public override void ReverseMapToInstance(TranslationGroup source, TranslationGroupsRecord target)
        {
            // The group id is copied only when the entity already has one, so an unsaved group
            // leaves the record's key at its default.
            if (source.Id.HasValue)
            {
                target.TranslationGroupId = source.Id.Value;
            }

            // The translation type is mandatory: when the type or its Id is null,
            // ArgumentNullException is thrown, naming TranslationType, before the remaining fields
            // are copied.
            target.TranslationTypeId = source.TranslationType?.Id ?? throw new ArgumentNullException(nameof(source.TranslationType));
            target.TranslationGroupKey = source.TranslationGroupKey;
            target.InternalDescription = source.InternalDescription;
            target.UserUpdatable = source.UserUpdatable;
        }
    }
}
