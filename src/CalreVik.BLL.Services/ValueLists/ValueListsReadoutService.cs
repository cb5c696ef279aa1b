/*
 * Builds read-only views of value lists by joining each list with its choices and with the
 * field/domain property rows that point at it. Each public entry point obtains value lists from
 * the value list service and passes each one to LoadValuesListEntry. That method maps the choices
 * and groups the property rows first by the field's metadata type, then by its association
 * definition. The field-based lookup tries a domain-specific property row before retrying with a
 * null domain. Several methods are lazy iterators, so their service calls run only as the caller
 * enumerates.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Logging;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Domains;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.ValueLists
{
    public class ValueListsReadoutService : IValueListsReadoutService
    {
        /// <summary>
        /// Used only to report a field/domain pair for which no value list can be found.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly IValueListService _valueListService;
        private readonly IValueListChoiceService _valueListChoiceService;
        private readonly IFieldDomainPropertiesService _fieldDomainPropertiesService;
        private readonly IDomainService _domainService;
        private readonly IFieldService _fieldService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly IAssociationDefinitionService _associationDefinitionService;

        public ValueListsReadoutService(
            IValueListService valueListService,
            IValueListChoiceService valueListChoiceService,
            IFieldDomainPropertiesService fieldDomainPropertiesService,
            IDomainService domainService,
            IFieldService fieldService,
            IMetadataTypeService metadataTypeService,
            INavigationContextManager navigationContextManager,
            IAssociationDefinitionService associationDefinitionService)
        {
            // Every dependency is required, so a missing one fails here at construction instead of
            // at first use.
            _valueListService = valueListService ?? throw new System.ArgumentNullException(nameof(valueListService));
            _valueListChoiceService = valueListChoiceService ?? throw new System.ArgumentNullException(nameof(valueListChoiceService));
            _fieldDomainPropertiesService = fieldDomainPropertiesService ?? throw new System.ArgumentNullException(nameof(fieldDomainPropertiesService));
            _domainService = domainService ?? throw new System.ArgumentNullException(nameof(domainService));
            _fieldService = fieldService ?? throw new System.ArgumentNullException(nameof(fieldService));
            _metadataTypeService = metadataTypeService ?? throw new System.ArgumentNullException(nameof(metadataTypeService));
            _navigationContextManager = navigationContextManager ?? throw new System.ArgumentNullException(nameof(navigationContextManager));
            _associationDefinitionService = associationDefinitionService ?? throw new System.ArgumentNullException(nameof(associationDefinitionService));
        }

        /// <inheritdoc />
        public IEnumerable<ValueListsEntry> GetAllValueLists()
        {
            // Because this is an iterator, GetAll runs only when enumeration starts, and each
            // entry's choices and properties are loaded as that entry is reached.
            var valueLists = _valueListService.GetAll();

            foreach (var valueList in valueLists)
                yield return LoadValuesListEntry(valueList);
        }

        /// <inheritdoc />
        public IEnumerable<(long Id, string Name)> GetAllValueListsIdAndName()
        {
            var valueLists = _valueListService.GetAll();

            foreach (var valueList in valueLists)
                yield return (valueList.Id.Value, valueList.GetLabel());
        }

        /// <inheritdoc />
        public IEnumerable<ValueListPropertiesFlatten> GetFlattenValueListProperties(long valueListId)
        {
            // The rows are materialized once, but every yielded item makes its own field lookup,
            // plus up to three more for metadata type, association definition and domain. A list
            // with 10 rows can therefore cost up to 40 lookups.
            var fieldDomainPropertiesList = _fieldDomainPropertiesService.GetAllByValueListId(valueListId).ToList();

            foreach (var fieldDomainProperty in fieldDomainPropertiesList)
            {
                var field = _fieldService.GetById(fieldDomainProperty.FieldId);
                // Optional links become null rather than calling a service with a missing id.
                var metadataType = field.MetadataTypeId.HasValue ? _metadataTypeService.GetById(field.MetadataTypeId.Value) : null;
                var associationDefinition = field.AssociationDefinitionId.HasValue ? _associationDefinitionService.GetById(field.AssociationDefinitionId.Value) : null;

                yield return new ValueListPropertiesFlatten
                {
                    Field = field,
                    Domain = fieldDomainProperty.DomainId.HasValue ? _domainService.GetById(fieldDomainProperty.DomainId.Value) : null,
                    MetadataType = metadataType,
                    AssociationDefinition = associationDefinition
                };
            }
        }

        /// <inheritdoc />
        public ValueListsEntry GetValuesListFor(long? domainId, long fieldId, ILanguage language = null)
        {
            // Try to find a definition specific for de domain
            var valueListId = _fieldDomainPropertiesService.FindBy(fieldId, domainId, true)?.ValueListId;

            // If not, find the first one with any domain (if several, just take the first one).
            valueListId = valueListId ?? _fieldDomainPropertiesService.FindBy(fieldId, null, true)?.ValueListId;

            // Both lookups found nothing. Null is returned instead of throwing, so callers must
            // check for it.
            if (valueListId == null)
            {
                Logger.Error($"No values list found in database. Field id : {fieldId}, domain id : {domainId}");
                return null;
            }

            var valueList = _valueListService.GetById(valueListId.Value);

            return LoadValuesListEntry(valueList, language);
        }

        /// <inheritdoc />
        public ValueListsEntry GetValuesListForActiveDomain(long fieldId)
        {
            // No language is passed, so the entry is named through the parameterless GetLabel
            // path. ActiveDomain is dereferenced without a null check.
            return GetValuesListFor(_navigationContextManager.ActiveDomain.Id, fieldId);
        }

        /// <summary>
        /// Assembles one entry from a value list. Choices and property groups are looked up by the
        /// list's id, and the label language is selected from the optional target language.
        /// </summary>
        private ValueListsEntry LoadValuesListEntry(ValueList valueList, ILanguage targetLanguage = null)
        {
            var valueListId = valueList.Id.GetValueOrThrow("Value list id was null");
            // Materialized so the choices are read once; MapToListChoices then projects over this
            // in-memory list.
            var valueListChoices = _valueListChoiceService.GetAllByValueListId(valueListId).ToList();

            var valuesListEntry = new ValueListsEntry
            {
                Id = valueList.Id.Value,
                MaxSelectionCount = valueList.MaxSelectionCount,
                InternalName = valueList.InternalName,
                Name = targetLanguage != null ? valueList.GetLabel(targetLanguage) : valueList.GetLabel(),
                Description = valueList.GetDescription(targetLanguage),
                ListChoices = MapToListChoices(valueListChoices),
                ValueListProperties = GetValueListProperties(valueListId).ToList(),
                UserCanAddValues = valueList.UserCanAddValues,
                AlphabeticalSort = valueList.AlphabeticalSort,
                IsPictureList = valueList.IsPictureList
            };

            return valuesListEntry;
        }

        /// <summary>
        /// Choices map one to one and keep source order. DisplayOrder is copied but not applied, so
        /// any sorting is left to consumers. Names always come from the parameterless GetLabel.
        /// </summary>
        private IEnumerable<ListChoice> MapToListChoices(IEnumerable<ValueListChoice> valueListChoices)
        {
            return valueListChoices.Select(valueListChoice =>
                new ListChoice
                {
                    Id = valueListChoice.Id,
                    InternalName = valueListChoice.InternalName,
                    Name = valueListChoice.GetLabel(),
                    IsDefault = valueListChoice.IsDefault,
                    DisplayOrder = valueListChoice.DisplayOrder,
                    PictureKey = valueListChoice.PictureKey,
                    PicturePath = valueListChoice.PicturePath
                }
            );
        }

        private IEnumerable<ValueListProperties> GetValueListProperties(long valueListId)
        {
            var fieldDomainProperties = _fieldDomainPropertiesService.GetAllByValueListId(valueListId).ToList();
            // A field with no metadata type gets key -1, and the Where then drops it. For example,
            // rows for fields A (type 5), B (type 5) and C (none) give a single group, key 5,
            // holding A and B. Every row triggers a field lookup here, and again in the
            // association grouping below.
            var groupedBydMetadataType = fieldDomainProperties.GroupBy(fd => _fieldService.GetById(fd.FieldId).MetadataTypeId.GetValueOrDefault(-1))
                                                              .Where(f => f.Key != -1);

            foreach (var metadataType in groupedBydMetadataType)
            {
                long metadataId = metadataType.Key;
                var metadataData = _metadataTypeService.GetById(metadataId);

                yield return new ValueListProperties
                {
                    MetadataType = metadataData,
                    DomainsByField = GetDomainsByField(metadataType.ToList())
                };

            }

            // All metadata groups are yielded before any association groups. A field with both a
            // metadata type and an association definition shows up in one group of each kind.
            var groupedBydAssociationDefinition = fieldDomainProperties.GroupBy(fd => _fieldService.GetById(fd.FieldId).AssociationDefinitionId.GetValueOrDefault(-1))
                                                                       .Where(f => f.Key != -1);

            foreach (var association in groupedBydAssociationDefinition)
            {
                long associationId = association.Key;
                var associationData = _associationDefinitionService.GetById(associationId);

                yield return new ValueListProperties
                {
                    AssociationDefinition = associationData,
                    DomainsByField = GetDomainsByField(association.ToList())
                };
            }
        }

        /// <summary>
        /// For each row in the group, the field is fetched and paired with the DomainId of every
        /// row in the group that shares its field id. A null DomainId becomes a null entry in
        /// Domains. Domains stays a deferred query, so its domain lookups run again on each
        /// enumeration.
        /// </summary>
        private IEnumerable<DomainsByField> GetDomainsByField(IList<FieldDomainProperty> fieldDomainProperty)
        {
            return fieldDomainProperty.Select(f => _fieldService.GetById(f.FieldId))
                                      .Select(field => new
                                      {
                                          field,
                                          domainsId = fieldDomainProperty.Where(f => f.FieldId == field.Id)
                                                                         .Select(f => f.DomainId)
                                      })
                                      .Select(a => new
                                      {
                                          adm = a,
                                          domains = a.domainsId.Select(d => d != null ? _domainService.GetById(d.Value) : null)
                                      })
                                      .Select(adm => new DomainsByField
                                      {
                                          Domains = adm.domains,
                                          Field = adm.adm.field
                                      });
        }
    }
}
