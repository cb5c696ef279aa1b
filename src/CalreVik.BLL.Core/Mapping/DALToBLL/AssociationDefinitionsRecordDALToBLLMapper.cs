/*
 * Converts association definition rows to business entities and back. Map builds an
 * AssociationDefinition around the injected link type service and translation provider, then
 * MapToInstance copies the columns and maps each child element definition row through the injected
 * element definition mapper. ReverseMap starts from an empty record and fills it through
 * ReverseMapToInstance. That reverse pass copies scalar columns only, and may write creation time
 * and creation user back onto the source entity.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using Omu.ValueInjecter;
using System;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    public class AssociationDefinitionsRecordDALToBLLMapper : BaseMapper<AssociationDefinitionsRecord, AssociationDefinition>
    {
        /// <summary>
        /// The acting user manager is resolved from the global container on first use rather than
        /// injected. Only ReverseMapToInstance reads it, and only when the entity has no
        /// CreationUserId yet. Mapping in the read direction never triggers the resolution.
        /// </summary>
        private readonly Lazy<IActingUserManager> _actingUserManager = new Lazy<IActingUserManager>(() => DependencyLocator.Container.Resolve<IActingUserManager>());
        private readonly AssociationElementDefinitionsRecordDALToBLLMapper _elementDefinitionMapper;

        private readonly IAssociationLinkTypeService _associationLinkTypeService;
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public AssociationDefinitionsRecordDALToBLLMapper(AssociationElementDefinitionsRecordDALToBLLMapper elementMapper, IAssociationLinkTypeService associationLinkTypeService, IEntityTranslationProvider entityTranslationProvider)
        {
            _elementDefinitionMapper = elementMapper;
            _associationLinkTypeService = associationLinkTypeService;
            _entityTranslationProvider = entityTranslationProvider;
        }

        /// <summary>
        /// The entity is built with the services it carries, and the same instances are shared by
        /// every definition this mapper creates. The properties are then filled in place, so Map
        /// and MapToInstance give identical results.
        /// </summary>
        public override AssociationDefinition Map(AssociationDefinitionsRecord source)
        {
            var result = new AssociationDefinition(_associationLinkTypeService, _entityTranslationProvider);
            MapToInstance(source, result);
            return result;
        }

        public override AssociationDefinitionsRecord ReverseMap(AssociationDefinition source)
        {
            var result = new AssociationDefinitionsRecord();
            ReverseMapToInstance(source, result);
            return result;
        }

        public override void MapToInstance(AssociationDefinitionsRecord source, AssociationDefinition target)
        {
            target.Id = source.AssociationDefinitionId;
            target.AssociationLinkTypeId = source.AssociationLinkTypeId;

            target.DisplayOrder = source.DisplayOrder;
            target.ShowInPortalPage = source.ShowInPortalPage;
            target.UserDeletable = source.UserDeletable;
            target.IsVisible = source.IsVisible;
            target.IsDataQuality = source.IsDataQuality;
            target.RegroupInImpactAnalysis = source.RegroupInImpactAnalysis;

            target.IsReferenceData = source.IsReferenceData;
            target.ReferenceDataLinkTerminationId = source.ReferenceDataLinkTerminationId;

            // The child element definition rows are turned into AssociationElementDefinition
            // entities by the injected element mapper. They are attached to the target through
            // AddDefinitionElements, not assigned as a property.
            target.AddDefinitionElements(_elementDefinitionMapper.MapList(source.AssociationElementDefinitions));

            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;

            // Adding support for Specific field on which nodes will be displayed on Diagram.
            target.DisplayFieldForImpactAnalysis= source.DisplayFieldForImpactAnalysis;
            target.FieldIdForImpactAnalysis = source.FieldIdForImpactAnalysis;
        }

        public override void ReverseMapToInstance(AssociationDefinition source, AssociationDefinitionsRecord target)
        {
            // A null Id leaves the record's key untouched, so a freshly created record keeps its
            // default key for a new row. When the entity already exists, its key is carried over.
            if (source.Id != null)
            {
                target.AssociationDefinitionId = source.Id.Value;
            }


            // AssociationLinkTypeId is read through Value with no null check, so it must be set
            // before reverse mapping.
            target.AssociationLinkTypeId = source.AssociationLinkTypeId.Value;


            target.DisplayOrder = source.DisplayOrder;

            target.ShowInPortalPage = source.ShowInPortalPage;
            target.UserDeletable = source.UserDeletable;
            target.IsVisible = source.IsVisible;
            target.IsDataQuality = source.IsDataQuality;
            target.RegroupInImpactAnalysis = source.RegroupInImpactAnalysis;

            target.IsReferenceData = source.IsReferenceData;
            target.ReferenceDataLinkTerminationId = source.ReferenceDataLinkTerminationId;

            // When the entity has no creation time, the current UTC time is used. It is assigned
            // to both record and entity, so later reverse maps of the same entity reuse that exact
            // timestamp instead of drawing a new one.
            source.CreationTime = target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
            // A missing creator falls back to the currently acting user, and that id is stored
            // back on the entity too. GetValueOrThrow<long> then produces the record's id and
            // carries the message "Unable to resolve acting user" for when none is available.
            target.CreationUserId = (source.CreationUserId = source.CreationUserId ?? _actingUserManager.Value.GetCurrentlyActingUserId(true))
                .GetValueOrThrow<long>("Unable to resolve acting user");

            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;

            // Adding support for Specific field on which nodes will be displayed on Diagram.
            target.DisplayFieldForImpactAnalysis = source.DisplayFieldForImpactAnalysis;
            target.FieldIdForImpactAnalysis = source.FieldIdForImpactAnalysis;
        }
    }
}
