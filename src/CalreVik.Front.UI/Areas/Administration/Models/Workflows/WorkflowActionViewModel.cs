/*
 * Carries a workflow's settings for the administration editor: name, description, enabled flag,
 * default transition, and the event triggers and metadata types linked to it. Load copies the
 * scalar values from a Workflow. The linked ids come back from the page as JSON arrays, which
 * EventsTriggerId and MetadataTypeId parse. The caller fills Operations and the Transitions
 * drop-down.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Framework.Extensions;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.Workflows
{
    public class WorkflowActionViewModel : CalreVikViewModelBase,IParameterElementModel
    {
        #region Constructor

        public WorkflowActionViewModel()
        {
            Operations = new List<OperationViewModel>();
            Transitions = new List<SelectListItem>();

        }
        #endregion
        #region Properties

        /// <summary>
        /// A workflow with no Id yet has not been saved, so the model is treated as new.
        /// </summary>
        public bool IsNew => !Id.HasValue;

        public long? Id { get; set; }

        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        [LocalizedDisplayName("Generic.Labels", "namePlaceHolder")]
        public string InternalName { get; set; }

        public string InternalDescription { get; set; }

        /// <summary>
        /// These two strings hold JSON arrays of ids, for example "[1,4]", posted from the page;
        /// the id properties below parse them.
        /// </summary>
        public string EventsTriggerIdJson { get; set; }
        public string MetadataTypeIdJson { get; set; }

        /// <summary>
        /// The JSON is parsed again on every read. Null or empty text gives an empty list, and text
        /// that is not a JSON array of numbers makes Newtonsoft.Json throw.
        /// </summary>
        public IEnumerable<long> EventsTriggerId
        {
            get
            {
                if (!string.IsNullOrEmpty(EventsTriggerIdJson))
                    return JsonConvert.DeserializeObject<IEnumerable<long>>(EventsTriggerIdJson);
                return new List<long>();
            }
        }
        
        /// <summary>
        /// This works the same way as EventsTriggerId, except that it reads MetadataTypeIdJson.
        /// </summary>
        public IEnumerable<long> MetadataTypeId
        {
            get
            {
                if (!string.IsNullOrEmpty(MetadataTypeIdJson))
                    return JsonConvert.DeserializeObject<IEnumerable<long>>(MetadataTypeIdJson);
                return new List<long>();
            }
        }

        public bool Enabled { get; set; }

        /// <summary>
        /// DefaultTransition is set up when the model is built, so Load can write its Value without
        /// a null check.
        /// </summary>
        public SelectListItem DefaultTransition { get; set; } = new();

        public List<SelectListItem> Transitions { get; set; }

        public List<OperationViewModel> Operations { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Load leaves Transitions and Operations untouched; the caller fills them with the
        /// drop-down choices and operations.
        /// </summary>
        public void Load(Workflow workflow)
        {
            Id = workflow.Id;
            // The workflow's localized label goes into InternalName and its description into
            // InternalDescription.
            InternalName = workflow.GetLabel();
            InternalDescription = workflow.GetDescription();
            Enabled = workflow.Enabled;
            // A default transition id of 12 gives the Value "12", which matches a Transitions item
            // whose Value is "12". When there is no default transition, Value stays null.
            DefaultTransition.Value = workflow.DefaultTransitionId?.ToString();
        }
        #endregion
    }
}
