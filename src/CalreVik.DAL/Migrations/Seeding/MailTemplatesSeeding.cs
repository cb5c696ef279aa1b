/*
 * Seeds the default email templates. InnerExecute calls each group method, and each group passes
 * key, title and body triples to GetOrCreateMailTemplate. That method looks the template up by key
 * through the repository and inserts a new HTML record if none exists. Otherwise it overwrites the
 * stored title and body whenever they differ from the defaults in DefaultMailTemplates. Running
 * the seeding again leaves templates that already match untouched.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using NLog;
using CalreVik.Contracts.Resources;

namespace CalreVik.DAL.Migrations.Seeding;

public class MailTemplatesSeeding : DataSeedingBase, IMailTemplatesSeeding
{
    /// <summary>
    /// The repository both finds templates by key and persists inserts and updates.
    /// </summary>
    private readonly IMailTemplatesRecordRepository _mailTemplatesRepository;

    public MailTemplatesSeeding(CalreVikContextProvider contextProvider,
        IMailTemplatesRecordRepository mailTemplatesRepository) : base(contextProvider)
    {
        _mailTemplatesRepository = mailTemplatesRepository;
    }

    /// <summary>
    /// Each group writes only its own keys, so no call depends on an earlier one having run.
    /// </summary>
    protected override void InnerExecute()
    {
        FavoriteTemplate();
        ImportCsvTemplate();
        ImportCsvErrorTemplate();
        AccountTemplate();
        ForgotPasswordTemplate();
        AnalysisReportTemplate();
        MetadataTasksEmailTemplate();
    }

    public void ForgotPasswordTemplate()
    {
        GetOrCreateMailTemplate("UserAccount_ForgotResetPassword", "Votre mot de passe CalreVik", DefaultMailTemplates.ForgotResetPasswordEmailTemplate);
    }

    public void AccountTemplate()
    {
        GetOrCreateMailTemplate("AccountCreationByAdminEmail", "Création de votre compte CalreVik", DefaultMailTemplates.AccountCreationByAdminEmailTemplate);
        GetOrCreateMailTemplate("AccountCreationByEndUserEmail", "Votre accès à CalreVik", DefaultMailTemplates.AccountCreationByEndUserEmailTemplate);
    }

    public void ImportCsvTemplate()
    {
        GetOrCreateMailTemplate("ImportCsvResultEmail", "Resultat d'import", DefaultMailTemplates.ImportCsvEmailTemplate);
    }

    public void ImportCsvErrorTemplate()
    {
        GetOrCreateMailTemplate("ImportCsvErrorEmail", "Resultat d'import", DefaultMailTemplates.ImportCsvErrorEmailTemplate);
    }

    public void FavoriteTemplate()
    {
        //Favorites
        GetOrCreateMailTemplate("FavoritesEmail", "Rapport sur vos abonnements", DefaultMailTemplates.FavoritesEmailTemplate);
        // These three keys store partial templates beside the main favorites email, per their
        // titles.
        GetOrCreateMailTemplate("FavoritesMetadataEmail_Row", "Row of metadata favorites email template", DefaultMailTemplates.FavoritesEmailRowPartialTemplate);
        GetOrCreateMailTemplate("FavoritesMetadataEmail_Block", "Block used in metadata favorites email row partial template", DefaultMailTemplates.FavoritesEmailBlockPartialTemplate);
        GetOrCreateMailTemplate("FavoritesMetadataEmail_RowOfBlock", "Row of block used in metadata favorites email block partial template", DefaultMailTemplates.FavoritesEmailRowOfBlockPartialTemplate);
    }

    public void AnalysisReportTemplate()
    {
        GetOrCreateMailTemplate("AnalysisReportResultSuccess", "Résultat du rapport d'analyse",
            DefaultMailTemplates.AnalysisReportResultSuccessEmailTemplate);
    }

    public void MetadataTasksEmailTemplate()
    {
        GetOrCreateMailTemplate("TaskAssignedToRoleSuccess", "Assignation d'une tâche", DefaultMailTemplates.TaskAssignedToRoleEmailTemplate);
        GetOrCreateMailTemplate("TaskTransitionTriggered", "Changement d'état d'une tâche", DefaultMailTemplates.TaskTransitionTriggeredEmailTemplate);
        GetOrCreateMailTemplate("TaskAssignedDeleted", "Suppression d'une tâche", DefaultMailTemplates.TaskAssignedDeletedEmailTemplate);
    }

    public override int Priority
    {
        get { return 40000; }
    }

    public override SeedingClassCategories Category
    {
        get { return SeedingClassCategories.Entities; }
    }

    /// <summary>
    /// Keeps the stored record for a key in step with the supplied title and content, saving only
    /// when something must change.
    /// </summary>
    private void GetOrCreateMailTemplate(string key, string title, string content)
    {
        MailTemplatesRecord mailTemplate = GetMailTemplate(key);

        if (mailTemplate == null)
        {
            // The new record reuses the key as its internal description and is flagged as HTML.
            mailTemplate = new MailTemplatesRecord();
            mailTemplate.TemplateKey = key;
            mailTemplate.InternalDescription = key;
            mailTemplate.Title = title;
            mailTemplate.Body = content;
            mailTemplate.IsHtml = true;
            mailTemplate.DefaultSender = "no-reply@mailer.example";
            _mailTemplatesRepository.Save(mailTemplate);
            Logger.Info("Created MailTemplatesRecord with id " + mailTemplate.EntityId);
        }

        // After a fresh insert the title and body already match, so this is skipped and only one
        // Save happens. For an existing record whose body was edited, both fields are reset to the
        // defaults, discarding the edit. IsHtml and DefaultSender are not compared, so changes to
        // those survive.
        if (mailTemplate.Body != content || mailTemplate.Title != title)
        {
            mailTemplate.Title = title;
            mailTemplate.Body = content;
            _mailTemplatesRepository.Save(mailTemplate);
        }
    }

    /// <summary>
    /// A null result here is what makes GetOrCreateMailTemplate create the record.
    /// </summary>
    private MailTemplatesRecord? GetMailTemplate(string key)
    {
        return _mailTemplatesRepository.GetByKey(key);
    }

    /// <summary>
    /// One static logger shared by all instances; it records each newly created template's id.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
