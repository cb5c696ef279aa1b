/*
 * Seeds the metadata classification of families, categories and types, and reads it back. Each
 * GetOrCreate method looks up an existing record and saves a new one only when none is found. It
 * returns a result whose Operation is Creation for a new record or Update for an existing one,
 * which is returned as found without being rewritten from the arguments. Families are keyed by
 * internal name, categories by internal name within a family, and types by internal name alone.
 * The three-name GetMetadataType throws a SeedingException when nothing matches unless
 * allowMissing is set.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using NLog;
using CalreVik.Framework.Exceptions.Technical;

namespace CalreVik.DAL.Migrations.Seeding.Shared;

public class MetadataCategorizationSeedingOperations : IMetadataCategorizationSeedingOperations
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    private readonly IMetadataCategoriesRecordRepository _metadataCategoriesRecordRepository;
    private readonly IMetadataFamiliesRecordRepository _metadataFamiliesRecordRepository;
    private readonly IMetadataTypesRecordRepository _metadataTypesRecordRepository;
    private readonly ITranslationSeedingOperations _translationSeedingOperations;
    
    public MetadataCategorizationSeedingOperations(
        IMetadataCategoriesRecordRepository metadataCategoriesRecordRepository,
        IMetadataFamiliesRecordRepository metadataFamiliesRecordRepository,
        IMetadataTypesRecordRepository metadataTypesRecordRepository, ITranslationSeedingOperations translationSeedingOperations
        )
    {
        _metadataCategoriesRecordRepository = metadataCategoriesRecordRepository;
        _metadataFamiliesRecordRepository = metadataFamiliesRecordRepository;
        _metadataTypesRecordRepository = metadataTypesRecordRepository;
        _translationSeedingOperations = translationSeedingOperations;
    }
    
    /// <summary>
    /// Example: a first call with "Functional" saves a family and reports Creation; a second call
    /// with the same name but another description reports Update and keeps the first description.
    /// </summary>
    public MetadataFamilySeedingResult GetOrCreateFamily(string internalName, string internalDescription, int? displayOrder = null)
    {
       var toReturn=new MetadataFamilySeedingResult();
        var family = GetFamily(internalName);

        if (family == null)
        {
            family = new MetadataFamiliesRecord
            {
                InternalName = internalName,
                InternalDescription = internalDescription,
                DisplayOrder = displayOrder
            };
            _metadataFamiliesRecordRepository.Save(family);
            toReturn.Operation = Enum.EntitiesOperationEnum.Creation;
            Logger.Info("Created MetadataFamiliesRecord with id " + family.EntityId);
        }
        else
        {
            // Update here only means the family already existed; nothing is written to the
            // database on this path.
            toReturn.Operation = Enum.EntitiesOperationEnum.Update;
        }
        toReturn.MetadataFamily=family;
        return toReturn;
    }
    
    public MetadataFamiliesRecord? GetFamily(string internalName)
    {
        return _metadataFamiliesRecordRepository.GetFirst (f =>
            f.InternalName == internalName
        );
    }
    
    /// <summary>
    /// Finds the family through the category's MetadataFamilyId.
    /// </summary>
    public MetadataFamiliesRecord GetFamilyOfMetadataCategory(MetadataCategoriesRecord metadataCategory)
    {
        return _metadataFamiliesRecordRepository.GetFirst (c =>
            c.MetadataFamilyId == metadataCategory.MetadataFamilyId
        );
    }

    /// <summary>
    /// Categories are unique per family: the same internal name under two family ids yields two
    /// separate categories.
    /// </summary>
    public MetadataCategorySeedingResult GetOrCreateCategory(string internalName, string internalDescription, long idFamily, int? displayOrder = null)
    {
       var toReturn=new MetadataCategorySeedingResult();
        var category = GetCategory(internalName, idFamily);
        
        if (category == null)
        {
            category = new MetadataCategoriesRecord
            {
                InternalName = internalName,
                InternalDescription = internalDescription,
                MetadataFamilyId = idFamily,
                DisplayOrder = displayOrder
            };
            _metadataCategoriesRecordRepository.Save(category);
            toReturn.Operation = Enum.EntitiesOperationEnum.Creation;
            Logger.Info("Created MetadataFamiliesRecord with id " + category.EntityId);
        }
        else
        {
            // Update marks an existing category; its description and display order are left as
            // they were.
            toReturn.Operation = Enum.EntitiesOperationEnum.Update;
        }
        toReturn.MetadataCategory = category;
        return toReturn;
    }
    
    public MetadataCategoriesRecord? GetCategory(string internalName, long idFamily)
    {
        return _metadataCategoriesRecordRepository.GetFirst (c =>
            c.InternalName == internalName &&
            c.MetadataFamilyId == idFamily
        );
    }

    /// <summary>
    /// Finds the category through the type's MetadataCategoryId, and returns null when none
    /// matches.
    /// </summary>
    public MetadataCategoriesRecord? GetCategoryOfMetadataType(MetadataTypesRecord metadataType)
    {
        return _metadataCategoriesRecordRepository.GetFirst (c =>
            c.MetadataCategoryId == metadataType.MetadataCategoryId
        );
    }

    /// <summary>
    /// The lookup uses the type name alone and ignores idCategory. A name that already exists under
    /// another category returns that existing type with Update instead of creating one in
    /// idCategory.
    /// </summary>
    public MetadataTypeSeedingResult GetOrCreateMetadataType(string metadataTypeName, string internalDescription,
        long idCategory, string pictureKey, string styleKey, bool showInPortal, bool allowComments, bool usedForAiSearch, bool detectedByBrowserExtension = false,
        string? color = null,  int? displayOrder = null, bool isVisible = true)
    {
       var toReturn=new MetadataTypeSeedingResult();
        var metadataType = GetMetadataType(metadataTypeName);
        
        if (metadataType == null)
        {
            metadataType = new MetadataTypesRecord
            {
                InternalName = metadataTypeName,
                InternalDescription = internalDescription,
                MetadataCategoryId = idCategory,
                PictureKey = pictureKey,
                StyleKey = styleKey,
                ShowInPortalMenu = showInPortal,
                AllowComments = allowComments,
                IsVisible = isVisible,
                DisplayOrder = displayOrder,
                Color = color,
                UsedForAiSearch = usedForAiSearch,
                DetectedByBrowserExtension = detectedByBrowserExtension
            };
            _metadataTypesRecordRepository.Save(metadataType);
            toReturn.Operation = Enum.EntitiesOperationEnum.Creation;
            Logger.Info("Created MetadataFamiliesRecord with id " + metadataType.EntityId);
        }
        else
        {
            toReturn.Operation = Enum.EntitiesOperationEnum.Update;
        }
        toReturn.MetadataType = metadataType;
        return toReturn;
    }
    
    /// <summary>
    /// Matches through the navigation properties from type to category to family, so all three
    /// internal names must agree. With allowMissing false a miss throws a SeedingException naming
    /// all three; with allowMissing true it returns null.
    /// </summary>
    public MetadataTypesRecord? GetMetadataType(string metadataTypeName, string categoryInternalName, string familyInternalName, bool allowMissing = false)
    {
        var metadataType = _metadataTypesRecordRepository.GetFirst (t =>
            t.InternalName == metadataTypeName &&
            t.MetadataCategories.InternalName == categoryInternalName &&
            t.MetadataCategories.MetadataFamilies.InternalName == familyInternalName
        );
        
        if (metadataType == null && !allowMissing)
        {
            throw new SeedingException("Unable to find metadata type "+metadataTypeName+" in category "+categoryInternalName+" and family "+familyInternalName);
        }
            
        return metadataType;
    }
    
    /// <summary>
    /// This name-only overload never throws; it returns null on a miss, and when several categories
    /// hold the same type name it returns whichever record GetFirst yields.
    /// </summary>
    public MetadataTypesRecord? GetMetadataType(string internalName)
    {
        return _metadataTypesRecordRepository.GetFirst(t => t.InternalName == internalName);
    }

    public List<MetadataCategoriesRecord> GetCategories(long? parentFamilyId)
    {
        return _metadataCategoriesRecordRepository.GetCategories(parentFamilyId);
    }

    public List<MetadataTypesRecord> GetMetadataTypes(long? parentCategoryId)
    {
        return _metadataTypesRecordRepository.GetTypes(parentCategoryId);
    }
    
    /// <summary>
    /// Only families named "Functional" or "Technical" count as delivered with the application; any
    /// other family is left out of the list.
    /// </summary>
    public List<MetadataFamiliesRecord> GetAllFamiliesDeliveredWithApplication()
    {
        string[] families = new[] { "Functional", "Technical" };
        return _metadataFamiliesRecordRepository.GetList(t => families.Contains(t.InternalName));
    }
}
