/*
 * Exposes the text of the default mail templates, which are stored as embedded resources and each
 * read by key through one shared ResourceManager. Each property looks the string up again on every
 * read, so a change to Culture affects the next read.
 */
using System.Globalization;
using System.Resources;

namespace CalreVik.Contracts.Resources
{
    /// <summary>
    /// Default mail templates (DefaultMailTemplates.resx), read by MailTemplatesSeeding.
    /// </summary>
    public static class DefaultMailTemplates
    {
        private static ResourceManager _resourceManager;

        /// <summary>
        /// Created on first use and reused afterwards. The base name must match the embedded
        /// resource name, or lookups throw MissingManifestResourceException.
        /// </summary>
        public static ResourceManager ResourceManager =>
            _resourceManager ??= new ResourceManager("CalreVik.Contracts.Resources.DefaultMailTemplates", typeof(DefaultMailTemplates).Assembly);

        /// <summary>
        /// When this is null, GetString uses the current UI culture of the thread, and a culture
        /// without its own text falls back to the neutral resources.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// A key that is absent from the resources makes the property return null rather than
        /// throw.
        /// </summary>
        public static string ForgotResetPasswordEmailTemplate => ResourceManager.GetString("ForgotResetPasswordEmailTemplate", Culture);

        public static string AccountCreationByAdminEmailTemplate => ResourceManager.GetString("AccountCreationByAdminEmailTemplate", Culture);

        public static string AccountCreationByEndUserEmailTemplate => ResourceManager.GetString("AccountCreationByEndUserEmailTemplate", Culture);

        public static string ImportCsvEmailTemplate => ResourceManager.GetString("ImportCsvEmailTemplate", Culture);

        public static string ImportCsvErrorEmailTemplate => ResourceManager.GetString("ImportCsvErrorEmailTemplate", Culture);

        public static string FavoritesEmailTemplate => ResourceManager.GetString("FavoritesEmailTemplate", Culture);

        public static string FavoritesEmailRowPartialTemplate => ResourceManager.GetString("FavoritesEmailRowPartialTemplate", Culture);

        public static string FavoritesEmailBlockPartialTemplate => ResourceManager.GetString("FavoritesEmailBlockPartialTemplate", Culture);

        public static string FavoritesEmailRowOfBlockPartialTemplate => ResourceManager.GetString("FavoritesEmailRowOfBlockPartialTemplate", Culture);

        public static string AnalysisReportResultSuccessEmailTemplate => ResourceManager.GetString("AnalysisReportResultSuccessEmailTemplate", Culture);

        public static string TaskAssignedToRoleEmailTemplate => ResourceManager.GetString("TaskAssignedToRoleEmailTemplate", Culture);

        public static string TaskTransitionTriggeredEmailTemplate => ResourceManager.GetString("TaskTransitionTriggeredEmailTemplate", Culture);

        public static string TaskAssignedDeletedEmailTemplate => ResourceManager.GetString("TaskAssignedDeletedEmailTemplate", Culture);
    }
}
