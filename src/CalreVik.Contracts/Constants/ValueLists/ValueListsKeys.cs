namespace CalreVik.Contracts.Constants.ValueLists
{
    /// <summary>
    /// User Defined Lists
    /// </summary>
    public class ValueListsKeys
    {
        // Responsible v2
        public const string ResponsibleList = "responsibleList";

        // ThresholdType
        public const string ThresholdType = nameof(ThresholdType);

        // State
        public const string State = nameof(State);

        // Prioritization
        public const string Prioritization = nameof(Prioritization);

        // SecurityMeasure
        public const string SecurityMeasure = nameof(SecurityMeasure);

        // InformationType
        public const string InformationType = nameof(InformationType);

        // Risk
        public const string Risk = nameof(Risk);

        // Duration
        public const string Duration = "durationList";

        // ProjectStep
        public const string ProjectStep = nameof(ProjectStep);

        // CategoryOrFunction
        public const string CategoryOrFunction = nameof(CategoryOrFunction);

        // RankingInternal
        public const string RankingInternal = "Ranking_Internal";

        // TechnologyInternal
        public const string TechnologyInternal = "Technology_Internal";
    }
}
