/*
 * Converts between the data-layer ScheduleTechnologyMenusRecord and the business
 * ScheduleTechnologyMenu in both directions, copying the row key and the menu and
 * schedule-technology ids. Map and ReverseMap each create a fresh target and hand the field
 * copying to the matching ToInstance method. Forward-mapped entities receive the two services
 * injected into this mapper, so all of them share the same instances.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Framework.Mapping;
using CalreVik.DAL.Model;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    public class ScheduleTechnologyMenusDALToBLLMapper : BaseMapper<ScheduleTechnologyMenusRecord, ScheduleTechnologyMenu>
    {
        private readonly IMenuService _menuService;
        private readonly IScheduleTechnologyService _scheduleTechnologyService;

        public ScheduleTechnologyMenusDALToBLLMapper(IMenuService menuService
            , IScheduleTechnologyService scheduleTechnologyService)
        {
            _menuService = menuService;
            _scheduleTechnologyService = scheduleTechnologyService;
        }

        public override ScheduleTechnologyMenu Map(ScheduleTechnologyMenusRecord source)
        {
            // The entity needs both services at construction, so they cannot be set by
            // MapToInstance afterwards.
            var target = new ScheduleTechnologyMenu(_menuService, _scheduleTechnologyService);

            this.MapToInstance(source, target);

            return target;
        }

        public override ScheduleTechnologyMenusRecord ReverseMap(ScheduleTechnologyMenu source)
        {
            var target = new ScheduleTechnologyMenusRecord();

            this.ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(ScheduleTechnologyMenusRecord source, ScheduleTechnologyMenu target)
        {
            target.Id = source.ScheduleTechnologyMenuId;
            target.MenuId = source.MenuId;
            target.ScheduleTechnologyId = source.ScheduleTechnologyId;
        }

        public override void ReverseMapToInstance(ScheduleTechnologyMenu source, ScheduleTechnologyMenusRecord target)
        {
            // A null Id leaves the record's key untouched, which for a record just created by
            // ReverseMap is its default value.
            if (source.Id.HasValue)
                target.ScheduleTechnologyMenuId = source.Id.Value;
            target.MenuId = source.MenuId;
            target.ScheduleTechnologyId = source.ScheduleTechnologyId;
        }
    }
}
