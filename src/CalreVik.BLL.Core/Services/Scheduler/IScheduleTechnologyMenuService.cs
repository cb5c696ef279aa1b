/*
 * Declares the service contract for ScheduleTechnologyMenu records: listing, lookup by id with
 * optional flags, saving, physical deletion, a cache clear and a lookup by technology.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Scheduler
{
    public interface IScheduleTechnologyMenuService
    {
        IEnumerable<ScheduleTechnologyMenu> GetAll();
        ScheduleTechnologyMenu GetById(long id, bool allowNonExisting = false, bool forceReload = false);
        void ClearCache();
        void Save(ScheduleTechnologyMenu scheduleTechnologyMenu);
        void SaveList(IList<ScheduleTechnologyMenu> scheduleTechnologyMenus);
        void DeletePhysical(ScheduleTechnologyMenu scheduleTechnologyMenu);
        void DeletePhysical(long scheduleTechnologyMenuId);
        void DeleteListPhysical(IList<ScheduleTechnologyMenu> scheduleTechnologyMenus);
        /// <summary>
        /// Returns a single menu for a technology id rather than a sequence.
        /// </summary>
        ScheduleTechnologyMenu GetByScheduleTechnology(long scheduleTechnologyId);
    }
}
