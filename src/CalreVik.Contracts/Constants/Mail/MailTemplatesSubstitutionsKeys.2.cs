/*
 * Lists placeholder tokens, each wrapped in double braces, that stand for values inserted into
 * mail templates. The braces are part of each constant, so a caller replaces the whole string, for
 * example swapping {{firstName}} for a user's first name. Template text must therefore contain
 * each token in exactly this form. Casing varies between tokens, such as {{Logo}} and {{login}},
 * so the literal, not the constant name, decides what must appear.
 */
namespace CalreVik.Contracts.Constants.Mail
{
    public static class MailTemplatesSubstitutionsKeys
        {
        public const string WebsiteRootUrl = "{{websiteRootUrl}}";
        public const string UserFirstName = "{{firstName}}";
        public const string UserLastName = "{{lastName}}";
        public const string UserLogin = "{{login}}";
        public const string Logo = "{{Logo}}";
        public const string BackgroundColor = "{{BackgroundColor}}";
        public const string Icon = "{{Icon}}";
        public const string EventTime = "{{EventTime}}";
        /// <summary>
        /// Tokens with the RowOfBlock_ prefix belong to the row-of-block piece. The constant names
        /// put Title and Content first, while the values put them after the prefix.
        /// </summary>
        public const string TitleRowOfBlock = "{{RowOfBlock_Title}}";
        public const string ContentRowOfBlock = "{{RowOfBlock_Content}}";
        public const string Rows = "{{Rows}}";
        public const string RowTitle = "{{RowTitle}}";
        public const string BlockTitle = "{{BlockTitle}}";
        public const string BlockUrl = "{{BlockUrl}}";
        public const string Block = "{{Block}}";

        /// <summary>
        /// These are the account mail tokens; UserPassword's value is just {{password}}.
        /// </summary>
        public const string InitPasswordAction = "{{initPasswordAction}}";
        public const string UserPassword = "{{password}}";

        /// <summary>
        /// These count tokens for an import result are separate from the matching Label tokens
        /// below, which carry the wording for each count.
        /// </summary>
        public const string Insert = "{{Insert}}";
        public const string Update = "{{Update}}";
        public const string Warning = "{{Warning}}";
        public const string Error = "{{Error}}";

        public const string TreatedLines = "{{TreatedLines}}";
        public const string FileName = "{{FileName}}";
        public const string BeginDate = "{{BeginDate}}";
        public const string EndDate = "{{EndDate}}";
        public const string Duration = "{{Duration}}";

        /// <summary>
        /// Label tokens stand for wording, while the tokens above stand for the values that wording
        /// introduces, such as InsertLabel beside Insert.
        /// </summary>
        public const string GreetingLabel = "{{GreetingLabel}}";
        public const string ResultImportLabel = "{{ResultImportLabel}}";
        public const string ImportStartDateLabel = "{{ImportStartDateLabel}}";
        public const string ImportEndDateLabel = "{{ImportEndDateLabel}}";
        public const string DurationLabel = "{{DurationLabel}}";
        public const string TreatedLineLabel = "{{TreatedLineLabel}}";
        public const string InsertLabel = "{{InsertLabel}}";
        public const string UpdateLabel = "{{UpdateLabel}}";
        public const string WarningLabel = "{{WarningLabel}}";
        public const string ErrorLabel = "{{ErrorLabel}}";
        public const string ImportCsvErrorLabel = "{{ImportCsvErrorLabel}}";
        public const string CheckSettingsLabel = "{{CheckSettingsLabel}}";

        public const string CSVFileFormat = "{{CSVFileFormat}}";

        public const string ContactAdminLabel = "{{ContactAdminLabel}}";
        public const string ErrorMessage = "{{ErrorMessage}}";

            /// <summary>
            /// These partial-template tokens also use the RowOfBlock_ prefix, one each for the
            /// added, parent updated, updated and comments events.
            /// </summary>
            public const string MetadataSubscribersAddedEventPartialTemplate = "{{RowOfBlock_MetadataSubscribersAddedEvent}}";
            public const string MetadataSubscribersParentUpdatedEventPartialTemplate = "{{RowOfBlock_MetadataSubscribersParentUpdatedEvent}}";
            public const string MetadataSubscribersUpdatedEventPartialTemplate = "{{RowOfBlock_MetadataSubscribersUpdatedEvent}}";
            public const string MetadataSubscribersCommentsEventPartialTemplate = "{{RowOfBlock_MetadataSubscribersCommentsEvent}}";

        /// <summary>
        /// From here on the tokens start with a lowercase letter, so a case-sensitive replace needs
        /// {{resultAnalysisReportLabel}} and not a capitalized form.
        /// </summary>
        public const string ResultAnalysisReportLabel = "{{resultAnalysisReportLabel}}";
        public const string AnalysisReportAvailability = "{{analysisReportAvailability}}";
        public const string LinkSentenceToAccessTheAnalysisReportResult = "{{linkSentenceToAccessTheAnalysisReportResult}}";
        public const string MetadataMainLabel = "{{metadataMainLabel}}";
        public const string AnalysisReportResultUrl = "{{analysisReportResultUrl}}";

        public const string TaskAssignedToYourRole = "{{taskAssignedToYourRole}}";
        public const string MetadataRedirectUrl = "{{metadataRedirectUrl}}";
        public const string TheTaskLabel = "{{theTaskLabel}}";
        public const string TaskMainLabel = "{{taskMainLabel}}";
        public const string OfTheMetadataLabel = "{{ofTheMetadataLabel}}";

        public const string TaskTransitionTriggeredMessageLabel = "{{taskTransitionTriggeredMessageLabel}}";
        public const string CurrentTaskStateLabel = "{{currentTaskStateLabel}}";
    }
}
