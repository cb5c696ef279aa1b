/*
 * Holds placeholder tokens written as a name between double braces, which are searched for in mail
 * template text and replaced with values. Each constant already contains its braces, so callers
 * search for the constant as it stands and must not add braces of their own. Because the text
 * inside the braces never contains a brace, no token can occur inside another token. The casing
 * inside the braces varies: some names are camel case, such as firstName, and others are Pascal
 * case, such as Logo, and a case-sensitive search needs the exact form used in the template.
 */
namespace CalreVik.Contracts.Constants.Mail
{
    public static class MailTemplatesSubstitutionsKeys
    {
        /// <summary>
        /// Url du site.
        /// </summary>
        public const string WebsiteRootUrl = "{{websiteRootUrl}}";

        /// <summary>
        /// First name d'un user.
        /// </summary>
        public const string UserFirstName = "{{firstName}}";

        public const string UserLastName = "{{lastName}}";

        public const string UserLogin = "{{login}}";       

        /// <summary>
        /// This name is Pascal case, while the tokens above are camel case; a template containing
        /// "{{logo}}" would not match it.
        /// </summary>
        public const string Logo = "{{Logo}}";

        public const string Button = "{{Button}}";
        /// <summary>
        /// A plain text search for "{{Button}}" never matches inside "{{ButtonLabel}}", because the
        /// closing braces come straight after "Button".
        /// </summary>
        public const string ButtonLabel = "{{ButtonLabel}}";

        public const string MainColor = "{{mainColor}}";
        public const string FontColor = "{{fontColor}}";

        public const string Icon = "{{Icon}}";

        public const string EventTime = "{{EventTime}}";

        /// <summary>
        /// TitleRowOfBlock and ContentRowOfBlock share the "RowOfBlock_" prefix with the four event
        /// partial tokens further down, yet each full token stays distinct.
        /// </summary>
        public const string TitleRowOfBlock = "{{RowOfBlock_Title}}";

        public const string ContentRowOfBlock = "{{RowOfBlock_Content}}";

        /// <summary>
        /// These tokens, Rows, RowTitle, BlockTitle, BlockUrl and Block, name the row and block
        /// pieces of a favorites mail, whose template keys are FavoritesMetadataEmail_Row, _Block
        /// and _RowOfBlock.
        /// </summary>
        public const string Rows = "{{Rows}}";

        public const string RowTitle = "{{RowTitle}}";

        public const string BlockTitle = "{{BlockTitle}}";
        public const string BlockUrl = "{{BlockUrl}}";

        public const string Block = "{{Block}}";

        /// <summary>
        /// Lien permettant de réinitialiser un mot de passe
        /// </summary>
        public const string InitPasswordAction = "{{initPasswordAction}}";
        public const string UserPassword = "{{password}}";

        /// <summary>
        /// The forgot-password and account-creation texts are split into numbered pieces, Label1 to
        /// Label2 and Label1 to Label4, each with its own token.
        /// </summary>
        public const string AccountForgetPasswordLabel1 = "{{AccountForgetPasswordLabel1}}";
        public const string AccountForgetPasswordLabel2 = "{{AccountForgetPasswordLabel2}}";

        public const string AccountCreateLabel1 = "{{AccountCreateLabel1}}";
        public const string AccountCreateLabel2 = "{{AccountCreateLabel2}}";
        public const string AccountCreateLabel3 = "{{AccountCreateLabel3}}";
        public const string AccountCreateLabel4 = "{{AccountCreateLabel4}}";
        public const string LoginLabel = "{{LoginLabel}}";
        public const string PasswordLabel = "{{PasswordLabel}}";

        public const string WarningOrigineDemandeLabel = "{{WarningOrigineDemandeLabel}}";

        #region ImportAssociationsResult
        /// <summary>
        /// Each of these four has a matching label token in the next region, so "{{Insert}}" pairs
        /// with "{{InsertLabel}}".
        /// </summary>
        public const string Insert = "{{Insert}}";
        public const string Update = "{{Update}}";
        public const string Warning = "{{Warning}}";
        public const string Error = "{{Error}}";
        #endregion //ImportAssociationsResult
        #region ImportCSVResult
        /// <summary>
        /// Tokens for the CSV import result and error mails; the label tokens mirror the value
        /// tokens, for example TreatedLines and TreatedLineLabel.
        /// </summary>
        public const string TreatedLines = "{{TreatedLines}}";
        public const string FileName = "{{FileName}}";
        public const string BeginDate = "{{BeginDate}}";
        public const string EndDate = "{{EndDate}}";
        public const string Duration = "{{Duration}}";
        public const string GreetingLabel = "{{GreetingLabel}}";
        public const string FavoriteNewsLabel = "{{FavoriteNewsLabel}}";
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
        #endregion //ImportCsvResult

        /// <summary>
        /// The constant names end in PartialTemplate, but the values are "RowOfBlock_" tokens for
        /// added, parent-updated, updated and comment events.
        /// </summary>
        public const string FavoriteAddedEventPartialTemplate = "{{RowOfBlock_AddedEvent}}";
        public const string FavoriteParentUpdatedEventPartialTemplate = "{{RowOfBlock_ParentUpdatedEvent}}";
        public const string FavoriteUpdatedEventPartialTemplate = "{{RowOfBlock_UpdatedEvent}}";
        public const string FavoriteCommentsEventPartialTemplate = "{{RowOfBlock_CommentEvent}}";
        public const string AddMetadataForFavoriteTitle = "{{AddMetadataForFavoriteTitle}}";
        public const string UpdateMetadataOnFavoriteTitle = "{{UpdateMetadataOnFavoriteTitle}}";
        public const string AddCommentOnFavoriteMetadataTitle = "{{AddCommentOnFavoriteMetadataTitle}}";

        #region AnalysisReportResult
        /// <summary>
        /// The tokens in this region all use camel case inside the braces.
        /// </summary>
        public const string ResultAnalysisReportLabel = "{{resultAnalysisReportLabel}}";
        public const string AnalysisReportAvailability = "{{analysisReportAvailability}}";
        public const string LinkSentenceToAccessTheAnalysisReportResult = "{{linkSentenceToAccessTheAnalysisReportResult}}";
        public const string MetadataMainLabel = "{{metadataMainLabel}}";
        public const string AnalysisReportResultUrl = "{{analysisReportResultUrl}}";

        #endregion //AnalysisReportResult

        /// <summary>
        /// Tokens for the task mails, which combine fixed label pieces such as theTaskLabel and
        /// ofTheMetadataLabel with values such as taskMainLabel and metadataRedirectUrl.
        /// </summary>
        public const string TaskAssignedToYourRole = "{{taskAssignedToYourRole}}";
        public const string MetadataRedirectUrl = "{{metadataRedirectUrl}}";
        public const string TheTaskLabel = "{{theTaskLabel}}";
        public const string TaskMainLabel = "{{taskMainLabel}}";
        public const string OfTheMetadataLabel = "{{ofTheMetadataLabel}}";

        public const string TaskTransitionTriggeredMessageLabel = "{{taskTransitionTriggeredMessageLabel}}";

        public const string TaskDeletedMessageLabel = "{{taskDeletedMessageLabel}}";
        /// <summary>
        /// Like the task tokens above it, this name is camel case, so a template has to spell it
        /// "{{currentTaskStateLabel}}" exactly.
        /// </summary>
        public const string CurrentTaskStateLabel = "{{currentTaskStateLabel}}";
    }
}
