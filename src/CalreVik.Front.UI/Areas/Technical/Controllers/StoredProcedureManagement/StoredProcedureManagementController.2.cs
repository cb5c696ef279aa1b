/*
 * Backs the admin page for failed stored procedure executions: a Kendo grid reads the failures,
 * and the user can delete selected ones or run them again. GetFailedStoredProcedure turns each
 * failure into a row model, sharing one converter and the DateTime data type across rows, then
 * lets Kendo apply the grid request. The delete and execute actions follow one pattern. An empty
 * selection returns an info notice; otherwise the service is called with the ids and the current
 * user id, and any exception is logged and turned into an error notice. Every outcome comes back
 * as a 200 with a one-item notification list, so the client tells them apart by Type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.AspNetCore.Mvc;

using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Kendo.Mvc;

using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Areas.Technical.Models.StoredProcedureManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.Exporter;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.StoredProcedure;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Technical.Controllers.StoredProcedureManagement
{
    [Area("Technical")]
    [FeatureRequirement("Administration_Advanced")]
    public class StoredProcedureManagementController : CalreVikControllerBase
    {
        /// <summary>
        /// One static logger is shared by all instances of this controller.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Reads failed executions for the grid; deletes and re-runs go through the management
        /// service below.
        /// </summary>
        private readonly IStoredProcedureExecutionsFailedService _storedProcedureExecutionsFailedService;
        private readonly IDataTypeService _dataTypeService;
        private readonly IStoredProcedureExecutionManagementService _storedProcedureExecutionManagementService;

        public StoredProcedureManagementController(IStoredProcedureExecutionsFailedService storedProcedureExecutionsFailedService, IDataTypeService dataTypeService, IStoredProcedureExecutionManagementService storedProcedureExecutionManagementService)
        {
            this._storedProcedureExecutionsFailedService = storedProcedureExecutionsFailedService;
            this._dataTypeService = dataTypeService;
            this._storedProcedureExecutionManagementService = storedProcedureExecutionManagementService;
        }

        /// <summary>
        /// Index adds an authentication check on top of the class-level feature requirement; the
        /// other actions here rely on the feature requirement alone.
        /// </summary>
        [RequireAuthentication]
        public IActionResult Index()
        {
            var model = new CalreVikViewModelBase()
            {
                ActionLabel = "Index",
                ControllerLabel = "StoredProcedureManagement",
                AreaLabel = "Technical",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                DisplayingTagsBelowSearchBar = false,
                DisplayingWelcomeMessage = false
            };
            return View(model);
        }

        public IActionResult GetFailedStoredProcedure([DataSourceRequest] DataSourceRequest request)
        {
            List<StoredProcedureExecutionFailedModel> storedProcedureExecutionFailedModels = new List<StoredProcedureExecutionFailedModel>();
            // All failures are fetched here; the grid's paging, sorting and filtering happen
            // afterwards in memory.
            var storedProcedureExecutionFaileds = this._storedProcedureExecutionsFailedService.GetAllProcedureInError(true);
            // The converter and the DateTime data type are looked up once and passed to every row,
            // rather than once per failure.
            var toStringDataTypeConversionManager = new DataTypeConversionManager();
            var dateTimeDataType = this._dataTypeService.GetByName("DateTime");
            foreach (var storedProcedureExecutionFailed in storedProcedureExecutionFaileds)
            {
                var model = new StoredProcedureExecutionFailedModel();
                model.Load(storedProcedureExecutionFailed, toStringDataTypeConversionManager, dateTimeDataType);
                storedProcedureExecutionFailedModels.Add(model);
            }

            // ToDataSourceResult shapes the list into the page, total and groups that the Kendo
            // grid request asked for.
            return Json(storedProcedureExecutionFailedModels.ToDataSourceResult(request));
        }

        /// <summary>
        /// Both mutating actions accept only POST requests carrying a valid antiforgery token.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult StoredProcedureExecutionFailedDelete(List<long> storedProcedureExecutionIds)
        {
            UserNotification userNotification;
            var userNotifications = new List<UserNotification>();
            // An empty selection returns before the service is called, with an info-type notice.
            if (!storedProcedureExecutionIds.Any())
            {
                userNotification = new UserNotification
                {
                    Message = this.UITranslationProvider.GetLabel("UITechnicalStoredProcedure", "noSelectedItems"),
                    Type = "info"
                };

                userNotifications.Add(userNotification);
                return Ok(userNotifications);
            }

            try
            {
                // UserId.Value throws when no user id is set; because the call is inside the try,
                // that case also ends as the error notice.
                this._storedProcedureExecutionManagementService.Delete(storedProcedureExecutionIds, NavigationContextManager.UserId.Value);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "An error has occurred while re-executing one or more failed stored procedures.");
                userNotification = new UserNotification
                {
                    Message = this.UITranslationProvider.GetLabel("UITechnicalStoredProcedure", "storedProcedureExecutionsDeleteFailureNotification"),
                    Type = "error"
                };

                userNotifications.Add(userNotification);
                // Failures still return 200; only the notification Type, error here, marks the
                // outcome for the client.
                return Ok(userNotifications);
            }

            userNotification = new UserNotification
            {
                Message = this.UITranslationProvider.GetLabel("UITechnicalStoredProcedure", "storedProcedureExecutionsDeleteOkNotification"),
                Type = "success"
            };

            userNotifications.Add(userNotification);
            return Ok(userNotifications);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult StoredProcedureExecutionFailedExecute(List<long> storedProcedureExecutionIds)
        {
            UserNotification userNotification;
            var userNotifications = new List<UserNotification>();
            // Same empty-selection guard as the delete action.
            if (!storedProcedureExecutionIds.Any())
            {
                userNotification = new UserNotification
                {
                    Message = this.UITranslationProvider.GetLabel("UITechnicalStoredProcedure", "noSelectedItems"),
                    Type = "info"
                };

                userNotifications.Add(userNotification);
                return Ok(userNotifications);
            }

            try
            {
                // Runs the selected executions again under the current user's id; a failure from
                // the service or from UserId.Value lands in the catch below.
                this._storedProcedureExecutionManagementService.Execute(storedProcedureExecutionIds, NavigationContextManager.UserId.Value);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "An error has occurred while re-executing one or more failed stored procedures.");
                userNotification = new UserNotification
                {
                    Message = this.UITranslationProvider.GetLabel("UITechnicalStoredProcedure", "storedProcedureExecutionsStartFailureNotification"),
                    Type = "error"
                };

                userNotifications.Add(userNotification);
                return Ok(userNotifications);
            }

            userNotification = new UserNotification
            {
                Message = this.UITranslationProvider.GetLabel("UITechnicalStoredProcedure", "storedProcedureExecutionsStartOkNotification"),
                Type = "success"
            };

            userNotifications.Add(userNotification);
            return Ok(userNotifications);
        }
    }
}
