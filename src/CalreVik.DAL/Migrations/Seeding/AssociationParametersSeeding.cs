/*
 * Seeds three association link types and five link terminations, each with a French and an English
 * translation. InnerExecute first gets each type record from the association parameters
 * operations. It then hands that record to the translation operations, keyed by its InternalName.
 * Terminations follow the same pattern, but each one is tied to a type through that type's
 * AssociationLinkTypeId. So within a run, a type must be obtained before any of its terminations.
 * The private helpers only forward their arguments to the two injected operation objects.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding
{
    public class AssociationParametersSeeding : DataSeedingBase
    {
        /// <summary>
        /// Writes the translation rows for both link types and terminations; both translation
        /// helpers go through it.
        /// </summary>
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        /// <summary>
        /// Supplies the link type and termination records. Their AssociationLinkTypeId and
        /// InternalName values drive the later termination and translation calls.
        /// </summary>
        private readonly IAssociationParametersSeedingOperations _associationParametersOperations;

        #region Constructor

        public AssociationParametersSeeding(
            CalreVikContextProvider contextProvider,
            ITranslationSeedingOperations translationSeedingOperations,
            IAssociationParametersSeedingOperations associationParametersOperations) :
            base(contextProvider)
        {
            this._translationSeedingOperations = translationSeedingOperations;
            this._associationParametersOperations = associationParametersOperations;
        }

        #endregion

        #region Implementation of DataSeedingBase

        protected override void InnerExecute()
        {
            // The three types get order values 10, 20 and 30. Each returned record is used twice
            // below: once for its translation, and once for its AssociationLinkTypeId when its
            // terminations are created.
            AssociationLinkTypesRecord parentChildLinkType = this.GetOrCreateAssociationLinkType("ParentChild", "Association Parent 1 - N Child", 10);
            this.CreateTranslationType(parentChildLinkType, "Parent - Enfant", "Parent - Child", "Association Parent 1 - N Enfant", "Association Parent 1 - N Child");
            AssociationLinkTypesRecord sourceTargetLinkType = this.GetOrCreateAssociationLinkType("SourceTarget", "Association Source N - N Target", 20);
            this.CreateTranslationType(sourceTargetLinkType, "Source - Cible", "Source - Target", "Association Source N - N Cible", "Association Source N - N Target");
            AssociationLinkTypesRecord neutralLinkType = this.GetOrCreateAssociationLinkType("Neutral", "Neutral association", 30);
            this.CreateTranslationType(neutralLinkType, "Neutre", "Neutral", "Association sans implication de hiérarchie", "Association without hierarchy implication");

            // Termination order values run from 10 to 50 across all types rather than restarting
            // per type. Parent (10) and Child (20) belong to ParentChild, Source (30) and Target
            // (40) to SourceTarget, and Neutral (50) to Neutral.
            AssociationLinkTerminationsRecord parentTerminationParent = this.GetOrCreateAssociationLinkTermination("Parent", "Parent termination", parentChildLinkType.AssociationLinkTypeId, 10);
            this.CreateTranslationTermination(parentTerminationParent, "Parent", "Parent", "Direction parent", "Parent termination");
            AssociationLinkTerminationsRecord childTerminationParent = this.GetOrCreateAssociationLinkTermination("Child", "Child termination", parentChildLinkType.AssociationLinkTypeId, 20);
            this.CreateTranslationTermination(childTerminationParent, "Enfant", "Child", "Direction enfant", "Child termination");
            AssociationLinkTerminationsRecord sourceTermination = this.GetOrCreateAssociationLinkTermination("Source", "Source termination", sourceTargetLinkType.AssociationLinkTypeId, 30);
            this.CreateTranslationTermination(sourceTermination, "Source", "Source", "Direction source", "Source termination");
            AssociationLinkTerminationsRecord targetTermination = this.GetOrCreateAssociationLinkTermination("Target", "Target termination", sourceTargetLinkType.AssociationLinkTypeId, 40);
            this.CreateTranslationTermination(targetTermination, "Cible", "Target", "Direction cible", "Target termination");
            AssociationLinkTerminationsRecord neutralTermination = this.GetOrCreateAssociationLinkTermination("Neutral", "Neutral termination", neutralLinkType.AssociationLinkTypeId, 50);
            this.CreateTranslationTermination(neutralTermination, "Neutre", "Neutral", "Sans direction", "Neutral termination");
        }

        #endregion

        #region Dependency

        /// <summary>
        /// 85000 is the highest Priority value among the seeding classes shown; the others are
        /// ContextSeeding at 70000, DataTypeSeeding at 60000 and DomainsSeeding at 45000.
        /// </summary>
        public override int Priority => 85000;

        public override SeedingClassCategories Category => SeedingClassCategories.Entities;

        #endregion

        #region Private methods

        /// <summary>
        /// The order parameter is passed through unchanged. It is nullable, but every call in this
        /// class supplies a value.
        /// </summary>
        private AssociationLinkTypesRecord GetOrCreateAssociationLinkType(string name, string description, int? order)
        {
            return this._associationParametersOperations.GetOrCreateAssociationLinkType(name, description, order);
        }

        /// <summary>
        /// linkTypeId must come from a record already returned by GetOrCreateAssociationLinkType,
        /// because that is where the calls above take it from.
        /// </summary>
        private AssociationLinkTerminationsRecord GetOrCreateAssociationLinkTermination(string name, string description, long linkTypeId, int? order)
        {
            return this._associationParametersOperations.GetOrCreateAssociationLinkTermination(name, description, linkTypeId, order);
        }

        /// <summary>
        /// The translation key comes from the returned record's InternalName, not from the literal
        /// name used when the record was obtained.
        /// </summary>
        private void CreateTranslationType(AssociationLinkTypesRecord associationLinkType, string french, string english, string frenchDescription, string englishDescription)
        {
            this._translationSeedingOperations.CreateTranslationForEntity(associationLinkType, associationLinkType.InternalName, french, english, frenchDescription, englishDescription);
        }

        /// <summary>
        /// Same forwarding as CreateTranslationType, keyed by the termination record's
        /// InternalName.
        /// </summary>
        private void CreateTranslationTermination(AssociationLinkTerminationsRecord associationLinkTermination, string french, string english, string frenchDescription, string englishDescription)
        {
            this._translationSeedingOperations.CreateTranslationForEntity(associationLinkTermination, associationLinkTermination.InternalName, french, english, frenchDescription, englishDescription);
        }

        #endregion

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
