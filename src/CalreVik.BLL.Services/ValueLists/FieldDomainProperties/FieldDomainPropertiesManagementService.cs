/*
 * Links value lists to fields through field domain property records, either for one domain or for
 * all domains when the domain id is null, and removes those links. The batch Save stores one
 * record per field and domain pair unless the list is protected, while the single-record Save runs
 * a fixed series of lookups that each return early with a specific outcome before it updates or
 * adds. Adding or deleting a domain-scoped link also calls DeleteFieldValues, which marks that
 * field's active value for deletion on every metadata instance of the field's type in that domain
 * and bulk-saves them. Outcomes come back as FieldDomainPropertiesResult objects built by
 * GetServiceResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.Licence;
using CalreVik.DAL.Criteria;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using NLog;
using MoreLinq;

namespace CalreVik.BLL.Services.ValueLists.FieldDomainProperties
{
    public class FieldDomainPropertiesManagementService : IFieldDomainPropertiesManagementService
    {
        private readonly IFieldDomainPropertiesService _fieldDomainPropertiesService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IFieldService _fieldService;
        private readonly IDomainService _domainService;
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly IValueListService _valueListService;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IValueListChoiceService _valueListChoiceService;
        private readonly ILicenceManagementService _licenceManagementService;

        #region Properties

        /// <summary>
        /// Refusals on protected lists are logged at Debug level, while caught exceptions are
        /// logged at Error in Save and Warn in Delete.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Ctr

        /// <summary>
        /// Only the first five dependencies and the value list service are null-checked here; the
        /// association definition, navigation context, metadata instance, choice and licence
        /// services are stored as given, so a null one fails only when a method first uses it.
        /// </summary>
        public FieldDomainPropertiesManagementService(
            IFieldDomainPropertiesService fieldDomainPropertiesService, IMetadataTypeService metadataTypeService,
            IFieldService fieldService, IDomainService domainService,
            IAssociationDefinitionService associationDefinitionService, IValueListService valueListService,
            INavigationContextManager navigationContextManager, IMetadataInstanceService metadataInstanceService,
            IValueListChoiceService valueListChoiceService, ILicenceManagementService licenceManagementService)
        {
            _fieldDomainPropertiesService = fieldDomainPropertiesService ??
                                            throw new ArgumentNullException(nameof(fieldDomainPropertiesService));
            _metadataTypeService = metadataTypeService ?? throw new ArgumentNullException(nameof(metadataTypeService));
            _fieldService = fieldService ?? throw new ArgumentNullException(nameof(fieldService));
            _domainService = domainService ?? throw new ArgumentNullException(nameof(domainService));
            _associationDefinitionService = associationDefinitionService;
            _valueListService = valueListService ?? throw new ArgumentNullException(nameof(valueListService));
            _navigationContextManager = navigationContextManager;
            _metadataInstanceService = metadataInstanceService;
            _valueListChoiceService = valueListChoiceService;
            _licenceManagementService = licenceManagementService;
        }

        #endregion

        #region Public

        /// <summary>
        /// Creates one record per domain of each field without the duplicate, conflict or
        /// default-choice checks made by the single-record overload. A protected list makes it
        /// return silently with nothing saved. A field with a null Id throws through
        /// GetValueOrThrow, and because there is no try block here, records saved by earlier
        /// iterations are not undone by this method.
        /// </summary>
        public void Save(IEnumerable<DomainsByField> domainsByFields, long valueListId)
        {
            var valueListFromDb = _valueListService.GetById(valueListId);
            if (valueListFromDb.IsProtected)
            {
                Logger.Debug("Cannot add field domain properties for protected value list");
                return;
            }

            foreach (var domainByField in domainsByFields)
            {
                foreach (var domain in domainByField.Domains)
                {
                    var fieldDomainProperties = new FieldDomainProperty(_fieldService, _metadataTypeService,
                        _domainService, _associationDefinitionService)
                    {
                        FieldId = domainByField.Field.Id.GetValueOrThrow("the field id was null"),
                        DomainId = domain.Id,
                        ValueListId = valueListId
                    };

                    _fieldDomainPropertiesService.Save(fieldDomainProperties);
                }
            }
        }

        /// <summary>
        /// The checks run in a fixed order and the first one that matches decides the outcome. A
        /// missing value list, or any exception, yields Error with no record attached.
        /// </summary>
        public FieldDomainPropertiesResult Save(long? domainId, long fieldId, long valueListId, long? id = null)
        {
            try
            {
                if (_valueListService.GetById(valueListId) == null)
                {
                    Logger.Debug($"Impossible to retrieve the value list with id {valueListId}");
                    return GetServiceResult(null, FieldDomainPropertiesResultEnum.Error);
                }

                // Exact match on list, field and domain. When domainId is null, this query and the
                // next are identical, so a null domain that already exists is reported as
                // AlreadyExist; AlreadyExistAllDomains can only be reached for a non-null
                // domainId.
                var existChoice = _fieldDomainPropertiesService.FindBy(valueListId, fieldId, domainId);
                if (existChoice != null)
                {
                    return GetServiceResult(existChoice, FieldDomainPropertiesResultEnum.AlreadyExist);
                }

                //If there is already an existing field domain properties for the same list and the same field provide a feedback
                var existingFieldDomainProperties = _fieldDomainPropertiesService.FindBy(valueListId, fieldId, null);
                if (existingFieldDomainProperties != null)
                {
                    return GetServiceResult(existingFieldDomainProperties,
                        FieldDomainPropertiesResultEnum.AlreadyExistAllDomains);
                }

                // This three-argument overload is keyed on field and domain plus a false flag. A
                // hit means another list is already linked to this field for this domain, and the
                // result returns that record.
                var existingFieldForDomainAndOtherList = _fieldDomainPropertiesService.FindBy(fieldId, domainId, false);
                if (existingFieldForDomainAndOtherList != null)
                {
                    return GetServiceResult(existingFieldForDomainAndOtherList,
                        FieldDomainPropertiesResultEnum.OtherListAlreadyAssociatedForFieldForDomain);
                }

                // The field is assumed to exist; a null here surfaces as an exception inside the
                // try and becomes Error.
                var field = _fieldService.GetById(fieldId)!;
                var valueListChoices = _valueListChoiceService.GetAllByValueListId(valueListId);

                //If the field is mandatory, check if there is at least one default choice in the list
                if (field.IsMandatory)
                {
                    // A mandatory field needs a default choice in the list. The record returned
                    // here is existChoice, which is always null at this point, so the result
                    // carries no record.
                    if (!valueListChoices.Any(v => v.IsDefault))
                        return GetServiceResult(existChoice, FieldDomainPropertiesResultEnum.NeedDefaultValueForList);
                }

                var fieldDomainProperty = new FieldDomainProperty(_fieldService, _metadataTypeService, _domainService,
                    _associationDefinitionService);

                // A freshly built record has a null Id, so the update branch below runs only when
                // an id was passed and the loaded record has an Id.
                if (id != null)
                {
                    fieldDomainProperty = _fieldDomainPropertiesService.GetById(id.Value);
                }

                // An update only reassigns domain, field and list and saves; unlike the add path,
                // it does not clear existing field values.
                if (fieldDomainProperty.Id != null)
                {
                    fieldDomainProperty.DomainId = domainId;
                    fieldDomainProperty.FieldId = fieldId;
                    fieldDomainProperty.ValueListId = valueListId;
                    _fieldDomainPropertiesService.Save(fieldDomainProperty);
                    return GetServiceResult(fieldDomainProperty, FieldDomainPropertiesResultEnum.UpdateSuccess);
                }

                fieldDomainProperty = new FieldDomainProperty(_fieldService, _metadataTypeService, _domainService,
                    _associationDefinitionService)
                {
                    DomainId = domainId,
                    FieldId = fieldId,
                    ValueListId = valueListId
                };

                // Only domain-scoped links clear existing values before saving. An all-domains
                // link (null domain) skips this step, and DeleteFieldValues would throw on a null
                // domain anyway.
                if (domainId != null)
                {
                    DeleteFieldValues(fieldDomainProperty);
                }

                _fieldDomainPropertiesService.Save(fieldDomainProperty);
                return GetServiceResult(fieldDomainProperty, FieldDomainPropertiesResultEnum.AddSuccess);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error occured while saving field domain properties");
                return GetServiceResult(null, FieldDomainPropertiesResultEnum.Error);
            }
        }

        /// <summary>
        /// Finds the exact record for list, field and domain, then delegates every rule and check
        /// to Delete by its Id.
        /// </summary>
        public FieldDomainPropertiesResult PhysicalDelete(long? domainId, long fieldId, long valueListId)
        {
            var fieldDomainProperties = _fieldDomainPropertiesService.FindBy(valueListId, fieldId, domainId);
            return Delete(fieldDomainProperties.Id);
        }


        /// <summary>
        /// Uses the two-argument lookup, which returns every record for the list and field. Because
        /// this is an iterator, each Delete runs only as the caller enumerates the result, so a
        /// result that is never enumerated deletes nothing.
        /// </summary>
        public IEnumerable<FieldDomainPropertiesResult> PhysicalDeleteForAllDomains(long fieldId, long valueListId)
        {
            var fieldDomainProperties = _fieldDomainPropertiesService.FindBy(valueListId, fieldId);
            foreach (var fieldDomainProperty in fieldDomainProperties)
            {
                yield return Delete(fieldDomainProperty.Id);
            }
        }

        /// <summary>
        /// Outcomes are NonDeletable for an all-domains record, Error for a protected list or any
        /// exception, and DeleteSuccess after clearing values and deleting. A null or zero id skips
        /// everything and returns the enum's default value. The returned result never carries the
        /// record.
        /// </summary>
        public FieldDomainPropertiesResult Delete(long? fieldDomainPropertiesId)
        {
            var fieldDomainPropertiesResult = new FieldDomainPropertiesResult();

            if (fieldDomainPropertiesId is not null and not 0)
            {
                try
                {
                    var fieldDomainPropertiesEntity =
                        _fieldDomainPropertiesService.GetById(fieldDomainPropertiesId.GetValueOrThrow(
                            $"{nameof(fieldDomainPropertiesId)} was not specified"));

                    // A record without a value list id throws here; the exception is caught below
                    // and reported as Error.
                    var valueList =
                        _valueListService.GetById(fieldDomainPropertiesEntity.ValueListId.GetValueOrThrow(
                            $"Field domain properties with id {fieldDomainPropertiesEntity.Id!.Value} has no value list"))!;

                    // All-domains links cannot be removed through this method, even on an
                    // unprotected list. A record with a null DomainId always yields NonDeletable,
                    // so PhysicalDeleteForAllDomains reports NonDeletable for such records.
                    if (fieldDomainPropertiesEntity.DomainId == null)
                    {
                        fieldDomainPropertiesResult.FieldDomainPropertiesResultEnum =
                            FieldDomainPropertiesResultEnum.NonDeletable;
                    }
                    else if (valueList.IsProtected)
                    {
                        Logger.Debug("Cannot delete field domain properties of protected list");
                        fieldDomainPropertiesResult.FieldDomainPropertiesResultEnum =
                            FieldDomainPropertiesResultEnum.Error;
                    }
                    else
                    {
                        // remove the all values that was in the field and in that case.
                        if (fieldDomainPropertiesEntity.DomainId != null)
                        {
                            DeleteFieldValues(fieldDomainPropertiesEntity);
                        }

                        // Field values are cleared before the record is physically removed.
                        _fieldDomainPropertiesService.DeletePhysical(fieldDomainPropertiesEntity);
                        fieldDomainPropertiesResult.FieldDomainPropertiesResultEnum =
                            FieldDomainPropertiesResultEnum.DeleteSuccess;
                    }
                }
                catch (Exception ex)
                {
                    fieldDomainPropertiesResult.FieldDomainPropertiesResultEnum = FieldDomainPropertiesResultEnum.Error;
                    Logger.Warn(ex,
                        $"Error while trying to delete the field domain property with the id : {fieldDomainPropertiesId}");
                }
            }

            return fieldDomainPropertiesResult;
        }

        #endregion

        #region Private

        /// <summary>
        /// Precondition: DomainId must be non-null, otherwise GetValueOrThrow throws. It queries
        /// every metadata instance of the field's metadata type in that single domain. On each
        /// instance that has an active value for the field, it marks that value for deletion under
        /// the current user id, then saves all the instances in one bulk call. The first flag
        /// passed is whether the AI search module is active.
        /// </summary>
        private void DeleteFieldValues(FieldDomainProperty fieldDomainProperty)
        {
            // Delete the values in the field
            var field = _fieldService.GetById(fieldDomainProperty.FieldId);
            var metadataCriteria = new MetadataCriteria()
            {
                MetadataTypeId = field.MetadataTypeId,
                DomainIds = fieldDomainProperty.DomainId.GetValueOrThrow().SingleItemAsEnumerable()
            };

            var metadataInstances = _metadataInstanceService.GetAllFor(metadataCriteria);

            metadataInstances.ForEach(m =>
            {
                var fieldValue = m.FieldValues.GetActiveFieldValue(field);
                // Instances without an active value for the field are left unchanged but are still
                // passed to the bulk save.
                fieldValue?.MarkForDeletion(_navigationContextManager.UserId);
            });

            _metadataInstanceService.BulkSaveList(
                metadataInstances, 
                _licenceManagementService.AiSearchModuleIsActivate(),
                false,
                true);
        }

        #endregion

        #region Service Result

        /// <summary>
        /// Pairs an outcome with the related record, which may be null.
        /// </summary>
        private FieldDomainPropertiesResult GetServiceResult(FieldDomainProperty? entity,
            FieldDomainPropertiesResultEnum resultState)
        {
            return new FieldDomainPropertiesResult
            {
                FieldDomainPropertiesResultEnum = resultState,
                FieldDomainProperty = entity
            };
        }

        #endregion
    }
}
