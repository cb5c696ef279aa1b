/*
 * Declares the service contract for ScheduleTechnology records: listing, lookup by id, saving,
 * physical deletion, a cache clear, and lookups by internal name or category.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Scheduler
{
    public interface IScheduleTechnologyService
    {
        IEnumerable<ScheduleTechnology> GetAll();
        ScheduleTechnology GetById(long id, bool allowNonExisting = false, bool forceReload = false);
        void ClearCache();
        void Save(ScheduleTechnology scheduleTechnology);
        void SaveList(IList<ScheduleTechnology> scheduleTechnologys);
        void DeletePhysical(ScheduleTechnology scheduleTechnology);
        void DeletePhysical(long scheduleTechnologyId);
        void DeleteListPhysical(IList<ScheduleTechnology> scheduleTechnologies);
        /// <summary>
        /// The internal name is passed as a plain string and yields at most one technology, whereas
        /// a category yields a sequence.
        /// </summary>
        ScheduleTechnology GetByInternalName(string technology);
        IEnumerable<ScheduleTechnology> GetByCategory(string category);
    }
}
