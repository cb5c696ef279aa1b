/*
 * Builds the view model for one association instance between an initial and an associated metadata
 * instance. The parameterless constructor resolves the field value evaluator and URI generator
 * from the static container, and the other constructor takes them as arguments. Load fills labels
 * and ids from both metadata instances, then from the association instance when there is one, then
 * loads field values from the definition structure, builds a redirect URL into the AdvancedModule
 * area and joins the two labels into one display label. An exception anywhere in Load is logged
 * and swallowed, which can leave the model only partly filled.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.UI.Areas.AdvancedModule.Models;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;

namespace CalreVik.Front.UI.Areas.Common.Models.Associations
{
    public class AssociationInstanceActionViewModel : FieldAndTrackingViewModel
    {
        public AssociationInstanceActionViewModel()
        {
            BreadCrumbElementViewModel = new List<BreadCrumbElementViewModel>();
            // Load uses both resolved services, so an instance built without arguments still has
            // what it needs.
            _fieldValueEvaluator = DependencyLocator.Container.Resolve<IFieldValueEvaluator>();
            _uriGenerator = DependencyLocator.Container.Resolve<UriGenerator>();
        }

        public AssociationInstanceActionViewModel(IFieldValueEvaluator fieldValueEvaluator, UriGenerator uriGenerator)
        {
            _fieldValueEvaluator = fieldValueEvaluator;
            _uriGenerator = uriGenerator;
            BreadCrumbElementViewModel = new List<BreadCrumbElementViewModel>();
        }

        public string? PortalBreadCrumb { get; set; }

        public string? MenuKey { get; set; }

        public string? MainLabel { get; set; }

        public string? DisplayableLabel { get; set; }

        public long? Id { get; set; }

        public string? MetadataTypeAncestrySelected { get; set; }

        public bool MetadataTypeHaveAncestry { get; set; }

        public long? AssociationDefinitionId { get; set; }

        public long? StateId { get; set; }

        public long InitialMetadataInstanceId { get; set;}

        public MetadataConsultationModes ConsultationMode { get; set; }    
        
        public MetadataInstance? InitialMetadataInstance { get; set; }

        public MetadataInstance? AssociatedMetadataInstance { get; set; }

        public string? AssociatedMetadataInstanceLabel { get; set; }

        public string? AssociatedMetadataInstanceType { get; set; }

        public string? InitialMetadataInstanceLabel { get; set; }

        public string? InitialMetadataInstanceType { get; set; }
        
        public string InitialMetadataLinkTerminationType { get; set; }

        public string AssociatedMetadataLinkTerminationType { get; set; }

        /// <summary>
        /// Id is set only when Load receives an association instance, so the model counts as new
        /// whenever Load got none or failed before that point.
        /// </summary>
        public bool IsNew => !Id.HasValue;

        public string? SelectedMetadataInstancesInGrid { get; set; }

        public bool MultipleSelectionAllowed { get; set; }

        public long MetadataTypeId { get; set; }

        public string? MetadataTypeInternalName { get; set; }

        public long LinkTerminationId { get; set; }
        
        public long AssociatedMetadataInstanceId { get; set; }

        private readonly IFieldValueEvaluator? _fieldValueEvaluator;

        private readonly UriGenerator? _uriGenerator;

        public bool ForImpactAnalysis { get; set; }

        public bool AllowEdition { get; set; }

        public bool AllowDeletion { get; set; }

        public IEnumerable<FieldAndFieldValueActionViewModel> GetAllFieldValues()
        {
            // Flattens the fields of every category into one sequence and drops null entries;
            // FieldValuesInfos must already be loaded for this to return anything.
            return FieldValuesInfos.FieldCategories.SelectMany(c => c.FieldsAndValues).Where(q => q != null);
        }

        public List<BreadCrumbElementViewModel> BreadCrumbElementViewModel { get; set; }

        public string? AdvancedModuleRedirectUrl { get; set; }

        public void Load(AssociationInstance? associationInstance, AssociationDefinitionStructure associationDefinitionStructure, ITranslationContext translationContext, IUserService userService, INavigationRightsCache navigationRightsCache, IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider, IUpdateWorkflowService updateWorkflowService, MetadataConsultationModes contextView, MetadataInstance? associatedMetadataInstance = null, MetadataInstance? initialMetadataInstance = null, bool metadataTypeHaveAncestry = false)
        {
            Logger.Info("Mapping to ViewModel for the association instance action");
            // Set before the try block, so the mode is kept even if the rest of the mapping fails.
            ConsultationMode = contextView;

            try
            {
                MetadataTypeHaveAncestry = metadataTypeHaveAncestry;

                if (associatedMetadataInstance != null)
                {
                    AssociatedMetadataInstance = associatedMetadataInstance;
                    AssociatedMetadataInstanceLabel = _fieldValueEvaluator.GetFieldValueForString(associatedMetadataInstance.GetMainLabel(), CalreVik.BLL.Services.Abstractions.TagTransformationManager.DataUsageEnum.Export);
                    AssociatedMetadataInstanceType = associatedMetadataInstance.MetadataType.GetLabel();
                    // GetValueOrThrow throws when the id is null; the catch below then swallows
                    // it, and every later step of Load is skipped.
                    AssociatedMetadataInstanceId = associatedMetadataInstance.Id.GetValueOrThrow("The associated metadata instance id was null in the load method of the association instance action"); 
                }

                if (initialMetadataInstance != null)
                {
                    InitialMetadataInstance = initialMetadataInstance;
                    InitialMetadataInstanceLabel = _fieldValueEvaluator.GetFieldValueForString(initialMetadataInstance.GetMainLabel(), CalreVik.BLL.Services.Abstractions.TagTransformationManager.DataUsageEnum.Export);
                    InitialMetadataInstanceType = initialMetadataInstance.MetadataType.GetLabel();
                    InitialMetadataInstanceId = initialMetadataInstance.Id.GetValueOrThrow("The metadata instance Id was null in the load method of the association action view model"); 
                }

                if (associationInstance != null)
                {
                    // Takes the link termination label of the element that points at the initial
                    // instance; when no element matches, the label stays null.
                    InitialMetadataLinkTerminationType = associationInstance.InstanceElements.FirstOrDefault(i => i.MetadataId == initialMetadataInstance?.Id)?.ElementDefinition.AssociationLinkTermination.GetLabel();
                    AssociatedMetadataLinkTerminationType = associationInstance.InstanceElements.FirstOrDefault(i => i.MetadataId == associatedMetadataInstance?.Id)?.ElementDefinition.AssociationLinkTermination.GetLabel();
                    Id = associationInstance.Id.GetValueOrThrow("Association instance Id was null"); ;
                    AssociationDefinitionId = associationInstance.AssociationDefinitionId;
                    StateId = associationInstance.StateId;
                    // DefineAssociationName may fill in InitialMetadataInstance and
                    // AssociatedMetadataInstance, but the labels and ids set above are not
                    // recomputed from them.
                    MainLabel = DefineAssociationName(associationInstance);
                    TrackingDetails.Load(associationInstance, userService);
                }

                // Runs even when associationInstance is null, so a new association still gets its
                // fields from the definition structure alone.
                FieldValuesInfos.Load(associationDefinitionStructure, _fieldValueEvaluator, navigationRightsCache, metadataInstanceService, metadataUrlProvider, updateWorkflowService, translationContext, associationInstance: associationInstance);

                // Without an association instance, the associationInstanceId route value is null.
                // Without an initial instance, metadataInstanceId keeps the default 0 and
                // metadataTypeId is null.
                AdvancedModuleRedirectUrl = _uriGenerator.GetUriByAction("AssociationInstanceAction", "Association", new { area = "AdvancedModule", metadataInstanceId = InitialMetadataInstanceId, associationInstanceId = associationInstance?.Id.GetValueOrThrow("The association instance id was null in the load of association instance"), metadataTypeId = initialMetadataInstance?.MetadataType.Id.GetValueOrThrow("The metadata type id was null while building the url for the association instance") });

                // Null labels are written as empty text, so an initial label "Order 12" with no
                // associated label gives "Order 12-" before trimming.
                DisplayableLabel = $"{InitialMetadataInstanceLabel}-{AssociatedMetadataInstanceLabel}".SafeTrim();
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error while Mapping to ViewModel for the association instance action");
            }
        }

        /// <summary>
        /// Returns the association's own main label when it is non-empty. Otherwise it builds "from
        /// - to": "from" is the first element whose definition is parent or source, or whose link
        /// termination is named "Neutral", and "to" is the first element pointing at different
        /// metadata. It fills either instance property that is still null. With no "from" element,
        /// the empty or null label is returned as is. With "from" labelled "Alpha" and no "to", the
        /// result is "Alpha - ".
        /// </summary>
        private string? DefineAssociationName(AssociationInstance associationInstance)
        {
            string? name = associationInstance.GetMainLabel();
            if (name == null || name == "")
            {
                var metadataFrom = associationInstance.InstanceElements
                    .Where(ie => ie.ElementDefinition.IsParentOrSource || ie.ElementDefinition.AssociationLinkTermination.InternalName == "Neutral")
                    .FirstOrDefault()?.Metadata;

                if(this.InitialMetadataInstance == null)
                {
                    this.InitialMetadataInstance = metadataFrom;
                }
                
                if (metadataFrom != null)
                {
                var metadataTo = associationInstance.InstanceElements
                .Where(ie => ie.MetadataId != metadataFrom.Id)
                .FirstOrDefault()?.Metadata;

                if(this.AssociatedMetadataInstance == null)       
                {
                    this.AssociatedMetadataInstance = metadataTo;
                }

                name = string.Format("{0} - {1}", metadataFrom.GetMainLabel(), metadataTo?.GetMainLabel());
                }
            }
            return name;
        }

        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
