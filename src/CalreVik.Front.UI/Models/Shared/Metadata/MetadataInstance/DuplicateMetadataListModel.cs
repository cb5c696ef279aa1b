/*
 * Builds the list of duplicate metadata instances, each shown as a
 * MetadataSimpleViewWithLinkViewModel. The UriGenerator and field evaluator passed to the
 * constructor are shared by every item. The URL provider, rights, navigation context and HTTP
 * context are passed per call to each item's Load.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Front.BLL.MVC.Navigation;

namespace CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;

public class DuplicateMetadataListModel
{
    private readonly UriGenerator _uriGenerator;
    
    private readonly IFieldValueEvaluator _fieldValueEvaluator;

    public DuplicateMetadataListModel(UriGenerator uriGenerator, IFieldValueEvaluator fieldValueEvaluator)
    {
        _uriGenerator = uriGenerator;
        _fieldValueEvaluator = fieldValueEvaluator;
        Duplicates = new List<MetadataSimpleViewWithLinkViewModel>();
        // FromImpactAnalysis stays false unless the caller sets it after construction.
        FromImpactAnalysis = false;
    }
    /// <summary>
    /// Duplicates cannot be replaced, only appended to, so calling Load twice accumulates entries.
    /// </summary>
    public List<MetadataSimpleViewWithLinkViewModel> Duplicates { get; }
    public bool FromImpactAnalysis { get; set; }
    
    public void Load(IEnumerable<CalreVik.BLL.Core.Entities.Meta.MetadataInstance> metadataInstances,
        IMetadataUrlProvider metadataUrlProvider, 
        INavigationRightsCache userRights,
        INavigationContextManager navigationContextManager,
        IHttpContextAccessor httpContextAccessor)
    {
        // Items are added in the order the instances are enumerated, with no de-duplication. An
        // empty input leaves the list empty.
        foreach (var metadataInstance in metadataInstances)
        {
            var duplicate = new MetadataSimpleViewWithLinkViewModel(_uriGenerator, _fieldValueEvaluator, httpContextAccessor);
            duplicate.Load(metadataInstance, metadataUrlProvider, userRights, navigationContextManager);
            Duplicates.Add(duplicate);
        }
    }
}
