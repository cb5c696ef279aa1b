using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Meta
{
    /// <summary>
    /// Gestion des catégories de métadonnée d'une famille.
    /// </summary>
    [DebuggerDisplay("MetadataCategory Id={Id}")]
    public class MetadataCategory : ParameterElementBase
    {
        /// <summary>
        /// Category of metadata inside one family.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly IMetadataFamilyService _metadataFamilyService;

        public MetadataCategory(IMetadataFamilyService metadataFamilyService)
        {
            // Not null-checked; MetadataFamily fails when MetadataFamilyId is set and no service
            // was given.
            _metadataFamilyService = metadataFamilyService;
        }

        /// <summary>
        /// Gets the printable identifier.
        /// </summary>
        public override string PrintableIdentifier
        {
            get
            {
                return "MetadataCategory:" + Id.SafeToString("null") + " with key '" + InternalName + "'";
            }
        }

        /// <summary>
        /// Associated metadata family identifier.
        /// </summary>
        public long? MetadataFamilyId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a 12-letter or digits representing and HTML color as defined by W3C standards.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        public string Color
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the translation key identifier prefix used to get a translation.
        /// </summary>
        /// <value>
        /// The translation key.
        /// </value>
        public override string TranslationGroupKey { get { return "Entities.MetadataCategories"; } }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <param name="modelAnomalyFactory">The model anomaly factory.</param>
        /// <returns>
        /// Any <see cref="EntityModelError" />
        /// </returns>
        /// <exception cref="EntityModelInvalidException"></exception>
        public override IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            //It's necessary to specify a 'yield return' (instead of a 'return') because the 2 methods return <IEnumerable>.                     
            foreach (var validationErrorAsBaseClass in base.Validate(modelAnomalyFactory))
            {
                yield return validationErrorAsBaseClass;
            }

            // A category must belong to a family.
            if (MetadataFamilyId == null)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.Undefined, "MetadataFamilyId");
            }
        }

        /// <summary>
        /// Gets the metadata family.
        /// </summary>
        /// <value>
        /// The metadata family.
        /// </value>
        public MetadataFamily MetadataFamily
        {
            get
            {
                if (MetadataFamilyId == null)
                {
                    return null;
                }

                // Not cached; every read calls the family service.
                return _metadataFamilyService.GetById(MetadataFamilyId.Value);
            }
        }
    }
}
