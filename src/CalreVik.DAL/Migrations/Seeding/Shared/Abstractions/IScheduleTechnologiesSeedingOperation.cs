/*
 * Declares get-or-create of a schedule technology, which also carries a category name and a job
 * name, and lookup by internal name.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IScheduleTechnologiesSeedingOperation {

        ScheduleTechnologiesRecord GetOrCreateScheduleTechnology(string internalName, string internalDescription, int? displayOrder, string categoryName, string jobName);
        ScheduleTechnologiesRecord GetScheduleTechnology(string internalName);
    }

}
