/*
 * Declares licence module lookup by internal name; the get-or-create call is named
 * GetOrCreateAction yet returns LicenceModulesRecord.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface ILicenceModuleSeedingOperations {

        LicenceModulesRecord GetOrCreateAction(string internalName, string internalDescription);

        LicenceModulesRecord GetLicenceModule(string internalName);
    }

}
