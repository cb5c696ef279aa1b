/*
 * Builds the view model for the association instance action view. Every constructor funnels into
 * DefaultConstructor, which stores the field value evaluator and URI generator that Load later
 * uses. Load sets the ids, labels and link termination labels from an association instance and the
 * two metadata instances it links, loads tracking details and field values, and builds a redirect
 * URL into the advanced module. Any exception inside Load is logged and swallowed, so properties
 * may be only partly set. DefineAssociationName can fill InitialMetadataInstance and
 * AssociatedMetadataInstance when Load was not given them.
 */
using Autofac;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using Microsoft.AspNetCore.Http;
using CalreVik.Front.UI.Areas.AdvancedModule.Models;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Associations;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.Front.UI.Areas.Common.Models.Associations
{
    public class AssociationInstanceActionViewModel : FieldAndTrackingViewModel
    {
        /// <summary>
        /// One logger is shared by all instances of this view model.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Assigned only in DefaultConstructor; Load depends on both, so a view model must be built
        /// through one of the constructors before Load is called.
        /// </summary>
        private IFieldValueEvaluator _fieldValueEvaluator;
        private UriGenerator _uriGenerator;

        public AssociationInstanceActionViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            // This constructor and the parameterless one take their dependencies from the global
            // container, while the third constructor receives them directly.
            var fieldValueEvaluator = DependencyLocator.Container.Resolve<IFieldValueEvaluator>();
            var uriGenerator = DependencyLocator.Container.Resolve<UriGenerator>();
            DefaultConstructor(fieldValueEvaluator, uriGenerator);
        }

        public AssociationInstanceActionViewModel()
        {
            var fieldValueEvaluator = DependencyLocator.Container.Resolve<IFieldValueEvaluator>();
            var uriGenerator = DependencyLocator.Container.Resolve<UriGenerator>();
            DefaultConstructor(fieldValueEvaluator, uriGenerator);
        }

        public AssociationInstanceActionViewModel(IFieldValueEvaluator fieldValueEvaluator, UriGenerator uriGenerator, IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            DefaultConstructor(fieldValueEvaluator, uriGenerator);
        }

        /// <summary>
        /// Common setup for all three constructors; it also creates an empty breadcrumb list, so
        /// BreadCrumbElementViewModel is never null right after construction.
        /// </summary>
        private void DefaultConstructor(IFieldValueEvaluator fieldValueEvaluator, UriGenerator uriGenerator)
        {
            _fieldValueEvaluator = fieldValueEvaluator;
            _uriGenerator = uriGenerator;

            BreadCrumbElementViewModel = new List<BreadCrumbElementViewModel>();
        }

        #region Properties

        public string PortalBreadCrumb { get; set; }

        public string MenuKey { get; set; } //ex.: Product

        public string MainLabel { get; set; }

        public string DisplayableLabel { get; set; }

        public long? Id { get; set; }

        public string MetadataTypeAncestrySelected { get; set; }

        public bool MetadataTypeHaveAncestry { get; set; }

        public long? AssociationDefinitionId { get; set; }

        public long? StateId { get; set; }

        public long InitialMetadataInstanceId { get; set; }

        public MetadataConsultationModes ConsultationMode { get; set; }

        public MetadataInstance InitialMetadataInstance { get; set; }

        public MetadataInstance AssociatedMetadataInstance { get; set; }

        public string AssociatedMetadataInstanceLabel { get; set; }

        public string AssociatedMetadataInstanceType { get; set; }

        public string InitialMetadataInstanceLabel { get; set; }

        public string InitialMetadataInstanceType { get; set; }

        public string InitialMetadataLinkTerminationType { get; set; }

        public string AssociatedMetadataLinkTerminationType { get; set; }

        /// <summary>
        /// True until Load receives a non-null association instance and sets Id from it.
        /// </summary>
        public bool IsNew => !Id.HasValue;

        //used for multiple selection grids.
        public string SelectedMetadataInstancesInGrid { get; set; }

        public bool MultipleSelectionAllowed { get; set; }

        public long MetadataTypeId { get; set; }

        public string MetadataTypeInternalName { get; set; }

        public long LinkTerminationId { get; set; }

        public long AssociatedMetadataInstanceId { get; set; }

        public bool ForImpactAnalysis { get; set; }

        public bool AllowEdition { get; set; } //Drives the visibility of the edit button of the modal view

        public bool AllowDeletion { get; set; } //Drives the visibility of the delete button of the modal view

        public bool IsCreationFromParent { get; set; }

        #endregion Properties

        /// <summary>
        /// Get all the field (not category) values currently on the view
        /// </summary>
        public IEnumerable<FieldAndFieldValueActionViewModel> GetAllFieldValues()
        {
            // Flattens the field values of every category and drops null entries. The query is
            // lazy, so it reflects FieldValuesInfos at the moment it is enumerated.
            return FieldValuesInfos.FieldCategories.SelectMany(c => c.FieldsAndValues).Where(q => q != null);
        }


        public List<BreadCrumbElementViewModel> BreadCrumbElementViewModel { get; set; }

        public string AdvancedModuleRedirectUrl { get; set; }

        #region Methods

        /// <summary>
        /// Order matters: the metadata instances passed in are copied first, so
        /// DefineAssociationName only falls back to the association's own elements when they were
        /// not given. With a null association instance, Id stays null and only the fields and
        /// redirect URL are loaded.
        /// </summary>
        public void Load(AssociationInstance associationInstance, AssociationDefinitionStructure associationDefinitionStructure, ITranslationContext translationContext, IUserService userService, INavigationRightsCache navigationRightsCache, IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider, IUpdateWorkflowService updateWorkflowService, MetadataConsultationModes contextView, MetadataInstance associatedMetadataInstance = null, MetadataInstance initialMetadataInstance = null, bool metadataTypeHaveAncestry = false)
        {
            Logger.Info("Mapping to ViewModel for the association instance action");

            // Set before the try block, so the consultation mode is kept even when mapping fails.
            ConsultationMode = contextView;

            try
            {
                MetadataTypeHaveAncestry = metadataTypeHaveAncestry;

                //1. Init with the one loaded before (because it was used to init the indicators)
                if (associatedMetadataInstance != null)
                {
                    AssociatedMetadataInstance = associatedMetadataInstance;
                    AssociatedMetadataInstanceLabel = _fieldValueEvaluator.GetFieldValueForString(associatedMetadataInstance.GetMainLabel(), DataUsageEnum.RemoveTag);
                    AssociatedMetadataInstanceType = associatedMetadataInstance.MetadataType.GetLabel();
                    // If this throws, the catch below logs the error and every later step of Load
                    // is skipped.
                    AssociatedMetadataInstanceId = associatedMetadataInstance.Id.GetValueOrThrow("The associated metadata instance id was null in the load method of the association instance action");
                }

                if (initialMetadataInstance != null)
                {
                    InitialMetadataInstance = initialMetadataInstance;
                    InitialMetadataInstanceLabel = _fieldValueEvaluator.GetFieldValueForString(initialMetadataInstance.GetMainLabel(), DataUsageEnum.RemoveTag);
                    InitialMetadataInstanceType = initialMetadataInstance.MetadataType.GetLabel();
                    InitialMetadataInstanceId = initialMetadataInstance.Id.GetValueOrThrow("The metadata instance Id was null in the load method of the association action view model");
                }

                //1 .Load values if the association instance exists
                if (associationInstance != null)
                {
                    // Picks the instance element belonging to each side; when no element matches,
                    // the null-conditional chain leaves the termination label null.
                    InitialMetadataLinkTerminationType = associationInstance.InstanceElements.FirstOrDefault(i => i.MetadataId == initialMetadataInstance?.Id)?.ElementDefinition.AssociationLinkTermination.GetLabel();
                    AssociatedMetadataLinkTerminationType = associationInstance.InstanceElements.FirstOrDefault(i => i.MetadataId == associatedMetadataInstance?.Id)?.ElementDefinition.AssociationLinkTermination.GetLabel();

                    Id = associationInstance.Id.GetValueOrThrow("Association instance Id was null");
                    AssociationDefinitionId = associationInstance.AssociationDefinitionId;
                    StateId = associationInstance.StateId;
                    // Runs after the passed-in metadata instances are stored, so it only supplies
                    // the ones that are still null.
                    MainLabel = DefineAssociationName(associationInstance);
                    TrackingDetails.Load(associationInstance, userService);
                }

                //2 .Load fields
                FieldValuesInfos.Load(associationDefinitionStructure, _fieldValueEvaluator, navigationRightsCache, metadataInstanceService, metadataUrlProvider, updateWorkflowService, translationContext, domainId: null, associationInstance: associationInstance);

                // For a new association, associationInstanceId is null; when no initial instance
                // was given, the initial id is still 0 and the last route value is null.
                AdvancedModuleRedirectUrl = _uriGenerator.GetUriByAction("AssociationInstanceAction", "Association", new { area = "AdvancedModule", associationMetadataInstanceId = InitialMetadataInstanceId, associationInstanceId = associationInstance?.Id, linkTerminationuploaddocsId = initialMetadataInstance?.MetadataType.Id });

                #region Set the display label

                // For example, labels "Server" and "App" give "Server-App"; with no initial label
                // the text starts with "-".
                DisplayableLabel = StringTools.SafeTrim($"{InitialMetadataInstanceLabel}-{AssociatedMetadataInstanceLabel}");

                #endregion

            }
            catch (Exception e)
            {
                // The error is not rethrown; callers get a view model that may be partly filled.
                Logger.Error(e, "Error while Mapping to ViewModel for the association instance action");
            }
        }

        /// <summary>
        /// Returns the association's own main label; when that is null or empty, it builds "initial
        /// - associated" from the association's elements instead.
        /// </summary>
        private string DefineAssociationName(AssociationInstance? associationInstance)
        {
            // Retrive the association displayable name based on pattern
            string displayableName = associationInstance.GetMainLabel();

            // Both null and empty labels lead to the fallback.
            if (displayableName == null || displayableName == "")
            {
                // If no element matches, there is no initial item and the label below stays as it is.
                var initialMetadataInstanceForDefineAssociationName = associationInstance.InstanceElements.Where(ie => ie.ElementDefinition.IsParentOrSource || ie.ElementDefinition.AssociationLinkTermination.InternalName == "Neutral").FirstOrDefault()?.Metadata;
                // Only fills the view model's instance when Load did not receive one.
                if(InitialMetadataInstance == null)
                {
                    InitialMetadataInstance = initialMetadataInstanceForDefineAssociationName;
                }
                if (initialMetadataInstanceForDefineAssociationName != null)
                {
                    // The associated side is taken as the first element whose metadata differs
                    // from the one chosen as initial.
                    var associatedMetadataInstanceForDefineAssociationName = associationInstance.InstanceElements.Where(ie => ie.MetadataId != initialMetadataInstanceForDefineAssociationName.Id).FirstOrDefault().Metadata;
                    if (AssociatedMetadataInstance == null)
                    {
                        AssociatedMetadataInstance = associatedMetadataInstanceForDefineAssociationName;
                    }
                    // For example, main labels "Server" and "App" give "Server - App", with spaces
                    // around the dash, unlike DisplayableLabel.
                    displayableName = $"{initialMetadataInstanceForDefineAssociationName.GetMainLabel()} - {associatedMetadataInstanceForDefineAssociationName.GetMainLabel()}";
                }
                
            }

            // When no element is a parent, source or neutral termination, the original null or
            // empty label is returned.
            return displayableName;
        }
        #endregion
    }
}
