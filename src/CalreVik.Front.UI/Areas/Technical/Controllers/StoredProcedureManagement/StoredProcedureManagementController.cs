/*
 * Serves a technical page that lists failed stored procedure executions and lets a user holding
 * the class-level feature delete them or run them again. Index renders the page shell, and
 * GetFailedStoredProcedure feeds a Kendo grid by turning each failed execution from the
 * failed-executions service into a grid model. The two POST actions take the ids selected in that
 * grid and hand them, with the current user id, to the execution management service. They answer
 * with a list holding a single translated notification. Every outcome, including failure, is
 * returned with HTTP 200, so the client must read the notification Type to tell success from
 * error.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Technical.Models.StoredProcedureManagement;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Technical.Controllers.StoredProcedureManagement
{
    /// <summary>
    /// This controller provides simple data management as specific controller tools operations, in a basic interface
    /// </summary>
    [Area("Technical")]
    [FeatureRequirement("Administration_Advanced")]
    public class StoredProcedureManagementController : CalreVikControllerBase
    {
        #region logger

        /// <summary>
        /// Class logger
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        #endregion

        /// <summary>
        /// The first two services feed the grid read; the third performs the deletes and
        /// re-executions.
        /// </summary>
        private readonly CalreVik.BLL.Core.Services.Abstractions.IStoredProcedureExecutionsFailedService _storedProcedureExecutionsFailedService;
        private readonly CalreVik.BLL.Core.Services.Abstractions.IDataTypeService _dataTypeService;
        private readonly CalreVik.BLL.Services.StoredProcedure.IStoredProcedureExecutionManagementService _storedProcedureExecutionManagementService;

        public StoredProcedureManagementController(
            CalreVik.BLL.Core.Services.Abstractions.IStoredProcedureExecutionsFailedService storedProcedureExecutionsFailedService,
            CalreVik.BLL.Core.Services.Abstractions.IDataTypeService dataTypeService,
            CalreVik.BLL.Services.StoredProcedure.IStoredProcedureExecutionManagementService storedProcedureExecutionManagementService)
        {
            _storedProcedureExecutionsFailedService = storedProcedureExecutionsFailedService;
            _dataTypeService = dataTypeService;
            _storedProcedureExecutionManagementService = storedProcedureExecutionManagementService;
        }

        /// <summary>
        /// Only Index carries the authentication attribute in this class; it fills just the base
        /// layout model, and the grid rows arrive later from GetFailedStoredProcedure.
        /// </summary>
        [RequireAuthenticationAttribute]
        public IActionResult Index()
        {
            CalreVikViewModelBase model = new CalreVikViewModelBase(ContextAccessor)
            {
                ActionLabel = nameof(this.Index),
                ControllerLabel = nameof(StoredProcedureManagementController).Replace("Controller", string.Empty),
                AreaLabel = "Technical",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                DisplayingTagsBelowSearchBar = false
            };

            return View(model);
        }

        /// <summary>
        /// Builds the whole list of failed executions in memory, then lets Kendo's
        /// ToDataSourceResult apply the grid's paging, sorting and filtering from the request, so
        /// each call loads every row whatever page is shown.
        /// </summary>
        public IActionResult GetFailedStoredProcedure([DataSourceRequest] DataSourceRequest request)
        {
            List<StoredProcedureExecutionFailedModel> modelList = new List<StoredProcedureExecutionFailedModel>();

            var failedStoredProcedures = _storedProcedureExecutionsFailedService.GetAllProcedureInError(true);

            // The conversion manager and the "DateTime" data type are fetched once, outside the
            // loop, and shared by every row's Load call.
            DataTypeConversionManager conversionManager = new DataTypeConversionManager();
            var dataTypeDateTime = _dataTypeService.GetByName("DateTime");

            foreach (var item in failedStoredProcedures)
            {
                var model = new StoredProcedureExecutionFailedModel();

                // Each iteration passes the same conversion manager and data type; how they shape
                // the row is decided inside the model.
                model.Load(item, conversionManager, dataTypeDateTime);

                modelList.Add(model);
            }

            return Json(modelList.ToDataSourceResult(request));
        }

        #region operations executions

        /// <summary>
        /// Replies with a list holding exactly one notification on every path: "info" when nothing
        /// was selected, "error" when the service throws, and "success" otherwise.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult StoredProcedureExecutionFailedDelete(List<long> storedProcedureExecutionIds)
        {
            UserNotification userNotification;
            List<UserNotification> notificationMessageList = new List<UserNotification>();

            // An empty selection returns before the service is reached, so Delete is never called
            // without ids.
            if (!storedProcedureExecutionIds.Any())
            {
                userNotification = new UserNotification()
                {
                    Message = UITranslationProvider.GetLabel("UITechnicalStoredProcedure", "noSelectedItems"),
                    Type = "info"
                };
                notificationMessageList.Add(userNotification);

                return Ok(notificationMessageList);
            }

            // Any exception from the call, including one raised while reading the current user id,
            // is caught here, logged as a warning and turned into an error notification instead of
            // a failed response.
            try
            {
                _storedProcedureExecutionManagementService.Delete(storedProcedureExecutionIds, NavigationContextManager.UserId!.Value);
            }
            catch (Exception exc)
            {
                Logger.Warn(exc, "An error has occurred while deleting one or more failed stored procedures.");

                userNotification = new UserNotification()
                {
                    Message = UITranslationProvider.GetLabel("UITechnicalStoredProcedure", "storedProcedureExecutionsDeleteFailureNotification"),
                    Type = "error"
                };
                notificationMessageList.Add(userNotification);

                // Still HTTP 200; the failure is carried only in the notification Type.
                return Ok(notificationMessageList);
            }

            userNotification = new UserNotification()
            {
                Message = UITranslationProvider.GetLabel("UITechnicalStoredProcedure", "storedProcedureExecutionsDeleteOkNotification"),
                Type = "success"
            };
            notificationMessageList.Add(userNotification);

            return Ok(notificationMessageList);
        }

        /// <summary>
        /// Mirrors the delete action step by step, with the service's Execute in place of Delete
        /// and the start-related translation keys.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult StoredProcedureExecutionFailedExecute(List<long> storedProcedureExecutionIds)
        {
            UserNotification userNotification;
            List<UserNotification> notificationMessageList = new List<UserNotification>();

            // As with delete, an empty selection stops here with an "info" notification.
            if (!storedProcedureExecutionIds.Any())
            {
                userNotification = new UserNotification()
                {
                    Message = UITranslationProvider.GetLabel("UITechnicalStoredProcedure", "noSelectedItems"),
                    Type = "info"
                };
                notificationMessageList.Add(userNotification);

                return Ok(notificationMessageList);
            }

            try
            {
                // The ids go as one batch with the acting user's id; if the call throws part-way,
                // the reply is a fixed failure label that does not say which ids ran.
                _storedProcedureExecutionManagementService.Execute(storedProcedureExecutionIds, NavigationContextManager.UserId!.Value);
            }
            catch (Exception exc)
            {
                // The exception is attached to the Warn entry, so its detail reaches the log while
                // the user sees only the translated message.
                Logger.Warn(exc, "An error has occurred while re-executing one or more failed stored procedures.");

                userNotification = new UserNotification()
                {
                    Message = UITranslationProvider.GetLabel("UITechnicalStoredProcedure", "storedProcedureExecutionsStartFailureNotification"),
                    Type = "error"
                };
                notificationMessageList.Add(userNotification);

                return Ok(notificationMessageList);
            }

            // The success notification is built only when Execute returned without throwing.
            userNotification = new UserNotification()
            {
                Message = UITranslationProvider.GetLabel("UITechnicalStoredProcedure", "storedProcedureExecutionsStartOkNotification"),
                Type = "success"
            };
            notificationMessageList.Add(userNotification);

            return Ok(notificationMessageList);
        }

        #endregion
    }
}
