/*
 * Registers five metadata creation origins, each with a French and an English label. InnerExecute
 * calls CreateOrigin once per origin key. CreateOrigin first gets or creates the origin record by
 * internal name, passing the English text to that call, and then writes a translation for the
 * record it got back. That record feeds the translation step, so the two calls must stay in this
 * order.
 */
using CalreVik.Contracts.Constants.Meta;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding
{
    /// <summary>
    /// Seeds the metadata creation origins (MetadataOriginKeys) that WorkflowEventTriggersSeeding
    /// looks up by internal name.
    /// </summary>
    public class WorkflowMetadataCreationOriginsSeeding : DataSeedingBase
    {
        private readonly IMetadataCreationOriginSeedingOperations _metadataCreationOriginSeedingOperations;
        private readonly ITranslationSeedingOperations _translationSeedingOperations;

        public WorkflowMetadataCreationOriginsSeeding(CalreVikContextProvider contextProvider, IMetadataCreationOriginSeedingOperations metadataCreationOriginSeedingOperations,
            ITranslationSeedingOperations translationSeedingOperations) : base(contextProvider)
        {
            _metadataCreationOriginSeedingOperations = metadataCreationOriginSeedingOperations;
            _translationSeedingOperations = translationSeedingOperations;
        }

        protected override void InnerExecute()
        {
            // Arguments are key, French, English; the API origin uses the same text in both
            // languages.
            CreateOrigin(MetadataOriginKeys.Portal, "Portail", "Portal");
            CreateOrigin(MetadataOriginKeys.AdvancedModule, "Module avancé", "Advanced module");
            CreateOrigin(MetadataOriginKeys.CSV, "Import CSV", "CSV import");
            CreateOrigin(MetadataOriginKeys.Connector, "Connecteur", "Connector");
            CreateOrigin(MetadataOriginKeys.API, "API", "API");
        }

        private void CreateOrigin(string internalName, string french, string english)
        {
            var origin = _metadataCreationOriginSeedingOperations.GetOrCreateMetadataCreationOrigin(internalName, english);
            // Keys the translation on the stored record's InternalName rather than on the
            // argument, so the translation follows whatever record the lookup returned.
            _translationSeedingOperations.CreateTranslationForEntity(origin, origin.InternalName, french, english);
        }

        /// <summary>
        /// Higher than the 50000 of WorkflowEventTriggersSeeding, which depends on these records.
        /// </summary>
        public override int Priority => 89000;

        public override SeedingClassCategories Category => SeedingClassCategories.Entities;
    }
}
