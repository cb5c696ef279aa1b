/*
 * Administration pages for composite keys, all rendered through the single CompositeKeyMaintenance
 * view. The recompute actions run a mass update for either metadata types or association
 * definitions, keep only warnings and errors, and register an end-of-run notification; the
 * statistics actions show every message from the check service. The posted model is sent back to
 * the view, and each action fills only its own part of it, ExecutionMessages or Statistics.
 */
using System.Linq;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Meta.CompositeKey;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Technical.Models.DataMaintenance;
using CalreVik.Front.UI.Models.Shared.Messages;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Technical.Controllers.ApplicationManagement
{
    /// <summary>
    /// The Administration_Advanced feature requirement on the class applies to every action below.
    /// </summary>
    [Area("Technical")]
    [FeatureRequirement("Administration_Advanced")]
    public class DataMaintenanceController : CalreVikControllerBase
    {
        #region Fields
        
        /// <summary>
        /// Builds the message models for both the execution and statistics lists.
        /// </summary>
        private readonly MessageModelFactory _messageModelFactory;
        private readonly IUserNotificationManager _userNotificationManager;
        /// <summary>
        /// Supplies the end-of-computation notification texts.
        /// </summary>
        private readonly IUITranslationProvider _translationProvider;
        
        #endregion

        public DataMaintenanceController(MessageModelFactory messageModelFactory, IUserNotificationManager userNotificationManager, IUITranslationProvider translationProvider)
        {
            _messageModelFactory = messageModelFactory;
            _userNotificationManager = userNotificationManager;
            _translationProvider =  translationProvider;
        }
        
        /// <summary>
        /// Redirect to <see cref="CompositeKeyMaintenance"/>
        /// </summary>
        /// <returns></returns>
        public IActionResult Index()
        {
            // Sends the bare controller address to the composite key page.
            return RedirectToAction("CompositeKeyMaintenance");
        }
        
        /// <summary>
        /// Get the main page where we can see the statistic regarding composite key and update if necessary 
        /// </summary>
        /// <returns></returns>
        [RequireAuthentication]
        public IActionResult CompositeKeyMaintenance()
        {
            // The labels identify this page for the shared layout; help and profile button are
            // shown, tags and welcome message hidden.
            var model = new CompositeKeyStatisticsViewModel()
            {
                ActionLabel = "CompositeKeyMaintenance",
                ControllerLabel = "DataMaintenance",
                AreaLabel = "Technical",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                DisplayingTagsBelowSearchBar = false,
                DisplayingWelcomeMessage = false
            };
            return View(model);
        }

        /// <summary>
        /// Update all composite key to force refresh (for metadata)
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public IActionResult UpdateCompositeKeysMetadata(CompositeKeyStatisticsViewModel model)
        {
            // The mass update service is resolved per request through GetService rather than
            // through the constructor.
            var compositeKeyMassUpdateService = GetService<ICompositeKeyMassUpdateService>();
            // The request names only the metadata type element kind, with its other two arguments
            // null, and ForceRecomputeAll comes from the posted form. Informational messages are
            // dropped, so the list is empty when the run raised no warning or error.
            var recomputeAllExecutionMessages = compositeKeyMassUpdateService
                .RecomputeAll(new(null, FieldAssociableElementTypes.MetadataType, null), model.ForceRecomputeAll)
                .Where(m => m.IsWarningOrError);
            
            // A new list replaces whatever was bound from the post.
            model.ExecutionMessages = new ExecutionMessagesListModel(_messageModelFactory);
            model.ExecutionMessages.Load(recomputeAllExecutionMessages);

            var notificationText = _translationProvider.GetLabel("UITechnicalDataMaintenance", "endMetadataCompositeKeyComputation");
            
            // The notification is registered whatever the messages contain, including when
            // warnings or errors were found.
            var notification = new UserNotification("info", notificationText);
            _userNotificationManager.RegisterNotification(notification);
            // The view is named explicitly because the action name differs from the view's.
            return View("CompositeKeyMaintenance", model);
        }
        
        /// <summary>
        /// Update all composite key of association to force refresh
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public IActionResult UpdateCompositeKeysAssociations(CompositeKeyStatisticsViewModel model)
        {
            // Same steps as the metadata recompute, but for association definitions and with their
            // own notification text.
            var compositeKeyMassUpdateService = GetService<ICompositeKeyMassUpdateService>();
            var recomputeAllExecutionMessages = compositeKeyMassUpdateService
                .RecomputeAll(new(null, FieldAssociableElementTypes.AssociationDefinition, null), model.ForceRecomputeAll)
                .Where(m => m.IsWarningOrError);
            
            model.ExecutionMessages = new ExecutionMessagesListModel(_messageModelFactory);
            model.ExecutionMessages.Load(recomputeAllExecutionMessages);
            
            var notificationText = _translationProvider.GetLabel("UITechnicalDataMaintenance", "endAssociationCompositeKeyComputation");
            
            var notification = new UserNotification("info", notificationText);
            _userNotificationManager.RegisterNotification(notification);
            
            return View("CompositeKeyMaintenance", model);
        }
        
        /// <summary>
        /// Get statistics about composite key for associations
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public IActionResult GetStatisticsAssociations(CompositeKeyStatisticsViewModel model)
        {
            var compositeKeyCheckService = GetService<ICompositeKeyCheckService>();
            // Unlike the recompute actions, statistics are not filtered, so every message is
            // shown.
            var getStatisticsExecutionMessages = compositeKeyCheckService.GetStatistics(new(null, FieldAssociableElementTypes.AssociationDefinition, null));
            
            // Statistics are loaded into their own list, separate from ExecutionMessages.
            model.Statistics = new ExecutionMessagesListModel(_messageModelFactory);
            model.Statistics.Load(getStatisticsExecutionMessages);
            
            return View("CompositeKeyMaintenance", model);
        }
        
        /// <summary>
        /// Get statistics about composite key about metadata
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public IActionResult GetStatisticsMetadata(CompositeKeyStatisticsViewModel model)
        {
            var compositeKeyCheckService = GetService<ICompositeKeyCheckService>();
            // Same as the association statistics, but for metadata types.
            var getStatisticsExecutionMessages = compositeKeyCheckService.GetStatistics(new(null, FieldAssociableElementTypes.MetadataType, null));

            model.Statistics = new ExecutionMessagesListModel(_messageModelFactory);
            model.Statistics.Load(getStatisticsExecutionMessages);
            
            return View("CompositeKeyMaintenance", model);
        }
    }
}
