using System.Collections.Generic;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Front.BLL.MVC.Navigation;

namespace CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance
{
    /// <summary>
    /// Model for translated list of duplicate metadata.
    /// </summary>
    public class DuplicateMetadataListModel
    {
        private readonly UriGenerator _uriGenerator;
        private readonly IFieldValueEvaluator _fieldValueEvaluator;

        /// <summary>
        /// Initializes a new instance of the <see cref="DuplicateMetadataListModel" /> class.
        /// </summary>
        /// <param name="uriGenerator">The URI generator.</param>
        /// <param name="fieldValueEvaluator">The field value evaluator.</param>
        public DuplicateMetadataListModel(UriGenerator uriGenerator, IFieldValueEvaluator fieldValueEvaluator)
        {
            // Kept so every duplicate row built in Load gets the same generator and evaluator.
            _uriGenerator = uriGenerator;
            _fieldValueEvaluator = fieldValueEvaluator;
            Duplicates = new List<MetadataSimpleViewWithLinkViewModel>();
            // Defaults to false; callers set it when the list is shown from impact analysis.
            FromImpactAnalysis = false;
        }

        /// <summary>
        /// Gets the duplicates.
        /// </summary>
        public List<MetadataSimpleViewWithLinkViewModel> Duplicates { get; }

        /// <summary>
        /// Gets or sets a value indicating whether[from impact analysis].
        /// </summary>
        public bool FromImpactAnalysis { get; set; }

        /// <summary>
        /// Loads specified metadata instances.
        /// </summary>
        /// <param name="metadataInstances">The metadata instances.</param>
        /// <param name="metadataUrlProvider">The metadata URL provider.</param>
        /// <param name="userRights">The user rights.</param>
        /// <param name="navigationContextManager">The navigation context manager.</param>
        public void Load(IEnumerable<CalreVik.BLL.Core.Entities.Meta.MetadataInstance> metadataInstances,
            IMetadataUrlProvider metadataUrlProvider, INavigationRightsCache userRights, INavigationContextManager navigationContextManager)
        {
            // Adds to the list without clearing it, so calling Load twice shows each duplicate
            // twice. An empty sequence leaves the list empty.
            foreach (CalreVik.BLL.Core.Entities.Meta.MetadataInstance metadataInstance in metadataInstances)
            {
                var metadataViewModel = new MetadataSimpleViewWithLinkViewModel(_uriGenerator, _fieldValueEvaluator);
                metadataViewModel.Load(metadataInstance, metadataUrlProvider, userRights, navigationContextManager);
                Duplicates.Add(metadataViewModel);
            }
        }
    }
}
