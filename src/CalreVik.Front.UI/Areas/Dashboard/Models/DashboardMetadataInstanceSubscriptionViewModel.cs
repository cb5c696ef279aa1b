/*
 * Builds one dashboard row for a subscribed metadata instance, summarizing which kinds of
 * subscription events happened to it and when the latest one occurred. Load fills the inherited
 * metadata data through InnerLoad. It then scans the supplied event list once per event kind to
 * set four flags. Finally it sorts the events by time and takes the newest as ActionTime,
 * converted to the user's time zone.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using Microsoft.AspNetCore.Http;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Subscription;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Services.Meta.Subscription;

namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    public class DashboardMetadataInstanceSubscriptionViewModel : DashboardMetadataInstanceModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardMetadataInstanceSubscriptionViewModel" /> class.
        /// </summary>
        /// <param name="fieldValueEvaluator">The field value evaluator.</param>
        public DashboardMetadataInstanceSubscriptionViewModel(IFieldValueEvaluator fieldValueEvaluator, IHttpContextAccessor httpContextAccessor)
            : base(fieldValueEvaluator, httpContextAccessor)
        {
        }

        /// <summary>
        /// Each of these four flags is true when at least one event of its kind is in the list
        /// passed to Load; several can be true at once.
        /// </summary>
        public bool AddedEvent { get; set; }

        public bool UpdatedEvent { get; set; }

        public bool CommentsAdded { get; set; }

        public bool CardsAdded { get; set; }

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
            List<SubscriptionMetadataEventTime> events)
        {
            this.InnerLoad(metadataInstance, translationContext, userService, navigationRights, navigationContext, metadataInstanceService, metadataUrlProvider, updateWorkflowService, metadataInstanceHierarchyService, workflowEngine, valueListChoiceService);
            this.AddedEvent = events.Any(e => e.Event == MetadataEventType.MetadataAdded);
            this.UpdatedEvent = events.Any(e => e.Event == MetadataEventType.MetadataUpdated);
            this.CommentsAdded = events.Any(e => e.Event == MetadataEventType.MetadataCommentsAdded);
            this.CardsAdded = events.Any(e => e.Event == MetadataEventType.MetadataCardsAdded);
            // Sorting descending and taking the first gives the most recent event; e.g. an
            // addition at 09:00 and a comment at 15:00 yield 15:00, whatever their order in the
            // list.
            SubscriptionMetadataEventTime latestEvent = events.OrderByDescending(e => e.EventTime).FirstOrDefault();
            // A single timestamp represents all of the row's events, so earlier event times aren't
            // kept.
            this.ActionTime = DataTypeConversionManager.ConvertToTimeZoneUser(latestEvent.EventTime);
        }
    }
}
