/*
 * Builds the two-level tree-view models that search pages use as filters: domains with their
 * roles, workflows with their states, and metadata types with their fields. Each builder makes one
 * parent node per dictionary key and one child per listed item, then sorts the children and the
 * parents by label. BuildCompressedResult wraps the finished list under a single expanded "select
 * all" root. RoleService is only stored here for use by callers.
 */
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Services.MetadataFilter;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.UI.Controllers.Abstraction;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Controllers;

public class SearchControllerBase : FilterableResultsMetadataController
{
    public IRoleService RoleService { get; }

    public SearchControllerBase(IDomainService domainService,
        IRoleService roleService,
        IMetadataTypeService metadataTypeService,
        IMetadataCategoryService metadataCategoryService,
        ITagService tagService,
        ITagAssignmentService tagAssignmentService,
        IFieldService fieldService,
        IMetadataInstanceService metadataInstanceService,
        IMetadataTypePictureService metadataTypePictureService,
        IUrlHelper urlHelper,
        IMetadataFilterService metadataFilterService)
        : base(metadataTypeService,
            metadataCategoryService,
            tagService,
            tagAssignmentService,
            domainService,
            fieldService,
            metadataInstanceService,
            metadataTypePictureService,
            urlHelper,
            metadataFilterService)
    {
        RoleService = roleService;
    }

    /// <summary>
    /// Every node starts checked and each domain starts collapsed. Unlike the other two builders,
    /// roles are not deduplicated, so a role listed twice for a domain appears twice.
    /// </summary>
    public IEnumerable<TreeViewItemModel> BuildRolesByDomainFilter(Dictionary<Domain, List<Role>> accessibleDomainRoles)
    {
        var result = new List<TreeViewItemModel>();

        foreach (var item in accessibleDomainRoles)
        {
            var domainItem = new TreeViewItemModel
            {
                Text = item.Key.GetLabel(),
                Checked = true,
                Expanded = false,
                Id = item.Key.Id.ToString()
            };

            foreach (var role in item.Value)
            {
                domainItem.Items.Add(new TreeViewItemModel
                {
                    Text = role.GetLabel(),
                    Checked = true,
                    Id = role.Id.Value + ";" + item.Key.Id.ToString()
                });
            }

            domainItem.Items = domainItem.Items.OrderBy(r => r.Text).ToList();

            result.Add(domainItem);
        }

        result = result.OrderBy(d => d.Text).ToList();

        return BuildCompressedResult(result);
    }
    
    public IEnumerable<TreeViewItemModel> BuildStatesByWorkflowFilter(Dictionary<Workflow, List<State>> statesByWorkFlow, bool CheckByDefault = true)
    {
        var result = new List<TreeViewItemModel>();

        foreach (var item in statesByWorkFlow)
        {
            var workflowItem = new TreeViewItemModel
            {
                Text = item.Key.GetLabel(null),
                Checked = CheckByDefault,
                Expanded = false,
                Id = item.Key.Id.ToString()
            };

            // DistinctBy keeps the first state for each Id, so a state repeated in a workflow's
            // list shows once.
            foreach (var state in item.Value.DistinctBy(s => s.Id))
            {
                workflowItem.Items.Add(new TreeViewItemModel
                {
                    Text = state.GetLabel(null),
                    Checked = CheckByDefault,
                    Id = state.Id.Value + ";" + item.Key.Id.ToString()
                });
            }

            workflowItem.Items = workflowItem.Items.OrderBy(s => s.Text).ToList();

            result.Add(workflowItem);
        }

        result = result.OrderBy(w => w.Text).ToList();

        return BuildCompressedResult(result, false);
    }
    
    public IEnumerable<TreeViewItemModel> BuildFieldsByMetadataTypeFilter(Dictionary<MetadataType, List<Field>> myDictionary)
    {
        var result = new List<TreeViewItemModel>();

        foreach (var item in myDictionary)
        {
            var metadataTypeItem = new TreeViewItemModel
            {
                Text = item.Key.GetLabel(),
                Checked = true,
                Expanded = false,
                Id = item.Key.Id.ToString()
            };

            // Repeated fields collapse to the first one for each Id, as with states above.
            foreach (var field in item.Value.DistinctBy(f => f.Id))
            {
                metadataTypeItem.Items.Add(new TreeViewItemModel
                {
                    Text = field.GetLabel(),
                    Checked = true,
                    Id = field.Id.Value + ";" + item.Key.Id.ToString()
                });
            }

            metadataTypeItem.Items = metadataTypeItem.Items.OrderBy(f => f.Text).ToList();

            result.Add(metadataTypeItem);
        }

        result = result.OrderBy(m => m.Text).ToList();

        return BuildCompressedResult(result);
    }


    /// <summary>
    /// An empty list is returned unchanged, so no lone "select all" node appears with nothing under
    /// it. Otherwise the result always holds exactly one root with Id "all", expanded, with all
    /// built nodes as its children.
    /// </summary>
    private List<TreeViewItemModel> BuildCompressedResult(List<TreeViewItemModel> results, bool check = true)
    {
        if (!results.Any())
        {
            return results;
        }
        
        return new List<TreeViewItemModel>
        {
            new TreeViewItemModel
            {
                // The root label is looked up through the UI translation provider, not hard-coded.
                Text = UITranslationProvider.GetLabel("MetadataSearch", "selectAllLabel"),
                Checked = check,
                Id = "all",
                Items = results,
                Expanded = true
            }
        };
    }
}
