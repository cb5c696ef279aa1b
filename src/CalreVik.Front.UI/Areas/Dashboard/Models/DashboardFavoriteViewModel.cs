/*
 * Builds a dashboard row for a favorite metadata instance from the favorite events recorded for
 * it. After the shared base load, it sets one flag per event kind found in the list. It shows the
 * time of the most recent event, converted to the user's time zone.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Favorite;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.BLL.Services.Favorite;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    public class DashboardFavoriteViewModel : DashboardMetadataInstanceModelBase
    {
        public DashboardFavoriteViewModel(IFieldValueEvaluator fieldValueEvaluator, IHttpContextAccessor httpContextAccessor) : base(fieldValueEvaluator, httpContextAccessor)
        {
        }

        /// <summary>
        /// True when the event list contains a MetadataAdded event.
        /// </summary>
        public bool AddedEvent { get; set; }

        public bool UpdatedEvent { get; set; }

        public bool CommentsAdded { get; set; }

        public bool CardsAdded { get; set; }

        /// <summary>
        /// events should hold at least one entry, because ActionTime is read from the latest one.
        /// Flags for kinds absent from the list stay false.
        /// </summary>
        public void Load(MetadataInstance metadataInstance,
                        ITranslationContext translationContext,
                        IUserService userService,
                        INavigationRightsCache navigationRights,
                        INavigationContextManager navigationContext,
                        IMetadataInstanceService metadataInstanceService,
                        IMetadataUrlProvider metadataUrlProvider,
                        IUpdateWorkflowService updateWorkflowService,
                        IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
                        IWorkflowEngine workflowEngine,
                        IValueListChoiceService valueListChoiceService,
                        List<FavoriteEventTime> events)
        {
            InnerLoad(metadataInstance, translationContext, userService, navigationRights, navigationContext, metadataInstanceService, metadataUrlProvider, updateWorkflowService, metadataInstanceHierarchyService, workflowEngine, valueListChoiceService);

            // Each flag is independent. A list with one MetadataAdded and two
            // MetadataCommentsAdded events sets AddedEvent and CommentsAdded and leaves the other
            // two false.
            AddedEvent = events.Any(e => e.Event == MetadataEventType.MetadataAdded);
            UpdatedEvent = events.Any(e => e.Event == MetadataEventType.MetadataUpdated);
            CommentsAdded = events.Any(e => e.Event == MetadataEventType.MetadataCommentsAdded);
            CardsAdded = events.Any(e => e.Event == MetadataEventType.MetadataCardsAdded);

            // Sorting descending by EventTime and taking the first picks the latest event, so with
            // events at 09:00 and 14:00, ActionTime is built from 14:00.
            var oneEvent = events.OrderByDescending(e => e.EventTime).FirstOrDefault();
            ActionTime = DataTypeConversionManager.ConvertToTimeZoneUser(oneEvent.EventTime);
        }
    }
}
