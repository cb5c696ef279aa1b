/*
 * Links a menu to a schedule technology, keeping at most one link row per menu and technology pair
 * through this class. A lookup on both ids runs first, and a new link is saved only when it finds
 * nothing.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class ScheduleTechnologyMenusSeedingOperation : IScheduleTechnologyMenusSeedingOperation
    {
        private readonly IScheduleTechnologyMenusRepository _scheduleTechnologyMenusRepository;
        
        public ScheduleTechnologyMenusSeedingOperation(IScheduleTechnologyMenusRepository scheduleTechnologyMenusRepository)
        {
            _scheduleTechnologyMenusRepository = scheduleTechnologyMenusRepository;
        }

        /// <summary>
        /// Calling this again with the same two ids returns the stored link and writes nothing.
        /// </summary>
        public ScheduleTechnologyMenusRecord GetOrCreateScheduleTechnologyMenu(long menuId, long scheduleTechnologyId)
        {
            var scheduleTechnologyMenus = GetScheduleTechnologyMenu(menuId, scheduleTechnologyId);
            if (scheduleTechnologyMenus == null)
            {
                scheduleTechnologyMenus = new ScheduleTechnologyMenusRecord
                {
                    MenuId = menuId,
                    ScheduleTechnologyId = scheduleTechnologyId
                };
                _scheduleTechnologyMenusRepository.Save(scheduleTechnologyMenus);
            }
            return scheduleTechnologyMenus;
        }

        /// <summary>
        /// Both ids must match. A link for the same menu with another technology does not count.
        /// </summary>
        public ScheduleTechnologyMenusRecord GetScheduleTechnologyMenu(long menuId, long scheduleTechnologyId)
        {
            return _scheduleTechnologyMenusRepository.GetFirst(m => m.MenuId == menuId && m.ScheduleTechnologyId == scheduleTechnologyId);
        }
    }
}
