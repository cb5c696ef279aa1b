/*
 * Holds the string keys for the choices of the user-defined value lists, grouped under comments
 * that name the list each group belongs to. Most values come from nameof and so equal the member
 * name. The threshold and duration choices instead use hand-written camelCase strings ending in
 * "Choice".
 */
namespace CalreVik.Contracts.Constants.ValueLists
{
    /// <summary>
    /// User Defined List Choice Keys
    /// </summary>
    public class ValueListChoicesKeys
    {
        // ThresholdType
        public const string AscendingListChoice = "ascendingListChoice";
        /// <summary>
        /// Because these two values are written out, renaming either member leaves its key string
        /// unchanged.
        /// </summary>
        public const string DescendingListChoice = "descendingListChoice";

        // State
        public const string StateWaiting = nameof(StateWaiting);
        /// <summary>
        /// With nameof, renaming a member here also changes its key string, so any value already
        /// stored or compared elsewhere would stop matching.
        /// </summary>
        public const string StateInProgress = nameof(StateInProgress);
        public const string StateFinished = nameof(StateFinished);

        // Prioritization
        public const string PrioritizationHigh = nameof(PrioritizationHigh);
        public const string PrioritizationModerate = nameof(PrioritizationModerate);
        public const string PrioritizationLow = nameof(PrioritizationLow);

        // SecurityMeasure
        public const string SecurityMeasureAnonymisation = nameof(SecurityMeasureAnonymisation);
        public const string SecurityMeasureNone = nameof(SecurityMeasureNone);
        public const string SecurityMeasureEncryption = nameof(SecurityMeasureEncryption);

        // Risk
        public const string RiskNone = nameof(RiskNone);
        public const string RiskHigh = nameof(RiskHigh);
        public const string RiskMedium = nameof(RiskMedium);
        public const string RiskLow = nameof(RiskLow);

        // ProjectStep
        public const string Launch = nameof(Launch);

        // CategoryOrFunction
        public const string Organization = nameof(Organization);
        public const string Project = nameof(Project);
        public const string Use = nameof(Use);

        // Ranking_Internal
        public const string Organizational = nameof(Organizational);
        public const string Functional = nameof(Functional);
        public const string Applicative = nameof(Applicative);
        public const string DataQuality = nameof(DataQuality);
        public const string GDPR = nameof(GDPR);

        // Technology_Internal
        public const string Cartography = nameof(Cartography);
        public const string Reporting = nameof(Reporting);
        public const string Administration = nameof(Administration);
        public const string Security = nameof(Security);
        /// <summary>
        /// Bronze, Silver and Gold sit in the same Technology_Internal group as Cartography,
        /// Reporting, Administration and Security above them.
        /// </summary>
        public const string Bronze = nameof(Bronze);
        public const string Silver = nameof(Silver);
        public const string Gold = nameof(Gold);

        // Duration lists
        public const string OneWeek = "oneWeekChoice";
        public const string OneMonth = "oneMonthChoice";
        public const string OneYear = "oneYearChoice";
        /// <summary>
        /// The value spells "Year" in the singular, as the three- and four-year entries do too, so
        /// callers must match these exact strings rather than build them from the member name.
        /// </summary>
        public const string TwoYears = "twoYearChoice";
        public const string ThreeYears = "threeYearChoice";
        public const string FourYears = "fourYearChoice";
    }
}
