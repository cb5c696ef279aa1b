/*
 * Converts the link between a menu and a schedule technology between entity and DTO. Map and
 * ReverseMap create a fresh target and delegate to the copy methods, which carry the link id, the
 * menu id and the schedule technology id. The menu and schedule technology services are not used
 * for copying. They are kept so that ReverseMap can pass them to the ScheduleTechnologyMenu
 * constructor.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Contracts.DTO;
using CalreVik.Framework;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class ScheduleTechnologyMenuBLLToDTOMapper : BaseMapper<ScheduleTechnologyMenu, ScheduleTechnologyMenuDTO>
    {
        #region Fields

        readonly IMenuService _menuService;
        readonly IScheduleTechnologyService _scheduleTechnologyService;

        #endregion

        #region Constructors

        public ScheduleTechnologyMenuBLLToDTOMapper(
            IMenuService menuService,
            IScheduleTechnologyService scheduleTechnologyService)
        {
            _menuService = menuService;
            _scheduleTechnologyService = scheduleTechnologyService;
        }

        #endregion

        #region Methods

        public override ScheduleTechnologyMenuDTO Map(ScheduleTechnologyMenu source)
        {
            ScheduleTechnologyMenuDTO target = new ScheduleTechnologyMenuDTO();
            this.MapToInstance(source, target);
            return target;
        }

        public override ScheduleTechnologyMenu ReverseMap(ScheduleTechnologyMenuDTO source)
        {
            // The entity needs both services when it is constructed, and that is the only use this
            // mapper makes of them.
            ScheduleTechnologyMenu target = new ScheduleTechnologyMenu(_menuService, _scheduleTechnologyService);
            this.ReverseMapToInstance(source, target);
            return target;
        }

        /// <summary>
        /// Copies ids only and leaves the DTO's other fields untouched.
        /// </summary>
        public override void MapToInstance(ScheduleTechnologyMenu source, ScheduleTechnologyMenuDTO target)
        {
            target.Id = source.Id;
            target.MenuId = source.MenuId;
            target.ScheduleTechnologyId = source.ScheduleTechnologyId;
        }

        /// <summary>
        /// Ids come straight from the DTO, and nothing here checks that the menu or technology
        /// exists.
        /// </summary>
        public override void ReverseMapToInstance(ScheduleTechnologyMenuDTO source, ScheduleTechnologyMenu target)
        {
            target.Id = source.Id;
            target.MenuId = source.MenuId;
            target.ScheduleTechnologyId = source.ScheduleTechnologyId;
        }

        #endregion
    }
}
