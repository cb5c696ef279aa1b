/*
 * Makes sure a licence module with a given internal name exists. GetOrCreateAction looks it up
 * through GetLicenceModule, and only when it is absent saves a new record with the name and
 * description and logs its id. An existing module is returned as found, and its description is not
 * changed from the argument.
 */
using Microsoft.EntityFrameworkCore;
using NLog;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Migrations.Seeding.Shared;

public class LicenceModuleSeedingOperations : ILicenceModuleSeedingOperations
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    
    private readonly ILicenceModulesRecordRepository _licenceModuleRecordRepository;

    public LicenceModuleSeedingOperations(ILicenceModulesRecordRepository licenceModuleRecordRepository)
    { 
        _licenceModuleRecordRepository = licenceModuleRecordRepository;
    }
    
    public LicenceModulesRecord GetOrCreateAction(string internalName, string internalDescription)
    {
        var toReturn = GetLicenceModule(internalName);
        
        if (toReturn == null)
        {
            toReturn = new LicenceModulesRecord
            {
                InternalName = internalName,
                InternalDescription = internalDescription,
            };
            _licenceModuleRecordRepository.Save(toReturn);
            Logger.Info("Created LicenceModulesRecord with id "+toReturn.EntityId);
        }
        
        return toReturn;
    }
    
    /// <summary>
    /// Returns null when no module has exactly this internal name; GetOrCreateAction relies on that
    /// null to decide whether to create.
    /// </summary>
    public LicenceModulesRecord? GetLicenceModule(string internalName)
    {
        return _licenceModuleRecordRepository.GetFirst(e => e.InternalName == internalName);
    }
}
