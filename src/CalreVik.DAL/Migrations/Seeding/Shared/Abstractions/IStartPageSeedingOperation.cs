/*
 * Declares get-or-create of a start page from its names, area, controller, action, visibility,
 * default flag and order.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Results;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IStartPageSeedingOperation {

        StartPageSeedingResult GetOrCreateStartPage(string internalName, string internalDescription, string area, string controller, string action, bool isVisible, bool isDefault, int displayOrder);

    }

}
