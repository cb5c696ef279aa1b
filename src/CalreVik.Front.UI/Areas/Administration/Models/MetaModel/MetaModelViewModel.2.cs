/*
 * Builds the meta-model page: the metadata categories, each listing the metadata types the current
 * user may read under the selected roles. The constructor stores the services and sets page flags
 * on the shared base model. `Load` reads navigation rights and selected role ids and resolves the
 * readable types through `IMetadataTypeService`. It then walks the categories in licensing order
 * and builds a `MetadataCategoryForMetaModelViewModel` for each category that has visible readable
 * types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Meta.MetadataCategories;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Models.Shared.Graph;

namespace CalreVik.Front.UI.Areas.Administration.Models.MetaModel
{
	public class MetaModelViewModel : CalreVikViewModelBase
	{
		private readonly IMetadataCategoryManagementService _metadataCategoryManagementService;
		private readonly IMetadataTypeService               _metadataTypeService;
		private readonly IActiveUserRightsProvider _activeUserRightsProvider;
		private readonly INavigationContextManager _navigationContextManager;
		private readonly IApplicationSettingService _applicationSettingService;

		public MetaModelViewModel(
			IMetadataCategoryManagementService metadataCategoryManagementService,
			IMetadataTypeService               metadataTypeService,
			IActiveUserRightsProvider          activeUserRightsProvider,
			INavigationContextManager          navigationContextManager,
			IApplicationSettingService         applicationSettingService)
		{
			_metadataTypeService                = metadataTypeService;
			_activeUserRightsProvider           = activeUserRightsProvider;
			_navigationContextManager           = navigationContextManager;
			_applicationSettingService          = applicationSettingService;
			_metadataCategoryManagementService = metadataCategoryManagementService;

			MetadataCategories = new List<MetadataCategoryForMetaModelViewModel>();

			ControllerLabel          = "MetaModel";
			ActionLabel              = "MetaModel";
			AreaLabel                = "Administration";
			DisplayingHelp           = true;
			DisplayingUserProfileButton = true;

			ActiveActionTracking = true;
			ActionTrackingContext = "Administration";
		}

		/// <summary>
		/// `Load` fills this list in category order. The other public fields below are not set in
		/// this class.
		/// </summary>
		public List<MetadataCategoryForMetaModelViewModel> MetadataCategories;

		public MetadataType                  MetadataType;
		public DeploymentParametersViewModel DeploymentParameters;
		public MetadataInstance              MetadataInstance;
		public string MenuKey;
		public string BreadCrumb;

		public bool FromImpactAnalysis;

        public void Load(List<long> metadataTypeSelected,  long? activeMetadataTypeId = null, bool fromImpactAnalysis = false)
        {
	        FromImpactAnalysis = fromImpactAnalysis;
	        var filters = _activeUserRightsProvider.GetNavigationRights(false);
	        var   roles     = _navigationContextManager.SelectedRoleIds;
	        // Keeps the rights whose role is among the selected roles and which allow read, then
	        // maps each one to its metadata type. `Distinct` drops repeats by `MetadataType`'s own
	        // equality, since two roles can grant read on the same type.
	        var etEnum = filters.AllUserDomainRoleMetadataRights.Where(drmr => roles.Contains(drmr.RoleId.Value)&& drmr.AllowRead).Select(drmr => _metadataTypeService.GetById(drmr.MetadataTypeId.Value)).Distinct().ToList();

	        foreach (var metadataCategory in _metadataCategoryManagementService.GetAllOrderedForLicensing())
	        {
		        // Takes only the visible types of this category; a category with none is skipped
		        // entirely.
		        var metadataTypesForCategory = etEnum.Where(mt => mt.MetadataCategoryId == metadataCategory.Id && mt.IsVisible).ToList();

		        if (metadataTypesForCategory.Count > 0)
		        {
			        var metadataCategoryForMetaModelViewModel = new MetadataCategoryForMetaModelViewModel(_metadataTypeService);

			        // The theme main colour setting is fetched once per non-empty category and
			        // passed to the child model.
			        metadataCategoryForMetaModelViewModel.LoadFromMetadataCategory(metadataCategory, metadataTypesForCategory, metadataTypeSelected, activeMetadataTypeId, _applicationSettingService.GetSettingValue( "UICustomization_ThemeMainColor",true));

			        // A single unchecked type unchecks the whole category. For example, two of
			        // three types selected gives `Checked` false.
			        if (metadataCategoryForMetaModelViewModel.MetadataTypes.Any(mt => !mt.Checked))
				        metadataCategoryForMetaModelViewModel.Checked = false;

			        // Categories are appended to the list created in the constructor, which `Load`
			        // does not clear.
			        MetadataCategories.Add(metadataCategoryForMetaModelViewModel);
		        }
	        }
		}
	}
}
