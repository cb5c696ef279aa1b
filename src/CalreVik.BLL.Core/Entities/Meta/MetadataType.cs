/*
 * Describes one kind of catalogue entry through display, portal and feature flags, and resolves
 * its category with the injected category service. The entity holds only MetadataCategoryId and
 * looks the category up each time MetadataCategory is read. Validation adds a required category id
 * to the base checks. An implicit conversion lets a type be passed wherever a
 * FieldAssociableElement is expected.
 */
using System.Collections.Generic;
using System.Diagnostics;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Meta
{
    /// <summary>
    /// Kind of catalogue entry (table, report, ...), inside one metadata category; its fields
    /// describe the instances of the type.
    /// </summary>
    [DebuggerDisplay("MetadataType Id={Id}")]
    public class MetadataType : ParameterElementBase
    {
        /// <summary>
        /// Used only to resolve MetadataCategory from MetadataCategoryId; the entity keeps no
        /// category object of its own.
        /// </summary>
        private readonly IMetadataCategoryService _metadataCategoryService;

        public MetadataType(IEntityTranslationProvider entityTranslationProvider, IMetadataCategoryService metadataCategoryService)
            : base(entityTranslationProvider)
        {
            _metadataCategoryService = metadataCategoryService;
        }

        /// <summary>
        /// Example: with InternalName "Tables", the result is "MetadataType:", then Id rendered
        /// through SafeToString with "null" as fallback, then " with key 'Tables'".
        /// </summary>
        public override string PrintableIdentifier => "MetadataType:" + Id.SafeToString("null") + " with key '" + InternalName + "'";

        public override string TranslationGroupKey => "Entities.MetadataTypes";

        public long? MetadataCategoryId { get; set; }

        public long? PortalMenuAssociationLinkTypeId { get; set; }

        public string PictureKey { get; set; }

        public string StyleKey { get; set; }

        public bool IsVisible { get; set; }

        public bool AllowComments { get; set; }

        public bool ShowInPortalMenu { get; set; }

        public int? PortalDisplayOrder { get; set; }

        public string Color { get; set; }

        public bool ShowCreationUserInList { get; set; }

        public bool ShowCreationTimeInList { get; set; }

        public bool ShowUpdateUserInList { get; set; }

        public bool ShowUpdateTimeInList { get; set; }

        public bool IsReferenceData { get; set; }

        public bool EnableRanking { get; set; }

        public bool UsedForAiSearch { get; set; }

        public bool UsedForDataMarketplace { get; set; }

        public bool DetectedByBrowserExtension { get; set; }

        /// <summary>
        /// Nothing is cached: every read calls GetById again. A null MetadataCategoryId returns
        /// null without touching the service.
        /// </summary>
        public MetadataCategory MetadataCategory => MetadataCategoryId == null
            ? null
            : _metadataCategoryService.GetById(MetadataCategoryId.Value);

        public string GetAbbreviation()
        {
            // Reads the abbreviation label through the base class's entity translation lookup,
            // under this type's translation group.
            return GetEntityTranslationLabel(TranslationLabelTypes.Abbreviation);
        }

        /// <summary>
        /// Lazy iterator, so nothing runs until the result is enumerated. Base errors come first,
        /// then one Undefined error on "MetadataCategoryId" when the id is unset.
        /// </summary>
        public override IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            foreach (var error in base.Validate(modelAnomalyFactory))
            {
                yield return error;
            }

            if (MetadataCategoryId == null)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.Undefined, "MetadataCategoryId");
            }
        }

        public static implicit operator FieldAssociableElement(MetadataType metadataType)
        {
            // A null type converts to null rather than to a wrapper around nothing.
            return metadataType == null ? null : new FieldAssociableElement(metadataType);
        }
    }
}
