/*
 * Declares field category lookup by internal name, get-or-create, and listing of the categories
 * delivered with the application.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Model;
using System.Collections.Generic;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IFieldCategorizationSeedingOperations {

        FieldCategoriesRecord GetFieldCategory(string internalName);

        /// <summary>
        /// Returns a FieldCategorySeedingResult wrapper rather than the bare record; userDeletable
        /// defaults to false.
        /// </summary>
        FieldCategorySeedingResult GetOrCreateFieldCategory(string internalName, string internalDescription, bool userDeletable = false, int? displayOrder = null, bool isVisible = true);

        IEnumerable<FieldCategoriesRecord> GetAllCategoriesDeliveredWithApplication();
    }

}
