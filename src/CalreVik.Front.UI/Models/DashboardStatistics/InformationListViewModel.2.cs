/*
 * View model for an information list built around one metadata type. The constructor starts it
 * with empty field and state lists and a blank MetadataTypeViewModel. Load then replaces that type
 * view model with one loaded from the given MetadataType and records whether a workflow is active.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.UI.Areas.AdvancedModule.Models;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace CalreVik.Front.UI.Models.DashboardStatistics
{
    public class InformationListViewModel : CalreVikViewModelBase
    {
        public InformationListViewModel(IHttpContextAccessor httpContextAccessor)
                    : base(httpContextAccessor)
        {
            // Empty lists rather than null, so the model can be iterated before anything fills
            // them.
            this.Fields = new List<FieldGridViewModel>();
            this.States = new List<SelectListItem>();
            MetadataType = new MetadataTypeViewModel();
        }


        public string TypeIcon
        {
            get;
            set;
        }

        public MetadataTypeViewModel MetadataType
        {
            get;
            set;
        }

        public List<FieldGridViewModel> Fields
        {
            get;
            set;
        }

        public List<SelectListItem> States
        {
            get;
            set;
        }

        public bool HasActiveWorkflow
        {
            get;
            set;
        }

        /// <summary>
        /// Builds a new MetadataTypeViewModel instead of reusing the one made by the constructor,
        /// so any earlier state on it is dropped. Fields and States are left exactly as they were,
        /// and the domain, role, rights and field service arguments are not read here.
        /// </summary>
        public void Load(MetadataType metadataType,
                        bool workFlowActive,
                        List<long> domainIds,
                        List<long> roleIds,
                        INavigationRightsCache navigationRights,
                        IFieldService fieldService)
        {
            MetadataType = new MetadataTypeViewModel();
            MetadataType.Load(metadataType);
            this.HasActiveWorkflow = workFlowActive;
        }
    }
}
