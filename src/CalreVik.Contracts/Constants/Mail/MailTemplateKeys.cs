/*
 * Holds names of mail templates alongside literal subject lines for some of them. The key values
 * are identifiers without spaces, while the Title values are complete French sentences with spaces
 * and accents. A template key is matched by its string value, which does not always equal its
 * constant name.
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
        public const string FavoritesMetadataEmailRow = "FavoritesMetadataEmail_Row";
        public const string FavoritesMetadataEmailBlock = "FavoritesMetadataEmail_Block";
        public const string FavoritesMetadataEmailRowOfBlock = "FavoritesMetadataEmail_RowOfBlock";
        /// <summary>
        /// The value is "FavoritesEmail", shorter than the constant name and without "Metadata".
        /// </summary>
        public const string FavoritesMetadataEmail = "FavoritesEmail";
        /// <summary>
        /// From here to TitleMetadataTaskDeleted the values are French subject text rather than
        /// keys, so editing them changes the wording itself.
        /// </summary>
        public const string TitleUserAccountForgotResetPassword = "Votre mot de passe CalreVik";
        public const string TitleAccountCreationByEndUserEmail = "Votre accès à CalreVik";
        public const string TitleAccountCreationByAdminEmail = "Création de votre compte CalreVik";
        
        public const string TitleImportCsvResultEmail = "Resultat d'import";
        public const string TitleAnalysisReportResultSuccess = "Résultat du rapport d'analyse";
        public const string TitleMetadataTaskAssignedToRoleSuccess = "Assignation d'une tâche";
        public const string TitleMetadataTaskTransitionTriggered = "Changement d'état d'une tâche";
        public const string TitleMetadataTaskDeleted = "Suppression d'une tâche";

        /// <summary>
        /// These four values match their constant names, except TaskAssignedDeleted, which has no
        /// title paired with the same name above.
        /// </summary>
        public const string AnalysisReportResultSuccess = "AnalysisReportResultSuccess";
        public const string TaskAssignedToRoleSuccess = "TaskAssignedToRoleSuccess";
        public const string TaskTransitionTriggered = "TaskTransitionTriggered";
        public const string TaskAssignedDeleted = "TaskAssignedDeleted";
        public const string ImportCsvHelp = "ImportCsvHelp";
    }
}
