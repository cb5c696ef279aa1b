/*
 * Converts metadata rows to MetadataInstance entities and back. Map builds each instance with the
 * translation context and the field, type, state and domain services, then copies the row columns.
 * MapToInstance hands the row's field values, mapped by FieldValuesRecordDALToBLLMapper, to the
 * instance's FieldValues collection. ReverseMapToInstance writes only the row columns, requires a
 * type and a creation user, and sets the update stamp from IsNew, DeleteUserId and
 * FillUpdateProperties.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Maps metadata rows to metadata instances, with their field values, and back.
    /// </summary>
    public class MetadataRecordDALToBLLMapper : BaseMapper<MetadataRecord, MetadataInstance>
    {
        private readonly ITranslationContext _translationContext;
        private readonly IFieldService _fieldService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IStateService _stateService;
        private readonly IDomainService _domainService;
        /// <summary>
        /// Maps the field value rows; used only in the row-to-entity direction.
        /// </summary>
        private readonly FieldValuesRecordDALToBLLMapper _fieldValuesRecordDALToBLLMapper;

        public MetadataRecordDALToBLLMapper(ITranslationContext translationContext, IFieldService fieldService, IMetadataTypeService metadataTypeService,
            IStateService stateService, IDomainService domainService, FieldValuesRecordDALToBLLMapper fieldValuesRecordDALToBLLMapper)
        {
            _translationContext = translationContext;
            _fieldService = fieldService;
            _metadataTypeService = metadataTypeService;
            _stateService = stateService;
            _domainService = domainService;
            _fieldValuesRecordDALToBLLMapper = fieldValuesRecordDALToBLLMapper;
        }

        public override MetadataInstance Map(MetadataRecord source)
        {
            // All five dependencies go into every instance built here, but not into a target
            // passed straight to MapToInstance.
            var target = new MetadataInstance(_translationContext, _fieldService, _metadataTypeService, _stateService, _domainService);
            MapToInstance(source, target);
            return target;
        }

        public override MetadataRecord ReverseMap(MetadataInstance source)
        {
            var target = new MetadataRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(MetadataRecord source, MetadataInstance target)
        {
            target.Id = source.MetadataId;
            target.MetadataUid = source.Uid;
            target.MetadataTypeId = source.MetadataTypeId;
            target.EventTriggerId = source.EventTriggerId;
            target.StateId = source.StateId;
            target.CompositeKey = source.CompositeKey;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
            target.DeletionId = source.DeletionId;

            // Field values last, once the instance carries its id and type.
            if (source.FieldValues != null)
            {
                // Initialize receives the instance and the mapped list. A row with null
                // FieldValues skips this step, leaving the collection as constructed.
                target.FieldValues.Initialize(target, _fieldValuesRecordDALToBLLMapper.MapList(source.FieldValues));
            }
        }

        public override void ReverseMapToInstance(MetadataInstance source, MetadataRecord target)
        {
            if (source.Id.HasValue)
            {
                target.MetadataId = source.Id.Value;
            }

            // Only the row's own columns are set; field values are not written back by this
            // method.
            target.Uid = source.MetadataUid;
            // The type is required; a null throws InvalidOperationException.
            target.MetadataTypeId = source.MetadataTypeId.Value;
            target.EventTriggerId = source.EventTriggerId;
            target.StateId = source.StateId;
            target.CompositeKey = source.CompositeKey;
            // Writes the default back onto the entity, so the record and the entity share one
            // stamp and later mappings keep it.
            source.CreationTime ??= DateTime.UtcNow;
            target.CreationTime = source.CreationTime.Value;
            // The creation user is required; a null throws InvalidOperationException.
            target.CreationUserId = source.CreationUserId.Value;

            // New instances get no update stamp: the record's UpdateTime and UpdateUserId stay at
            // their defaults.
            if (!source.IsNew)
            {
                // Example: a saved instance with DeleteUserId null and FillUpdateProperties true
                // gets UpdateTime set to the current UTC time on both record and entity, with
                // UpdateUserId copied as is. An instance with a DeleteUserId, or with
                // FillUpdateProperties false, keeps its existing update stamp.
                if (source.DeleteUserId == null && source.FillUpdateProperties)
                {
                    target.UpdateTime = source.UpdateTime = DateTime.UtcNow;
                    target.UpdateUserId = source.UpdateUserId;
                }
                else
                {
                    target.UpdateTime = source.UpdateTime;
                    target.UpdateUserId = source.UpdateUserId;
                }
            }

            // Deletion fields are copied as given; this method sets none of them.
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
            target.DeletionId = source.DeletionId;
        }
    }
}
