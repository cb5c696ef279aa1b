using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.Schedule.Settings;
using CalreVik.Front.UI.Models.Shared;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleByTechnologies
{
    /// <summary>
    /// Le model pour la view ScheduleByTechnology
    /// </summary>
    public class ScheduleByTechnologyViewModel : CalreVikViewModelBase
    {

        /// <summary>
        /// Sets nothing beyond the base. Every property keeps its default until the caller assigns
        /// it, and FrequencyScheduleImmediate stays null meaning no frequency for an immediate
        /// schedule.
        /// </summary>
        public ScheduleByTechnologyViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
        }

        /// <summary>
        /// Permet d'identifier le menu actif.
        /// </summary>
        public string ActiveMenu { get; set; }

        /// <summary>
        /// L'identifiant de la technologie de schedule.
        /// </summary>
        public long ScheduleTechnologyId { get; set; }

        /// <summary>
        /// Le label de la technologie de schedule.
        /// </summary>
        public string ScheduleTechnologyLabel { get; set; }

        /// <summary>
        /// La fréquence de planification d'un schedule immédiat.
        /// </summary>
        public long? FrequencyScheduleImmediate { get; set; }
    }
}
