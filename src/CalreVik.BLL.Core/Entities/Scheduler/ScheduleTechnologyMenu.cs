/*
 * Link row between a menu and a schedule technology that holds both ids and exposes the linked
 * objects through services injected at construction. The navigation properties are not stored;
 * each read asks the matching service again. Validation adds no rules.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Helpers;
using System.Linq;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Scheduler
{
    /// <summary>
    /// Represents the ScheduleTechnologyMenu entity
    /// Each field is a property.
    /// </summary>
    [DebuggerDisplay("ScheduleTechnologyMenu Id={Id}")]
    public  class ScheduleTechnologyMenu :  IIdentifiable, IValidatable
    {
        /// <summary>
        /// Both services are stored as passed, without null checks, and are used only by the Menu
        /// and ScheduleTechnology lookups.
        /// </summary>
        public ScheduleTechnologyMenu(IMenuService menuService, IScheduleTechnologyService scheduleTechnologyService)
        {
            _menuService = menuService;
            _scheduleTechnologyService = scheduleTechnologyService;
        }
        #region Properties
        /// <summary>
        /// New means Id is still null; MenuId and ScheduleTechnologyId play no part in it.
        /// </summary>
        public bool IsNew => !Id.HasValue;
        /// <summary>
        /// Either service may be null; the navigation properties then return null instead of
        /// throwing.
        /// </summary>
        private readonly IMenuService _menuService;
        private readonly IScheduleTechnologyService _scheduleTechnologyService;
        public string PrintableIdentifier => "ScheduleTechnologyMenu:" + Id.SafeToString("null");
        /// <summary>
        /// Gets and/or sets the ScheduleTechnologyMenu Id
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// Gets and/or sets the ScheduleTechnologyMenu MenuId
        /// </summary>
        public long MenuId { get; set; }

        /// <summary>
        /// Gets and/or sets the ScheduleTechnologyMenu ScheduleTechnologyId
        /// </summary>
        public long ScheduleTechnologyId { get; set; }
        /// <summary>
        /// Use GetById(MenuId, findIfNull:false,throwExceptionIfNull:false)
        /// </summary>
        public Menu Menu => _menuService?.GetById(MenuId, allowNonExisting: true);
        /// <summary>
        /// Use GetById(ScheduleTechnologyId, findIfNull:false,throwExceptionIfNull:false)
        /// </summary>
        public ScheduleTechnology ScheduleTechnology => _scheduleTechnologyService?.GetById(ScheduleTechnologyId, allowNonExisting: true);
        #endregion
        #region Validate

        /// <summary>
        /// No rules apply: MenuId and ScheduleTechnologyId are non-nullable and stay at zero when
        /// unset, which this method accepts.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException("modelAnomalyFactory");
            }

            yield break;
        }

        public bool IsValid()
        {
            IEntityModelErrorFactory modelAnomalyFactory = new SimpleEntityModelErrorFactory();
            // With the fresh factory the sequence is empty, so this returns true for every
            // instance.
            return !Validate(modelAnomalyFactory).Any();
        }
        #endregion
    }
}
