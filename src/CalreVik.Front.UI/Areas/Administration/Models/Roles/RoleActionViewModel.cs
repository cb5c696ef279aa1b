/*
 * Edit model for a role, holding its label, description, deletability and five families of
 * application features. Both constructors call DefaultConstructor, so each family starts as an
 * empty ApplicationFeatureFamilyViewModel. Metadata rights travel as a JSON string in
 * MetadataRightGridRowJson, which the MetadataRightGridRowViewModel property parses on each read.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Areas.Administration.Models.ApplicationFeature;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.Roles;

public class RoleActionViewModel : CalreVikViewModelBase, IParameterElementModel
{
    public RoleActionViewModel(IHttpContextAccessor httpContextAccessor)
        : base(httpContextAccessor)
    {
        DefaultConstructor();
    }

    public RoleActionViewModel()
    {
        DefaultConstructor();
    }

    private void DefaultConstructor()
    {
        ApplicationFeatureAdministrationCategories = new ApplicationFeatureFamilyViewModel();
        ApplicationFeatureOrganizationCategories = new ApplicationFeatureFamilyViewModel();
        ApplicationFeatureModule = new ApplicationFeatureFamilyViewModel();
        ApplicationFeatureDocumentation = new ApplicationFeatureFamilyViewModel();
        ApplicationFeatureImport = new ApplicationFeatureFamilyViewModel();
    }

    #region Loading

    /// <summary>
    /// Only the role's identity fields are copied, while the feature families and the rights JSON
    /// keep their defaults; InternalName receives the role's label.
    /// </summary>
    public void Load(Role role)
    {
        InternalName = role.GetLabel();
        InternalDescription = role.GetDescription();
        Id = role.Id;
        UserDeletable = role.UserDeletable;
    }

    #endregion Loading

    public long? Id { get; set; }

    [LocalizedDisplayName("Generic.Labels", "namePlaceHolder")]
    [LocalizedRequired("Generic.Errors", "FieldMandatory")]
    public string InternalName { get; set; }

    public string InternalDescription { get; set; }

    /// <summary>
    /// A role without an id counts as new, that is, not yet saved.
    /// </summary>
    public bool IsNew
    {
        get { return !Id.HasValue; }
    }

    public bool UserDeletable { get; set; }

    public ApplicationFeatureFamilyViewModel ApplicationFeatureImport { get; set; }

    public ApplicationFeatureFamilyViewModel ApplicationFeatureAdministrationCategories { get; set; }

    public ApplicationFeatureFamilyViewModel ApplicationFeatureOrganizationCategories { get; set; }

    public ApplicationFeatureFamilyViewModel ApplicationFeatureModule { get; set; }

    public ApplicationFeatureFamilyViewModel ApplicationFeatureDocumentation { get; set; }

    public string MetadataRightGridRowJson { get; set; }

    /// <summary>
    /// Each read deserializes the JSON again, so changes to a returned list are not kept; null or
    /// empty JSON yields an empty list, and malformed JSON makes JsonConvert throw.
    /// </summary>
    public List<MetadataRightGridRowViewModel> MetadataRightGridRowViewModel
    {
        get
        {
            if (!string.IsNullOrEmpty(MetadataRightGridRowJson))
            {
                var metadataRightGridRowViewModel = JsonConvert.DeserializeObject<List<MetadataRightGridRowViewModel>>(MetadataRightGridRowJson);
                return metadataRightGridRowViewModel;
            }
            return new List<MetadataRightGridRowViewModel>();
        }
    }
}
