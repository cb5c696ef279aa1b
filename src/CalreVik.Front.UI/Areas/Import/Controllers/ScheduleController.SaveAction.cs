/*
 * Handles the POST of the schedule import form. It resolves the schedule technology, either from
 * the selected connection or from the directly selected technology, and validates the model. On
 * failure it re-renders the form with a freshly loaded model. Otherwise it adjusts the model for
 * two CSV technologies and hands it to the CSV, FlowTable or generic save routine, then redirects.
 * The CSV save builds the schedule, then saves its settings keyed by the new schedule id, and runs
 * a new schedule or refreshes an existing one. Two helpers work out a referer-based return URL
 * kept in session and expand language placeholders in column field ids.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Services.Associations;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Core.Services.Settings;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Csv;
using CalreVik.BLL.Services.Scheduling.Management;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.Front.BLL.ImportCsvModelService;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Import.Models.Schedule;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.Session;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using NLog;

namespace CalreVik.Front.UI.Areas.Import.Controllers;

/// <summary>
/// AJAX Controller for Schedules management, part for CSV
/// </summary>
public partial class ScheduleController : CalreVikControllerBase
{
    #region Public Methods

    /// <summary>
    /// Method to save and execute the schedule of file import
    /// </summary>
    /// <param name="scheduleImportActionModel"></param>
    /// <param name="filtersModel"></param>
    /// <returns></returns>
    [HttpPost]
    public IActionResult ScheduleImportAction(ScheduleImportActionViewModel scheduleImportActionModel, ScheduleFiltersImportViewModel filtersModel)
    {
        // Initialization of notification manager
        var userNotificationManager = GetService<IUserNotificationManager>();

        #region Default Settings

        // A selected connection takes priority, and its technology id is used. Without one,
        // ScheduleTechnologySelected must hold a value; if both are null, reading .Value on the
        // empty nullable throws InvalidOperationException.
        var technologyId = scheduleImportActionModel.ScheduleConnectionSelected != null ?
            ScheduleConnectorService.GetById(scheduleImportActionModel.ScheduleConnectionSelected.Value).ScheduleTechnologyId!.Value
            : scheduleImportActionModel.ScheduleTechnologySelected!.Value;

        var scheduleTechnology = ScheduleTechnologyService.GetById(technologyId);

        var nameEntityNotificationScheduleUpdateSuccess = string.Empty;
        var nameEntityNotificationScheduleAddSuccess = string.Empty;
        var nameEntityNotificationScheduleAddError = string.Empty;
        var nameEntityNotificationScheduleUpdateError = string.Empty;

        #endregion

        #region Error examination in the Model

        // A CSV-category technology also needs the uploaded temporary file path, so a missing
        // PathFileTemp sends the request down the error path even when model binding succeeded.
        if (!ModelState.IsValid || (scheduleTechnology.CategoryInternalName == "Csv" && scheduleImportActionModel.PathFileTemp == null))
        {
            // Error definition
            var error = "";
            // Joins every model error message, each followed by a newline, into one string for the
            // log; errors "A" and "B" give "A\nB\n".
            foreach (var item in ViewData.ModelState.Values)
            {
                foreach (var err in item.Errors)
                {
                    error = error + err.ErrorMessage + "\n";
                }
            }

            // Show Error In logger
            Logger.Error(error);

            // Show Error In page
            if (scheduleImportActionModel.IsNew)
            {
                userNotificationManager.RegisterNotification(new UserNotification("error", ScheduleManagementResultEnum.AddError.GetDescription(), nameEntityNotificationScheduleUpdateError.TrimEnd(';', ' ')));
            }
            else
            {
                userNotificationManager.RegisterNotification(new UserNotification("error", ScheduleManagementResultEnum.UpdateError.GetDescription(), nameEntityNotificationScheduleUpdateError.TrimEnd(';', ' ')));
            }

            // The menu is looked up through ScheduleTechnologySelected rather than the
            // connection-derived technologyId, so this path needs that value to be set.
            var menu = ScheduleTechnologyMenuService.GetByScheduleTechnology(scheduleImportActionModel.ScheduleTechnologySelected!.Value);

            // load technologies choices
            var technologiesChoices = GetScheduleTechnologies(scheduleImportActionModel.ScheduleTechnologyCategory, scheduleImportActionModel.ScheduleTechnologySelected);
            ViewData["technologies"] = technologiesChoices;

            // Read before the model is replaced below, because the new instance no longer carries
            // the posted technology selection.
            var technologyIdRollback = scheduleImportActionModel.ScheduleTechnologySelected!.Value;

            // A new model is built and loaded from the services, so posted field values are not
            // echoed back to the form; only the technology choices, the active menu path and the
            // rollback URL are copied onto it.
            scheduleImportActionModel = new ScheduleImportActionViewModel(ScheduleTriggerModelService, ScheduleTechnologyService, ScheduleAgentService, ContextAccessor);
            scheduleImportActionModel.Load();
            scheduleImportActionModel.ScheduleTechnologiesChoices = technologiesChoices;
            scheduleImportActionModel.ActiveMenuPath = menu.Menu.InternalName;
            // The rollback link leads back to the schedule list of the technology that was
            // selected.
            scheduleImportActionModel.RollBack = Url.Action("Schedule", "ScheduleByTechnology", new { Area = "Import", id = technologyIdRollback });

            return View("~/Areas/Import/Views/Schedule/ScheduleImportAction.cshtml", scheduleImportActionModel);
        }

        #endregion

        if (scheduleTechnology.InternalName == "Csv_DataQuality_Automatic")
        {
            // Picks the first data-quality association definition that has an element definition
            // for the model's metadata type; when none matches, the null-conditional access leaves
            // AssociationDefinitionId null.
            var associationDefinition = AssociationDefinitionSearchService.FindAssociationDefinitionsForDataQuality().FirstOrDefault(ad => ad.ElementDefinitions.Any(e => e.MetadataTypeId == scheduleImportActionModel.MetadataTypeId))!;
            scheduleImportActionModel.AssociationDefinitionId = associationDefinition?.Id!;
        }

        if (scheduleTechnology.InternalName == "Csv_MetadataTranslations_Automatic")
        {
            // Each column's FieldId has its language placeholders expanded, which requires
            // LanguageId to be set for this technology.
            scheduleImportActionModel.Columns.ForEach((ImportFilesColumnsViewModel c) =>
            {
                c.FieldId = FormatField(c.FieldId, scheduleImportActionModel.LanguageId!.Value);
            });
        }

        #region CSV

        // Branch order matters: the CSV category is tested first, then the FlowTable internal
        // name, and anything else goes to the generic save.
        if (scheduleTechnology.CategoryInternalName == "Csv")
        {
            SaveScheduleForCategoryCsv(scheduleImportActionModel, scheduleTechnology, nameEntityNotificationScheduleAddSuccess, nameEntityNotificationScheduleUpdateSuccess,
                            nameEntityNotificationScheduleAddError, nameEntityNotificationScheduleUpdateError);
        }

        #endregion

        else if (scheduleTechnology.InternalName == "FlowTable")
        {
            SaveScheduleForFlowTable(scheduleImportActionModel, scheduleTechnology, nameEntityNotificationScheduleAddSuccess, nameEntityNotificationScheduleUpdateSuccess,
                            nameEntityNotificationScheduleAddError, nameEntityNotificationScheduleUpdateError);
        }
        else
        {
            SaveScheduleForCategoryOther(scheduleImportActionModel, filtersModel, scheduleTechnology, nameEntityNotificationScheduleAddSuccess, nameEntityNotificationScheduleAddError,
               nameEntityNotificationScheduleUpdateSuccess, nameEntityNotificationScheduleUpdateError);
        }

        #region Prepare view notification

        if (!string.IsNullOrEmpty(nameEntityNotificationScheduleAddSuccess))
        {
            userNotificationManager.RegisterNotification(new UserNotification("success", ScheduleManagementResultEnum.AddSuccess.GetDescription(), nameEntityNotificationScheduleAddSuccess.TrimEnd(';', ' ')));
        }

        if (!string.IsNullOrEmpty(nameEntityNotificationScheduleUpdateSuccess))
        {
            userNotificationManager.RegisterNotification(new UserNotification("error", ScheduleManagementResultEnum.AddError.GetDescription(), nameEntityNotificationScheduleUpdateSuccess.TrimEnd(';', ' ')));
        }

        if (!string.IsNullOrEmpty(nameEntityNotificationScheduleUpdateError))
        {
            userNotificationManager.RegisterNotification(new UserNotification("error", ScheduleManagementResultEnum.UpdateError.GetDescription(), nameEntityNotificationScheduleUpdateError.TrimEnd(';', ' ')));
        }

        if (!string.IsNullOrEmpty(nameEntityNotificationScheduleAddError))
        {
            userNotificationManager.RegisterNotification(new UserNotification("success", ScheduleManagementResultEnum.UpdateSuccess.GetDescription(), nameEntityNotificationScheduleAddError.TrimEnd(';', ' ')));
        }

        #endregion

        // The CSV form posts normally and gets a redirect. Other technologies get JSON carrying
        // UrlToRedirect, which the client navigates to.
        if (scheduleTechnology.CategoryInternalName == "Csv")
        {
            // For CSV the redirect id comes from the setting category fetched with the technology
            // id, not from the technology id itself.
            var scheduleSetting = SettingCategoryService.GetById(scheduleTechnology.Id!.Value, true);
            return RedirectToAction("Schedule", "ScheduleByTechnology", new { Area = "Import", id = scheduleSetting.Id!.Value });
        }

        // Non-CSV clients receive an absolute URL from UriGenerator in UrlToRedirect instead of an
        // HTTP redirect.
        return new JsonResult(new { UrlToRedirect = UriGenerator.GetUriByAction("Schedule", "ScheduleByTechnology", new { Area = "Import", id = scheduleTechnology.Id!.Value }) });
    }
    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// Method to define the Url of the redirection of the schedule import form
    /// </summary>
    /// <returns></returns>
    private string DefineRedirectUrlForCreateScheduleImportByCategory()
    {
        string basePath = $"{Request.Scheme}://{Request.Host.Value}/Import/Schedule/CreateScheduleImportByCategory";
        string referUrl = Request.Headers["Referer"].ToString();

        // Check referer URL and key
        if (!string.IsNullOrEmpty(referUrl))
        {
            // When the referer is the create page (for example after a postback), the URL stored
            // earlier in session is reused so the user goes back to where they first came from. If
            // no URL is stored, control falls through to the dashboard default.
            if (referUrl.StartsWith(basePath))
            {
                if (ContextAccessor.KeyExistsInSession(SessionKeys.RedirectCreateScheduleImportByCategoryUrl))
                {
                    return ContextAccessor.GetElementInSession<string>(SessionKeys.RedirectCreateScheduleImportByCategoryUrl);
                }
            }
            else
            {
                // Any other referer becomes the remembered return URL for later requests that come
                // from the create page itself.
                ContextAccessor.SetElementInSession(SessionKeys.RedirectCreateScheduleImportByCategoryUrl, referUrl);
                return referUrl;
            }
        }

        // Default redirect to homepage
        return Url.Action("Index", "Dashboard", new { Area = "Dashboard" });
    }

    /// <summary>
    /// Replace template string by the correct data (language)
    /// </summary>
    /// <param name="field"></param>
    /// <param name="importLanguage"></param>
    /// <returns></returns>
    private string FormatField(string field, long importLanguage)
    {
        // A null field yields null. Otherwise "DefaultLanguage" is replaced first, then
        // "Translation", both case-sensitively. With default language 1 and import language 3,
        // "Col_DefaultLanguage_Translation" becomes "Col_1_3".
        if (field != null)
        {
            // Replace template string by the correct data (language)
            var defaultLanguage = LanguageService.GetDefaultLanguageId();
            var defaultFormatField = field.Replace("DefaultLanguage", defaultLanguage.ToString());
            return defaultFormatField.Replace("Translation", importLanguage.ToString());
        }

        return null;
    }

    /// <summary>
    /// Creates or updates the schedule through ScheduleGenerator. Only on AddSuccess or
    /// UpdateSuccess does it save the CSV settings and start execution. It then registers one
    /// notification for each non-empty alias list.
    /// </summary>
    private void SaveScheduleForCategoryCsv(ScheduleImportActionViewModel scheduleImportActionModel, ScheduleTechnology scheduleTechnology,
                          string nameEntityNotificationScheduleAddSuccess, string nameEntityNotificationScheduleUpdateSuccess, string nameEntityNotificationScheduleAddError,
                          string nameEntityNotificationScheduleUpdateError)
    {
        var userNotificationManager = GetService<IUserNotificationManager>();

        #region Schedule

        // The temporary path of the uploaded file is passed so the generated schedule refers to
        // that file.
        var result = ScheduleGenerator(scheduleImportActionModel, scheduleImportActionModel.PathFileTemp, scheduleTechnology);

        // Save
        if (result.ScheduleManagementResultEnum == ScheduleManagementResultEnum.AddSuccess ||
             result.ScheduleManagementResultEnum == ScheduleManagementResultEnum.UpdateSuccess)
        {
            // Setting
            var scheduleSettings = SettingGeneratorForCsv(scheduleImportActionModel, scheduleTechnology, result.Id!.Value);

            // Settings are saved one at a time after the schedule exists, because
            // SettingGeneratorForCsv ties each one to result.Id.
            foreach (var ss in scheduleSettings)
            {
                ScheduleSettingsManagementService.Save(ss);
            }

            // A new schedule is started through Run, while an existing one is only refreshed with
            // the current user id.
            if (scheduleImportActionModel.IsNew == true)
            {
                SchedulingExecutorService.Run(result.Id!.Value.SingleItemAsList(), NavigationContextManager.UserId, false, true);
                nameEntityNotificationScheduleAddSuccess += result.Alias + "; ";
            }
            else
            {
                SchedulingExecutorService.Refresh(result.Id!.Value.SingleItemAsList(), NavigationContextManager.UserId);
                nameEntityNotificationScheduleUpdateSuccess += result.Alias + "; ";
            }
        }
        else
        {
            if (scheduleImportActionModel.IsNew == false)
            {
                nameEntityNotificationScheduleAddError += result.Alias + "; ";
            }
            else
            {
                nameEntityNotificationScheduleAddError += result.Alias + "; ";
            }
        }

        #endregion

        #region Prepare view notification

        // Aliases are collected as "A; B; ", and TrimEnd drops the trailing separators so the
        // notification shows "A; B".
        if (!string.IsNullOrEmpty(nameEntityNotificationScheduleAddSuccess))
        {
            userNotificationManager.RegisterNotification(new UserNotification("success", ScheduleManagementResultEnum.AddSuccess.GetDescription(), nameEntityNotificationScheduleAddSuccess.TrimEnd(';', ' ')));
        }

        if (!string.IsNullOrEmpty(nameEntityNotificationScheduleUpdateSuccess))
        {
            userNotificationManager.RegisterNotification(new UserNotification("success", ScheduleManagementResultEnum.UpdateSuccess.GetDescription(), nameEntityNotificationScheduleUpdateSuccess.TrimEnd(';', ' ')));
        }

        if (!string.IsNullOrEmpty(nameEntityNotificationScheduleUpdateError))
        {
            userNotificationManager.RegisterNotification(new UserNotification("error", ScheduleManagementResultEnum.UpdateError.GetDescription(), nameEntityNotificationScheduleUpdateError.TrimEnd(';', ' ')));
        }

        if (!string.IsNullOrEmpty(nameEntityNotificationScheduleAddError))
        {
            userNotificationManager.RegisterNotification(new UserNotification("error", ScheduleManagementResultEnum.AddError.GetDescription(), nameEntityNotificationScheduleAddError.TrimEnd(';', ' ')));
        }

        #endregion
    }
    #endregion Private Methods
}
