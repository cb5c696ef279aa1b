/*
 * Holds keys that name mail templates, along with Title constants whose values are finished
 * subject text in French rather than keys. A template key and its title are separate constants
 * paired only by name, for example AccountCreationByAdminEmail with
 * TitleAccountCreationByAdminEmail. Some keys, such as ImportCsvErrorEmail and ImportCsvHelp, have
 * no title constant.
 */
namespace CalreVik.Contracts.Constants.Mail
{
    public static class MailTemplateKeys
    {
        public const string UserAccountForgotResetPassword = "UserAccount_ForgotResetPassword";
        public const string AccountCreationByEndUserEmail = "AccountCreationByEndUserEmail";
        public const string AccountCreationByAdminEmail = "AccountCreationByAdminEmail";
        public const string ImportCsvResultEmail = "ImportCsvResultEmail";
        public const string ImportCsvErrorEmail = "ImportCsvErrorEmail";
        /// <summary>
        /// The Row, Block and RowOfBlock keys belong to the MetadataSubscribersEmail family, and
        /// their values add an underscore suffix to that stem.
        /// </summary>
        public const string MetadataSubscribersEmailRow = "MetadataSubscribersEmail_Row";

        public const string MetadataSubscribersEmailBlock = "MetadataSubscribersEmail_Block";

        public const string MetadataSubscribersEmailRowOfBlock = "MetadataSubscribersEmail_RowOfBlock";

        public const string MetadataSubscribersEmail = "MetadataSubscribersEmail";
        public const string TitleUserAccountForgotResetPassword = "Votre mot de passe CalreVik";
        public const string TitleAccountCreationByEndUserEmail = "Votre accès à CalreVik";
        public const string TitleAccountCreationByAdminEmail = "Création de votre compte CalreVik";
        public const string TitleImportCsvResultEmail = "Resultat d'import";

        /// <summary>
        /// No key constant here is named PartialSubscriptionEmail, so this title has no counterpart
        /// by name.
        /// </summary>
        public const string TitlePartialSubscriptionEmail = "Rapport";
        public const string TitleAnalysisReportResultSuccess = "Résultat du rapport d'analyse";
        public const string TitleMetadataTaskAssignedToRoleSuccess = "Assignation d'une tâche";
        public const string TitleMetadataTaskTransitionTriggered = "Changement d'état d'une tâche";

        public const string AnalysisReportResultSuccess = "AnalysisReportResultSuccess";

        public const string TaskAssignedToRoleSuccess = "TaskAssignedToRoleSuccess";

        public const string TaskTransitionTriggered = "TaskTransitionTriggered";

        public const string ImportCsvHelp = "ImportCsvHelp";
    }
}
