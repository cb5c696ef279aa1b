/*
 * Moves metadata instances from one domain to another by writing the target domain into each
 * instance's domain field and saving the instances in bulk. One entry point finds every
 * non-deleted instance of a source domain by id, groups them by metadata type and handles up to
 * five groups in parallel. The other takes a ready list and processes it in order. Both first give
 * the shared field value factory its user and default-language context, which every later Create
 * call depends on. Failures are logged and reported as TransferError rather than thrown to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.BLL.Services.Licence;
using CalreVik.Framework.Logging;

namespace CalreVik.BLL.Services.Meta.MetadataInstances;

public class MetadataDomainTransferManagementService : IMetadataDomainTransferManagementService
{
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Holds mutable context set by SetContextForFieldValueFactory; in the all-domain path this one
    /// instance is used by all parallel workers at once.
    /// </summary>
    private readonly FieldValueFactory _fieldValueFactory;
    private readonly IFieldService _fieldService;
    private readonly IMetadataTypeService _metadataTypeService;
    private readonly IMetadataInstanceService _metadataInstanceService;
    private readonly IFieldValueSearchService _fieldValueSearchService;
    private readonly ILicenceManagementService _licenceManagementService;
    private readonly IUserService _userService;
    private readonly ILanguageService _languageService;

    public MetadataDomainTransferManagementService(FieldValueFactory fieldValueFactory,
        IFieldService fieldService,
        IMetadataTypeService metadataTypeService,
        IMetadataInstanceService metadataInstanceService,
        IFieldValueSearchService fieldValueSearchService,
        ILicenceManagementService licenceManagementService,
        IUserService userService,
        ILanguageService languageService)
    {
        _fieldValueFactory = fieldValueFactory;
        _fieldService = fieldService;
        _metadataTypeService = metadataTypeService;
        _metadataInstanceService = metadataInstanceService;
        _fieldValueSearchService = fieldValueSearchService;
        _licenceManagementService = licenceManagementService;
        _userService = userService;
        _languageService = languageService;
    }

    /// <summary>
    /// Returns TransferSuccess only when no group threw; a null id on either side logs and returns
    /// TransferError before anything is read or written.
    /// </summary>
    public MetadataInstanceResultEnum TransferAllMetadataFromDomain(long? domainFromId, long? domainToId, long updateUserId)
    {
        if (domainFromId == null || domainToId == null)
        {
            Logger.Error($"An error occured during the transfer of metadata. Domain ID From : {domainFromId} | Domain ID To : {domainToId}");

            return MetadataInstanceResultEnum.TransferError;
        }

        try
        {
            // Must run before any Create call below, because the factory builds field values from
            // the context given here.
            SetContextForFieldValueFactory(updateUserId);

            // Only ids are taken from the search; a null MetadataId makes the Value access throw,
            // which the catch below turns into TransferError.
            List<long> metadataIdList = _fieldValueSearchService
                .GetAllNonDeletedDomainFieldValueOptimized(domainFromId.Value)
                .Select(mi => mi.MetadataId!.Value).ToList();

            // Full instances are loaded and grouped so each metadata type is looked up and saved
            // once; e.g. instances 10 and 11 of type A and 12 of type B give {A: [10, 11], B:
            // [12]}, two work items.
            Dictionary<long?, List<MetadataInstance>> metadataByMetadataType =
                _metadataInstanceService.GetByIdsFromDataBase(metadataIdList)
                    .GroupBy(m => m.MetadataTypeId)
                    .ToDictionary(g => g.Key, g => g.ToList());

            var parallelOptions = new ParallelOptions() { MaxDegreeOfParallelism = 5 };

            // An exception in any iteration stops new groups from starting and surfaces as an
            // AggregateException caught below; groups whose BulkSaveList already ran are not
            // undone here.
            Parallel.ForEach(metadataByMetadataType, parallelOptions, metadataByType =>
            {
                var metadataType = _metadataTypeService.GetById(metadataByType.Key!.Value);

                Logger.Debug($"Start transfer {metadataType.InternalName} from domain with ID {domainFromId} to domain with ID {domainToId}");

                List<MetadataInstance> metadataWithSameMetadataType = metadataByType.Value;

                Field? domainFieldMetadataType = _fieldService.GetDomainField(metadataType);
                // A type without a domain field is skipped silently, its instances stay where they
                // were, and the method can still report success.
                if (domainFieldMetadataType is null)
                {
                    return;
                }

                foreach (MetadataInstance metadata in metadataWithSameMetadataType)
                {
                    try
                    {
                        // The new value carries the target domain id for this type's domain field
                        // and is stamped with the updating user.
                        FieldValue newDomainFieldValue =
                            _fieldValueFactory.Create(metadata.MetadataType, domainFieldMetadataType, domainToId.Value, null, null, updateUserId);
                       
                        metadata.FieldValues.AddOrUpdate(newDomainFieldValue, updateUserId);
                        metadata.UpdateUserId = updateUserId;
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "An error occurred during the transfer of the metadata with id " + metadata?.Id + " to the domain: " + domainToId + ".");
                        // Rethrowing aborts the whole group, so the bulk save below never runs for
                        // it.
                        throw;
                    }
                }

                // One save per group; the licence check supplies the second argument and is asked
                // again for each group.
                _metadataInstanceService.BulkSaveList(
                    metadataWithSameMetadataType,
                    _licenceManagementService.AiSearchModuleIsActivate());

                Logger.Debug($"End transfer {metadataType.InternalName} from domain with ID {domainFromId} to domain with ID {domainToId}");
            });
        }
        catch (Exception ex)
        {
            Logger.Error(ex, $"An error occured during the transfer of metadata. Domain ID From : {domainFromId} | Domain ID To : {domainToId}");

            return MetadataInstanceResultEnum.TransferError;
        }

        return MetadataInstanceResultEnum.TransferSuccess;
    }

    /// <summary>
    /// Empty input returns NoMetadataToTransfer without loading context or saving; any exception
    /// during the transfer is logged with all instance ids and returned as TransferError.
    /// </summary>
    public MetadataInstanceResultEnum TransferMetadataToGivenDomain(List<MetadataInstance> metadataInstances, Domain domain, long updateUserId)
    {
        if (!metadataInstances.Any())
        {
            return MetadataInstanceResultEnum.NoMetadataToTransfer;
        }

        try
        {
            SetContextForFieldValueFactory(updateUserId);
            TransferGivenMetadataToGivenDomain(metadataInstances, domain, updateUserId);
        }
        catch (Exception ex)
        {
            var idsJoined = string.Join(",", metadataInstances.Select(mi => mi.Id));
            Logger.Error(ex, "An error occurred during the transfer of metadata with ids " + idsJoined + " to the domain: " + domain.GetLabel() + ".");

            return MetadataInstanceResultEnum.TransferError;
        }

        return MetadataInstanceResultEnum.TransferSuccess;
    }

    /// <summary>
    /// Runs on the caller's thread, one instance at a time, and saves the whole list in a single
    /// BulkSaveList call only after every instance got its new domain value, so one failure means
    /// none are saved.
    /// </summary>
    private void TransferGivenMetadataToGivenDomain(List<MetadataInstance> metadataInstances, Domain domain, long updateUserId)
    {
        // Caches the domain field per metadata type id so the field service is asked once per
        // type; e.g. five instances of types A, A, B, A, B cause two lookups.
        var fieldsCache = new Dictionary<long, Field>();

        foreach (MetadataInstance metadata in metadataInstances)
        {
            try
            {
                if (!fieldsCache.TryGetValue(metadata.MetadataTypeId!.Value, out var domainFieldMetadataType))
                {
                    // Called with false as second argument, unlike the all-domain path, and the
                    // result is cached and passed to the factory as returned.
                    domainFieldMetadataType = _fieldService.GetDomainField(metadata.MetadataType, false);
                    fieldsCache.Add(metadata.MetadataTypeId.Value, domainFieldMetadataType);
                }

                var domainFieldValue = _fieldValueFactory.Create(
                    metadata.MetadataType,
                    domainFieldMetadataType,
                    domain.Id,
                    null,
                    null,
                    updateUserId);

                metadata.FieldValues.AddOrUpdate(domainFieldValue);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occurred during the transfer of the metadata with id " + metadata?.Id + " to the domain: " + domain.Id + ".");
                throw;
            }
        }

        _metadataInstanceService.BulkSaveList(
            metadataInstances,
            _licenceManagementService.AiSearchModuleIsActivate());
    }

    private void SetContextForFieldValueFactory(long userId)
    {
        // Recover information about user and language to manage fieldValue creation
        var user = _userService.GetById(userId, allowNonExisting: false);
        // The default language is used whatever the user's own settings are.
        var language = _languageService.GetDefaultLanguage();
        _fieldValueFactory.SetContext(language, user);
    }
}
