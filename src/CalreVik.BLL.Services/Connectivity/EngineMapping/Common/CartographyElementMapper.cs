/*
 * Turns a cartography element into a field-value collection for a given metadata type, and lets
 * derived mappers add their own fields through the abstract MapToFieldValueCollection. SetContext
 * must be called first: it stores the acting user and sets the factory's language and user
 * context. MapToFieldValueCollectionBase throws until that has happened. It then writes DomainId,
 * Name, an optional tool-technology value and Description. Each value goes through the same path:
 * look up the field by name, build the value with the factory, stamp it with the schedule
 * execution id, and add or update it in the collection. GetTechnologyValueListChoiceId turns a
 * technology enum into a value-list choice id, or null.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Connectivity.Models.Cartography.Constants;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Framework.Helpers;
using System;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common
{
    public abstract class CartographyElementMapper : ICartographyElementMapper
    {
        protected readonly FieldValueFactory FieldValueFactory;
        private readonly IFieldService _fieldService;
        private readonly ILanguage _defaultLanguage;
        /// <summary>
        /// Not readonly: this stays null until SetContext assigns it, and the base mapping throws
        /// while it is null.
        /// </summary>
        private IUserInfos _actingUser;
        private readonly IValueListService _valueListService;
        private readonly IValueListChoiceService _valueListChoiceService;
        public abstract Core.Collections.Fields.FieldValueCollection MapToFieldValueCollection(ICartographyElement cartographyElement, MetadataType metadataType, long? domainId, long? scheduleExecutionId,long? technologyValueListChoiceId, Field toolTechnologyField);

        protected CartographyElementMapper(IFieldService fieldService, ILanguageService languageService, IValueListService valueListService, IValueListChoiceService valueListChoiceService)
        {
            _fieldService = fieldService;
            // The default language is resolved once at construction and reused by every later
            // SetContext call.
            _defaultLanguage = languageService.GetDefaultLanguage();
            FieldValueFactory = new FieldValueFactory(_fieldService);
            _valueListService = valueListService;
            _valueListChoiceService = valueListChoiceService;
        }

        protected Core.Collections.Fields.FieldValueCollection MapToFieldValueCollectionBase(ICartographyElement cartographyElement, MetadataType metadataType, long? domainId, long? scheduleExecutionId,long? technologyValueListChoiceId, Field toolTechnologyField)
        {
            // Enforces call order, so SetContext must have run on this instance before any
            // mapping.
            if (_actingUser == null)
                throw new ArgumentNullException(nameof(_actingUser), @"Call SetContext before calling this method");
            if (FieldValueFactory == null)
                throw new ArgumentNullException(nameof(FieldValueFactory), @"Call SetContext before calling this method");



            // The domain is mandatory because its value is written as the DomainId field just
            // below.
            if (!domainId.HasValue)
                throw new ArgumentNullException(nameof(domainId));

            var fieldValueCollection = new Core.Collections.Fields.FieldValueCollection(_fieldService, metadataType);
            GenerateFieldValueInCollection(metadataType, "DomainId", fieldValueCollection, scheduleExecutionId, domainId.Value);
            GenerateFieldValueInCollection(metadataType, "Name", fieldValueCollection, scheduleExecutionId, cartographyElement.Name);
            // The tool-technology value is written only when both the choice id and the field are
            // supplied. Its value is the id in brackets, so choice id 42 is stored as the text
            // "[42]".
            if (technologyValueListChoiceId.HasValue && toolTechnologyField != null)
            {
                GenerateFieldValueInCollection(toolTechnologyField, metadataType, fieldValueCollection, scheduleExecutionId, $"[{technologyValueListChoiceId}]");
            }
            GenerateFieldValueInCollection(metadataType, "Description", fieldValueCollection, scheduleExecutionId, cartographyElement.Description);
            return fieldValueCollection;
        }

        /// <summary>
        /// Updates the user and the factory context together, so calling it again switches the user
        /// for all later mappings on this instance.
        /// </summary>
        public void SetContext(IUserInfos actingUser)
        {
            _actingUser = actingUser;
            FieldValueFactory.SetContext(_defaultLanguage, actingUser);
        }

        /// <summary>
        /// Resolves the field by name for the metadata type, then delegates to the overload below.
        /// </summary>
        private void GenerateFieldValueInCollection(MetadataType metadataType, string fieldName,
            Core.Collections.Fields.FieldValueCollection fieldValueCollection, long? scheduleExecutionId, object value)
        {
            var fieldInstance = _fieldService.GetFieldByName(fieldName, metadataType);
            GenerateFieldValueInCollection(fieldInstance, metadataType, fieldValueCollection, scheduleExecutionId, value);
        }

        private void GenerateFieldValueInCollection(Field field, MetadataType metadataType,
            Core.Collections.Fields.FieldValueCollection fieldValueCollection, long? scheduleExecutionId, object value)
        {
            var fieldValue = FieldValueFactory.Create(metadataType, field, value);
            // Every generated value carries the schedule execution id, which may be null.
            fieldValue.ScheduleExecutionId = scheduleExecutionId;
            fieldValueCollection.AddOrUpdate(fieldValue);
        }

        protected long? GetTechnologyValueListChoiceId(TechnologyEnum scheduleTechnologyKey)
        {
            ValueListChoice technologyValueListChoice = null;

            // A null or empty enum name skips both lookups, and the method returns null.
            var scheduleToolTechnologyValue = EnumTools.GetName(scheduleTechnologyKey);
            if (!string.IsNullOrEmpty(scheduleToolTechnologyValue))
            {
                var technologyValueList = _valueListService.GetByName(Contracts.Constants.ValueLists.ValueListsKeys.TechnologyInternal);
                // The choice is looked up by the enum name within the technology list. Calling
                // .Value requires that list's Id to be set, and a missing choice makes the method
                // return null.
                technologyValueListChoice = _valueListChoiceService.GetByName(scheduleToolTechnologyValue, technologyValueList.Id.Value);
            }
            return technologyValueListChoice?.Id;
        }
    }
}
