using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.PortalMenu;
using CalreVik.Front.UI.Areas.Common.Models.Schedule;
using CalreVik.Front.UI.Models.Shared;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Import.Models.Connection
{
    /// <summary>
    /// Modèle d'une technologie de connexion
    /// </summary>
    public class ConnectionTechnologyViewModel
    {
        /// <summary>
        /// L'identifiant de la technologie
        /// </summary>
        public long TechnologyId { get; set; }

        /// <summary>
        /// Le nom de la technologie
        /// </summary>
        public string TechnologyName { get; set; }

        /// <summary>
        /// Le chemin de l'image de la technologie
        /// </summary>
        public string ImagePath { get; set; }
    }

    /// <summary>
    /// Modèle du form de contexte pour ajouter ou modifier une connexion
    /// </summary>
    public class ConnectivityConnectionActionViewModel : ScheduleParametersViewModel
    {
        /// <summary>
        /// Both constructors apply the same defaults.
        /// </summary>
        public ConnectivityConnectionActionViewModel(IHttpContextAccessor httpContextAccessor)
            : base(httpContextAccessor)
        {
            DefaultConstructor();
        }

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public ConnectivityConnectionActionViewModel()
        {
            DefaultConstructor();
        }

        private void DefaultConstructor()
        {
             // These three labels form the controller, action and area used for this form.
             ControllerLabel = "ConnectivityConnection";
             ActionLabel = "ConnectivityConnectionAction";
             AreaLabel = "Import";
             // Help and the user profile button are shown on this form.
             DisplayingHelp = true;
            DisplayingUserProfileButton = true;
            // ConnectionAgents has a private setter, so this is its only list. Callers add items
            // to it but cannot replace it.
            ConnectionAgents = new List<SelectListItem>();
            Domains = new List<DomainFilterItemViewModel>();
            SelectedDomainIds = new List<string>();
            // A new connection is shared with everyone by default.
            IsShared = true;
        }

        /// <summary>
        /// Identifiant de la connexion. Null dans le cas d'une ajout
        /// </summary>
        public long? ConnectionId { get; set; }

        /// <summary>
        /// Donne l'information si c'est un new
        /// </summary>
        public bool IsNew
        {
            // A connection without an id is treated as new, so ConnectionId must be set when
            // editing.
            get { return !ConnectionId.HasValue; }
        }
        /// <summary>
        /// Nom de la connexion
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Description de la connexion
        /// </summary>
        public string Description { get; set; }
        
        /// <summary>
        /// Donne l'information si la connexion est partagé à tous ou pas
        /// </summary>
        public bool IsShared { get; set; }

        /// <summary>
        /// La clé pour identifié le menu active
        /// </summary>
        public string MenuKey { get; set; }

        /// <summary>
        /// L'identifiant de la technologie
        /// </summary>
        public long? TechnologyId { get; set; }

        /// <summary>
        /// Le label de la technologie
        /// </summary>
        public string TechnologyLabel { get; set; }

        /// <summary>
        /// Liste des agents de connexion
        /// </summary>
        public List<SelectListItem> ConnectionAgents { get; private set; }

        /// <summary>
        /// L'agent de connexion sélectionner
        /// </summary>
        public long? ConnectionAgentSelected { get; set; }

        /// <summary>
        /// Liste des domaines
        /// </summary>
        public List<DomainFilterItemViewModel> Domains { get; set; }

        /// <summary>
        /// Liste des domaines sélectionnées
        /// </summary>
        public List<string> SelectedDomainIds { get; set; }

        /// <summary>
        /// Donne l'information si la vue est pour un popin
        /// </summary>
        public bool DisplayInPopIn { get; set; }

        /// <summary>
        /// Planification a liée a la connexion
        /// </summary>
        public long? ScheduleIdTolink { get; set; }

        /// <summary>
        /// Charge les attributs techno
        /// </summary>
        public void LoadTechnologyProperties(ScheduleTechnology scheduleTechnology)
        {
            // Only the id and label are copied from the technology.
            var label = scheduleTechnology.GetLabel();
            TechnologyId = scheduleTechnology.Id;
            TechnologyLabel = label;
        }

    }

    /// <summary>
    /// Class model le grid des connexions
    /// </summary>
    public class ConnectivityConnectionGridViewModel
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Technology { get; set; }

        public string Agent { get; set; }

        public int CountSchedule { get; set; }

        /// <summary>
        /// The id can be set only from inside this assembly.
        /// </summary>
        public long Id { get; internal set; }

        public string Domains { get; set; }

        public string CreationName { get; set; }

        public bool IsShared { get; set; }
    }

    /// <summary>
    /// Class de recherche de connexion
    /// </summary>
    public class ConnectivityConnectionListViewModel : CalreVikViewModelBase
    {
        /// <summary>
        /// This model has no parameterless constructor. It is always built with the accessor, and
        /// sets its labels and tracking here.
        /// </summary>
        public ConnectivityConnectionListViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            ControllerLabel = "ConnectivityConnection";
            ActionLabel = "GetListOfConnections";
            AreaLabel = "Import";
            DisplayingHelp = true;
            DisplayingUserProfileButton = true;
            // Action tracking is turned on, with "Import" as the context.
            ActiveActionTracking = true;
            ActionTrackingContext = "Import";
        }
    }
}
