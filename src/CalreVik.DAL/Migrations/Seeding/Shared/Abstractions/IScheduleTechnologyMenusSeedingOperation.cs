/*
 * Declares get-or-create and lookup of the link between a menu and a schedule technology, both
 * given by id.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IScheduleTechnologyMenusSeedingOperation {

        ScheduleTechnologyMenusRecord GetOrCreateScheduleTechnologyMenu(long menuId, long scheduleTechnologyId);

        ScheduleTechnologyMenusRecord GetScheduleTechnologyMenu(long menuId, long scheduleTechnologyId);
    }

}
