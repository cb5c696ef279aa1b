/*
 * Handles the POST that asks a connectivity agent to list the elements a schedule import can pick,
 * and returns JSON carrying rendered HTML for the page. Connection settings are resolved first,
 * from a stored connection, the posted values or the view model. They are then sent with the agent
 * id and a connector name to ConnectivityApiClient.DiscoverElements. On success,
 * GenerateModelAfterDiscover fills the same view model that the later partial views render. API
 * failures, thrown exceptions, reported return messages and empty CSV columns render the
 * _DiscoverElementsError partial instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RenderingHelper;
using CalreVik.Front.UI.Areas.Import.Models.Schedule;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    public partial class ScheduleController : CalreVikControllerBase
    {
        [HttpPost]
        public async Task<IActionResult> DiscoverElements(ScheduleImportActionViewModel scheduleImportActionModel, List<ConnectivityParameters> settingValues)
        {
            // The lookup sits outside the try block, so an exception here, including one from a
            // null ScheduleTechnologySelected, escapes instead of rendering the error partial.
            ScheduleTechnology scheduletechnologySelected =
                ScheduleTechnologyService.GetById(scheduleImportActionModel.ScheduleTechnologySelected!.Value);

            // The schedule page posts its connection, or the parameters typed on it, a CSV technology its file's path
            // (as the fuller copy of this controller reads them), instead of the setting values.
            if (scheduleImportActionModel.ScheduleConnectionSelected.HasValue)
            {
                // A stored connection overrides anything posted: its settings for that connection
                // id are mapped to key/value pairs and replace settingValues entirely.
                settingValues = GetsettingsValueBySettingDefinitionIdKeyAndAgentId(scheduleImportActionModel.ScheduleConnectionSelected.Value)
                    .Select(s => new ConnectivityParameters(s.SettingDefinition.SettingKey, s.settingValue)).ToList();
            }
            else if (settingValues?.Any(s => !string.IsNullOrEmpty(s.SettingValue)) != true)
            {
                // CSV technologies send a single Path parameter taken from the model's temporary
                // file path. Other technologies use the model's settings with trimmed values, and
                // empty values are dropped.
                settingValues = scheduletechnologySelected.CategoryInternalName == "Csv"
                    ? new List<ConnectivityParameters> { new ConnectivityParameters("Path", scheduleImportActionModel.PathFileTemp) }
                    : scheduleImportActionModel.Parameter.Settings.Select(s => new ConnectivityParameters(s.SettingName, GetTrimmedSettingValue(s)))
                        .Where(s => !string.IsNullOrEmpty(s.SettingValue)).ToList();
            }

            try
            {
                string connectorName; 
                
                // The connector is chosen from the category posted on the model, not from the
                // looked-up technology's category that decided the settings above.
                if(scheduleImportActionModel.ScheduleTechnologyCategory == "Csv")
                {
                    // Enum.GetName yields the member's name, so CSV imports target the Csv
                    // connector whatever the technology's own internal name.
                    connectorName = Enum.GetName(typeof(ConnectorTypeEnum), ConnectorTypeEnum.Csv);
                }
                else
                {
                    connectorName = scheduletechnologySelected.InternalName;
                }

                // An exception from this call, or from a null ScheduleAgentSelected, falls to the
                // catch and renders the generic connection error.
                var result = await ConnectivityApiClient.DiscoverElements(
                    scheduleImportActionModel.ScheduleAgentSelected!.Value,
                    settingValues, connectorName);
                
                if (result.IsSuccess)
                {
                    // The view model is filled in place; everything after the try block renders
                    // this same instance.
                    GenerateModelAfterDiscover(result.ResponseObject, scheduleImportActionModel, scheduletechnologySelected);
                    
                    // An empty element list with a return message is reported as an error. The
                    // message key selects a stored message whose label is used as a format string
                    // with the complement text as its argument. With no elements and no message,
                    // execution continues to normal rendering.
                    if (!scheduleImportActionModel.DiscoverElements.Any() && result.ResponseObject?.ReturnMessages
                            .FirstOrDefault() is {} message)
                    {
                        var scheduleErrorMessageModel = ScheduleExecutionResultMessageService.GetByInternalName(message.ScheduleMessageKey);
                        var discoverElementsErrorModel = new DiscoverElementsErrorModel
                        {
                            ErrorTitle = string.Format(scheduleErrorMessageModel.GetLabel(), message.ComplementMessage)
                        };
                        return Json(new DiscoverElementsResultViewModel
                        {
                            IsComplete = false,
                            Html = await this.RenderViewAsync("_DiscoverElementsError", discoverElementsErrorModel)
                        });
                    }
                    
                }
                else
                {
                    // An unsuccessful API result is turned into the error model from its problem
                    // details through Load.
                    var error = ConnectivityApiError.Build(result.ProblemDetails);
                    var discoverElementsErrorModel = new DiscoverElementsErrorModel();
                    discoverElementsErrorModel.Load(error);
                    return Json(new DiscoverElementsResultViewModel()
                    {
                        IsComplete = false,
                        Html = await this.RenderViewAsync("_DiscoverElementsError", discoverElementsErrorModel)
                    });
                }
            }
            catch (Exception e)
            {
                Logger.Warn(e, $"Error while updating settings");
                // Any exception while choosing the connector, calling the API or rendering becomes
                // translated connection and request-failure labels; the exception itself goes only
                // to the warning log.
                DiscoverElementsErrorModel discoverElementsErrorModel = new DiscoverElementsErrorModel()
                {
                    ErrorTitle = UITranslationProvider.GetLabel("ConnectivityApi.Errors", "connectionError"),
                    ErrorDetail = UITranslationProvider.GetLabel("ConnectivityApi.Errors", "requestFailure"),
                };
                return Json(new DiscoverElementsResultViewModel()
                {
                    IsComplete = false,
                    Html = await this.RenderViewAsync("_DiscoverElementsError", discoverElementsErrorModel)
                });
            }
            

            string output = string.Empty;
            if (scheduletechnologySelected.InternalName == "SapHana")
            {
                scheduleImportActionModel.FilterAvailable = true;
            }
            
            // The final value depends solely on whether a filter setting category exists for the
            // technology's internal name.
            scheduleImportActionModel.FilterAvailable = SettingCategoryService.IsFilterCategoryExist(scheduletechnologySelected.InternalName);
            if (scheduletechnologySelected.CategoryInternalName == "Csv")
            {
                // Only a model with at least one column leads to the CSV partial; otherwise the
                // error partial is rendered into output.
                if (scheduleImportActionModel.Columns.Any())
                {
                    scheduleImportActionModel.DisableAllElements = true;
                    // Only these four automatic CSV technologies render a view. Any other CSV
                    // technology leaves output empty, which returns IsComplete false with no HTML.
                    if(scheduletechnologySelected.InternalName == "Csv_DataQuality_Automatic" ||
                        scheduletechnologySelected.InternalName == "Csv_Metadata_Automatic" ||
                        scheduletechnologySelected.InternalName == "Csv_MetadataTranslations_Automatic")
                    {
                        output = await this.RenderViewAsync("CsvImport/_ScheduleCsvImport", scheduleImportActionModel);
                        
                    }
                    else if (scheduletechnologySelected.InternalName == "Csv_Association_Automatic")
                    {
                        output = await this.RenderViewAsync("CsvImport/_ScheduleCsvImport", scheduleImportActionModel);
                    }
                    
                }
                else
                {
                    // The fixed English text is shown as both title and detail, without going
                    // through the translation provider.
                    Logger.Warn( "Error file is not found or is empty");
                    scheduleImportActionModel.DisableAllElements = false;
                    var discoverElementsErrorModel = new DiscoverElementsErrorModel
                    {
                        ErrorTitle = "error file is not found or is empty",
                        ErrorDetail = "error file is not found or is empty",
                    };
                    output = await this.RenderViewAsync("_DiscoverElementsError", discoverElementsErrorModel);
                }
                
            }
            else
            {
                // Non-CSV technologies get their category and internal name copied onto the model
                // before the generic _DiscoverElements partial renders it.
                scheduleImportActionModel.ScheduleTechnologyCategory = scheduletechnologySelected.CategoryInternalName;
                scheduleImportActionModel.ScheduleTechnologyName = scheduletechnologySelected.InternalName;
                
                output = await this.RenderViewAsync("_DiscoverElements", scheduleImportActionModel);
            }

            // Empty output comes from an unmatched CSV technology name or a view that rendered
            // nothing; the client then receives no Html.
            if(string.IsNullOrEmpty(output))
            {
                return Json(new DiscoverElementsResultViewModel
                {
                    IsComplete = false
                }); 
            }

            return Json(new DiscoverElementsResultViewModel
            {
                IsComplete = true,
                Html = output
            });
        }
    }
}
