/*
 * Carries the data a schedule-by-technology page needs: the active menu key, the identifier and
 * label of the chosen schedule technology, and an optional immediate frequency value that stays
 * null when none is given. It holds no logic of its own. Every property is a plain get/set filled
 * by whatever builds the page, and the parameterless constructor leaves all of them at their
 * defaults.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.BLL.Core.Services.Scheduler;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.UI.Areas.Common.Models.Settings;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleByTechnologies
{
    public class ScheduleByTechnologyViewModel : CalreVikViewModelBase
    {
        public ScheduleByTechnologyViewModel() {}

        #region MVC Properties

        public string ActiveMenu { get; set; }
        public long ScheduleTechnologyId { get; set; }

        public string ScheduleTechnologyLabel { get; set; }

        public long? FrequencyScheduleImmediate { get; set; }
        #endregion
    }
}
