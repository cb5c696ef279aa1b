/*
 * Links menus to metadata types and to application features, creating each link only where it is
 * missing, and returns nothing. The single-feature method wraps the menu id in a one-element array
 * and hands it to the batch method. For each menu id, the batch method checks for an existing link
 * through GetApplicationFeatureMenu and collects the missing ones. It then saves them together in
 * one SaveList call and logs an id for each.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Shared;

public class MenuRightsAssociationsSeedingOperations : IMenuRightsAssociationsSeedingOperations
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    private readonly IApplicationFeatureMenusRecordRepository _applicationFeatureMenusRepository;
    private readonly IMenuSeedingOperations _menuSeedingOperations;
    private readonly IApplicationFeatureSeedingOperations _applicationFeatureOperations;
    private readonly IMenusRecordRepository _menusRecordRepository;
    private readonly IMetadataTypeMenusRecordRepository _metadataTypeMenusRepository;
    
    public MenuRightsAssociationsSeedingOperations(
        IApplicationFeatureMenusRecordRepository applicationFeatureMenusRepository,
        IMenuSeedingOperations menuSeedingOperations, 
        IApplicationFeatureSeedingOperations applicationFeatureOperations, IMenusRecordRepository menusRecordRepository, IMetadataTypeMenusRecordRepository metadataTypeMenusRepository)
    {
        _applicationFeatureMenusRepository = applicationFeatureMenusRepository;
        _menuSeedingOperations = menuSeedingOperations;
        _applicationFeatureOperations = applicationFeatureOperations;
        _menusRecordRepository = menusRecordRepository;
        _metadataTypeMenusRepository = metadataTypeMenusRepository;
    }
    
    public void GetOrCreateMetadataTypeMenuAssociation(MetadataTypesRecord metadataType, MenusRecord menu)
    {
        // The lookup keys on both menu id and metadata type id, so one menu can be linked to many
        // metadata types and the reverse.
        var metadataTypeMenu = _metadataTypeMenusRepository.GetFirst(a => a.MenuId == menu.MenuId && a.MetadataTypeId == metadataType.MetadataTypeId);

        if (metadataTypeMenu == null)
        {
            metadataTypeMenu = new MetadataTypeMenusRecord
            {
                MetadataTypeId = metadataType.MetadataTypeId,
                MenuId = menu.MenuId
            };
            Logger.Info("Created MetadataTypeMenusRecord with id " + metadataTypeMenu.EntityId);
            _metadataTypeMenusRepository.Save(metadataTypeMenu);
        }
    }
    
    public void GetOrCreateApplicationFeatureMenuAssociation(ApplicationFeaturesRecord applicationFeature, MenusRecord menu)
    {
        // Reuses the batch path with a single id, so the lookup, batching and logging rules are
        // the same for one menu as for many.
        GetOrCreateApplicationFeatureMenuAssociations(applicationFeature.ApplicationFeatureId, new [] {menu.MenuId});
    }

    /// <summary>
    /// Every lookup runs before anything is saved. Example: menuIds {5, 5} with no existing link
    /// for 5 puts two records for menu 5 into toCreate.
    /// </summary>
    public void GetOrCreateApplicationFeatureMenuAssociations(long featureId, IEnumerable<long> menuIds)
    {
        var toCreate = new List<ApplicationFeatureMenusRecord>();
        foreach (var menuId in menuIds)
        {
            var association = GetApplicationFeatureMenu(featureId, menuId);

            if (association == null)
            {
                association = new ApplicationFeatureMenusRecord
                {
                    ApplicationFeatureId = featureId,
                    MenuId = menuId
                };
                
                toCreate.Add(association);
            }
        }

        // When every link already exists, nothing is saved or logged.
        if (toCreate.Any())
        {
            Logger.Info("Will create " + toCreate.Count + " new records in ApplicationFeatureMenusRecord");
            // New links are saved in one call, and their ids are logged only after that call.
            _applicationFeatureMenusRepository.SaveList(toCreate);
            foreach (var applicationFeatureMenu in toCreate)
            {
                Logger.Info("Created ApplicationFeatureMenusRecord with id " + applicationFeatureMenu.EntityId);
            }
        }
    }
    
    public ApplicationFeatureMenusRecord? GetApplicationFeatureMenu(long featureId, long menuId)
    {
        return _applicationFeatureMenusRepository.GetAssociation(featureId, menuId);
    }
}
