/*
 * Choice keys for value lists. Most values equal their field names, but the two sort choices are
 * in lower camel case instead. Choices in one list share a prefix such as State, Prioritization,
 * SecurityMeasure or Risk, matching the list keys in ValueListsKeys.
 */
namespace CalreVik.Contracts.Constants.ValueLists
{
    public class ValueListChoicesKeys
    {
        public const string AscendingListChoice = "ascendingListChoice";
        public const string DescendingListChoice = "descendingListChoice";

        #region Adjust New Project
        public const string StateWaiting = "StateWaiting";
        public const string StateInProgress = "StateInProgress";
        public const string StateFinished = "StateFinished";

        public const string PrioritizationHigh = "PrioritizationHigh";
        public const string PrioritizationModerate = "PrioritizationModerate";
        public const string PrioritizationLow = "PrioritizationLow";

        public const string SecurityMeasureAnonymisation = "SecurityMeasureAnonymisation";
        public const string SecurityMeasureNone = "SecurityMeasureNone";
        public const string SecurityMeasureEncryption = "SecurityMeasureEncryption";


        public const string RiskNone = "RiskNone";
        public const string RiskHigh = "RiskHigh";
        public const string RiskMedium = "RiskMedium";
        public const string RiskLow = "RiskLow";

        /// <summary>
        /// Launch, Organization, Project and Use share no prefix, so nothing in their names ties
        /// them to one list.
        /// </summary>
        public const string Launch = "Launch";
        public const string Organization = "Organization";
        public const string Project = "Project";
        public const string Use = "Use";

        /// <summary>
        /// This and the next six values repeat the MetadataCategoriesKeys values as literals.
        /// Administration and Security follow them and have no category counterpart.
        /// </summary>
        public const string Organizational = "Organizational";

        public const string Functional = "Functional";

        public const string Applicative = "Applicative";

        public const string DataQuality = "DataQuality";

        public const string GDPR = "GDPR";

        public const string Cartography = "Cartography";

        public const string Reporting = "Reporting";

        public const string Administration = "Administration";

        public const string Security = "Security";
        #endregion
    }
}
