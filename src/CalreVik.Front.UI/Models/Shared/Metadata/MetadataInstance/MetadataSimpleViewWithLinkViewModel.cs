/*
 * Shows an instance's base data and, when allowed, a link to it. Load runs the base load first,
 * then builds the link only for an instance that has an Id and when the user holds a matching read
 * right; otherwise MetaLink stays null and HaveLink is false.
 */
using System.Linq;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Front.BLL.MVC.Navigation;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;

using MetadataInstance = CalreVik.BLL.Core.Entities.Meta.MetadataInstance;

public class MetadataSimpleViewWithLinkViewModel : MetadataInstanceBaseInfosViewModel
{
    private readonly UriGenerator _uriGenerator;

    public MetadataSimpleViewWithLinkViewModel(
        UriGenerator uriGenerator,
        IFieldValueEvaluator fieldValueEvaluator, IHttpContextAccessor httpContextAccessor)
        : base(fieldValueEvaluator, httpContextAccessor)
    {
        _uriGenerator = uriGenerator;
    }

    /// <summary>
    /// The private setter means only Load can set the link.
    /// </summary>
    public string MetaLink { get; private set; }

    /// <summary>
    /// Also false when the URL provider returns null.
    /// </summary>
    public bool HaveLink => MetaLink != null;

    public void Load(MetadataInstance metadataInstance,
        IMetadataUrlProvider metadataUrlProvider,
        INavigationRightsCache userRights, INavigationContextManager navigationContextManager)
    {
        // Must come first: the rights check compares against MetadataTypeId and DomainId, which
        // this call sets.
        base.InnerLoad(metadataInstance);

        // Instances without an Id never get a link, and the rights check is skipped for them.
        if (metadataInstance.Id != null && this.CheckIfUserHasReadRights(userRights, navigationContextManager))
        {
            MetaLink = metadataUrlProvider.GetUrl(metadataInstance, null);
        }
    }
    private bool CheckIfUserHasReadRights(INavigationRightsCache userRights, INavigationContextManager navigationContextManager)
    {
        var selectedRoleIds = navigationContextManager.SelectedRoleIds;
        // True if any right allows reading for this type and domain through one of the selected
        // roles; e.g. a read right for the same type in another domain does not count.
        return userRights.AllUserDomainRoleMetadataRights.Any(drmr =>
            drmr.AllowRead && drmr.MetadataTypeId == MetadataTypeId
                           && selectedRoleIds.Contains(drmr.RoleId.Value) &&
                           drmr.DomainId == DomainId);
    }
}
