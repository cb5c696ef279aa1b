/*
 * Converts association rows to AssociationInstance entities and back. Map builds the instance
 * around the translation context, definition service, field service and state service.
 * MapToInstance copies the columns, maps the element rows through
 * AssociationElementsRecordDALToBLLMapper, and initializes the field values from rows mapped by
 * FieldValuesRecordDALToBLLMapper. The reverse pass writes scalar columns only. It also stamps the
 * entity itself: on new instances it computes the elements signature, it fills a missing creation
 * time, and on update it may refresh the update time.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Associations;
using CalreVik.DAL.Model;
using System;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    public class AssociationsRecordDALToBLLMapper : BaseMapper<AssociationsRecord, AssociationInstance>
    {
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly AssociationElementsRecordDALToBLLMapper _instanceElementsMapper;
        private readonly IFieldService _fieldService;
        private readonly ITranslationContext _translationContext;
        private readonly IStateService _stateService;
        private readonly IElementsSignatureComputationService _elementsSignatureComputationService;
        private readonly FieldValuesRecordDALToBLLMapper _fieldValuesRecordDALToBLLMapper;

        public AssociationsRecordDALToBLLMapper(IAssociationDefinitionService associationDefinitionService,
            AssociationElementsRecordDALToBLLMapper instanceElementsMapper, IFieldService fieldService, ITranslationContext translationContext,
            IStateService stateService, IElementsSignatureComputationService elementsSignatureComputationService, FieldValuesRecordDALToBLLMapper fieldValuesRecordDALToBLLMapper)
        {
            _associationDefinitionService = associationDefinitionService ?? throw new ArgumentNullException(nameof(associationDefinitionService));
            _instanceElementsMapper = instanceElementsMapper ?? throw new ArgumentNullException(nameof(instanceElementsMapper));
            _fieldService = fieldService ?? throw new ArgumentNullException(nameof(fieldService));
            _translationContext = translationContext ?? throw new ArgumentNullException(nameof(translationContext));
            _stateService = stateService ?? throw new ArgumentNullException(nameof(stateService));
            _elementsSignatureComputationService = elementsSignatureComputationService ?? throw new ArgumentNullException(nameof(elementsSignatureComputationService));
            _fieldValuesRecordDALToBLLMapper = fieldValuesRecordDALToBLLMapper ?? throw new ArgumentNullException(nameof(fieldValuesRecordDALToBLLMapper));
        }
        
        public override AssociationInstance Map(AssociationsRecord source)
        {
            var result = new AssociationInstance(_translationContext, _associationDefinitionService, _fieldService,  _stateService);
            MapToInstance(source, result);
            return result;
        }

        public override AssociationsRecord ReverseMap(AssociationInstance source)
        {
            var result = new AssociationsRecord();
            ReverseMapToInstance(source, result);
            return result;
        }

        public override void MapToInstance(AssociationsRecord source, AssociationInstance target)
        {
            target.Id = source.AssociationId;
            target.AssociationDefinitionId = source.AssociationDefinitionId;
            target.CompositeKey = source.CompositeKey;
            target.ElementsSignature = source.ElementsSignature;
            // Element rows are mapped to AssociationInstanceElement entities and attached through
            // AddElements.
            target.AddElements(_instanceElementsMapper.MapList(source.AssociationElements));
            target.EventTriggerId = source.EventTriggerId;

            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
            target.DeletionId = source.DeletionId;

            // Field values are initialized after the other properties, with the target instance
            // itself passed in alongside the mapped field value entities.
            target.FieldValues.Initialize(target, _fieldValuesRecordDALToBLLMapper.MapList(source.FieldValues));
        }

        public override void ReverseMapToInstance(AssociationInstance source, AssociationsRecord target)
        {
            if (source.Id != null)
            {
                target.AssociationId = source.Id.Value;
            }

            // Always compute the elements signature on creation.
            // It does not really need the DB to compute the value so we can mitigate this by computing it without the DB each time it is new.
            if (source.IsNew)
            {
                // For a new instance, the signature is computed from the in-memory
                // InstanceElements by the signature service, with no database lookup. It is stored
                // on both record and entity, so the entity reflects what gets persisted.
                var elementsSignature = _elementsSignatureComputationService.GetElementsSignature(source.InstanceElements);
                target.ElementsSignature = source.ElementsSignature = elementsSignature;
            }
            else
            {
                // Existing instances keep whatever signature they already carry; it is not
                // recomputed even if the elements have changed.
                target.ElementsSignature = source.ElementsSignature;
            }

            // The definition id is read through Value and must be set.
            target.AssociationDefinitionId = source.AssociationDefinitionId.Value;
            target.CompositeKey = source.CompositeKey;
            target.EventTriggerId = source.EventTriggerId;

            // A missing creation time is filled with the current UTC time on the entity through
            // ??=, then copied to the record.
            target.CreationTime = (source.CreationTime ??= DateTime.UtcNow);
            // Unlike the definition mapper, there is no fallback to the acting user:
            // CreationUserId must already be set.
            target.CreationUserId = source.CreationUserId.Value;

            if (!source.IsNew)
            {
                // Update stamps are refreshed only for existing, undeleted instances whose
                // FillUpdateProperties flag is set. New instances leave the record's update
                // columns untouched.
                if (source.DeleteUserId == null && source.FillUpdateProperties)
                {
                    // For example, with Id 42, DeleteUserId null and FillUpdateProperties true,
                    // both UpdateTime values become the current UTC time. With a null Id,
                    // UpdateTime becomes null. UpdateUserId is copied as it is and is not looked
                    // up.
                    target.UpdateTime = source.UpdateTime = (source.Id == null) ? (DateTime?)null : DateTime.UtcNow;
                    target.UpdateUserId = source.UpdateUserId;
                }
                else
                {
                    // A deleted instance (DeleteUserId set), or one with FillUpdateProperties
                    // false, keeps its existing update stamps, so deleting does not count as an
                    // update.
                    target.UpdateTime = source.UpdateTime;
                    target.UpdateUserId = source.UpdateUserId;
                }
            }
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
            target.DeletionId = source.DeletionId;
        }
    }
}
