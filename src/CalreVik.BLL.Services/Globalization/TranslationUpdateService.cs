/*
 * Creates, updates and deletes translation labels for entities and for keyed elements,
 * coordinating the group, item, label, type and language services. An entity's translations hang
 * off a group found by its group key and an item found by its id. When the item is missing, it is
 * created together with a default-language label before the requested language's label is written.
 * Keyed-element updates look up an existing group and item by name and never create them. Both
 * update paths save a label only when GetModifyLabelType reports changes, and deletion removes
 * labels before their item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Globalization.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.Extensions;
using NLog;

namespace CalreVik.BLL.Services.Globalization
{
    public class TranslationUpdateService : ITranslationUpdateService
    {
        private readonly ITranslationService _translationService;
        private readonly ITranslationLabelService _translationLabelService;
        private readonly ITranslationItemService _translationItemService;
        private readonly ITranslationGroupService _translationGroupService;
        private readonly ITranslationTypeService _translationTypeService;
        private readonly ITranslationContext _translationContext;
        private readonly ILanguageService _languageService;

        private static readonly ILogger Logger = LogManager.GetLogger("TranslationSystem");

        public TranslationUpdateService(
            ITranslationService translationService,
            ITranslationLabelService translationLabelService,
            ITranslationItemService translationItemService,
            ITranslationGroupService translationGroupService,
            ITranslationTypeService translationTypeService,
            ITranslationContext translationContext,
            ILanguageService languageService)
        {
            _translationService = translationService;
            _translationLabelService = translationLabelService;
            _translationItemService = translationItemService;
            _translationGroupService = translationGroupService;
            _translationTypeService = translationTypeService;
            _translationContext = translationContext;
            _languageService = languageService;
        }

        public void AddOrUpdateTranslation(
            ITranslatableEntity entity, 
            string name, 
            string description = null,
            IUserInfos user = null, 
            ILanguage language = null)
        {
            // Packs name and description into a value holder and keeps existing values wherever
            // the new ones are null. The result of the update is discarded.
            TranslationLabelValueHolder values = new TranslationLabelValueHolder()
            {
                Description = description,
                MainLabel = name
            };
            UpdateEntityTranslation(entity, values, user, language, true);            
        }

        public TranslationLabelResult UpdateEntityTranslation(
            ITranslatableEntity entity, 
            ITranslationValues values,
            IUserInfos user = null, 
            ILanguage language = null,
            bool preserveExistingIfNewNull = true)
        {
            // A null language means the current translation context language.
            ILanguage targetLanguage = (language == null) ? _translationContext.GetTranslationLanguage() : language;
            // The entity and the language must already have ids, because both are used as lookup
            // keys. Each check throws ArgumentNullException, even when the object exists but has
            // no id.
            if (entity == null || !entity.Id.HasValue)
            {
                throw new ArgumentNullException(nameof(entity), "Unable to create/update translations on non existing entities");
            }
            if (targetLanguage == null || !targetLanguage.Id.HasValue)
            {
                throw new ArgumentNullException(nameof(targetLanguage), "Language must be specified");
            }
            if (values == null)
            {
                throw new ArgumentNullException(nameof(values), "Translation values must be supplied");
            }

            TranslationLabelResult res = new TranslationLabelResult();

            long entityId = entity.Id.Value;
            TranslationType entityTranslationType = _translationTypeService.GetEntitiesType();

            string key = entity.TranslationGroupKey;
            // Groups are looked up under the entities translation type and are never created here,
            // so a missing group throws a plain Exception.
            TranslationGroup group = _translationGroupService.GetByTypeAndName(entityTranslationType, key);
            if (group == null)
            {
                throw new Exception("Translation groups must exist to create or update translations on entities. Group : " + entity.TranslationGroupKey);
            }
            TranslationItem item = _translationItemService.GetByEntityIdAndGroup(group, entityId);

            // Example: entity 12, target French, default English, and no item yet. The call
            // recurses with English; there the item is still null but the languages match, so a
            // new item is created and saved and an English label is written from the same values.
            // Back here the item is re-read and the French label is added, so both languages start
            // with the same text.
            if (item == null)
            {
                ILanguage defaultLanguage = _languageService.GetDefaultLanguage();
                // Compares the nullable ids. The default-language branch is what stops the
                // recursion.
                if (defaultLanguage.Id != targetLanguage.Id)
                {
                    UpdateEntityTranslation(entity, values, user, defaultLanguage, preserveExistingIfNewNull);
                    item = _translationItemService.GetByEntityIdAndGroup(group, entityId);
                }
                else
                {
                    item = new TranslationItem(group, entityId, "Generated by translation update system", true);
                    _translationItemService.Save(item);                    
                }                                
            }

            TranslationLabel label = null;
            if (!item.IsNew) //No label is attached when item is new (we save it and skip this step), 
            {
                label = _translationService.SearchExactTranslation(item, targetLanguage);
            }
            // A fresh label for the target language is built when none was found or the item is
            // new; it is saved below only if the values differ.
            if (label == null) //No matching label found for this language
            {
                label = new TranslationLabel(_languageService, item, targetLanguage.Id.GetValueOrThrow());                
            }

            //from here we can't rely on "isNew" because label is created even if it's never attached through child collection to "item"
            //     (this lead to Unable to insert same objects multiple times on different labels)                
            //https://support.microsoft.com/en-us/kb/2736396
            var changeLabels = label.GetModifyLabelType(values, preserveExistingIfNewNull);
            // With no changes, the label is neither modified nor saved, and the result reports
            // AlreadyExist without TranslationLabel or ChangeLabels being set.
            if (changeLabels.Any())
            {
                // Values are applied with the same preserve flag used to compute the changes, so
                // the saved label matches the reported changes.
                label.SetTranslationValues(values, preserveExistingIfNewNull);
                _translationLabelService.Save(label, user);
                Logger.Debug("Updated translation label " + label.Id + " related to entity " + entity.PrintableIdentifier);
                res.TranslationResultEnum = TranslationResultEnum.UpdateSuccess;
                res.TranslationLabel = label;
                res.ChangeLabels = changeLabels;
            }
            else
            {
                res.TranslationResultEnum = TranslationResultEnum.AlreadyExist;
            }

            return res;
        }

        /// <summary>
        /// Keyed-element counterpart of UpdateEntityTranslation. The group and item must already
        /// exist under the keyed-elements type and are found by name, with no default-language
        /// fallback.
        /// </summary>
        public TranslationLabelResult AddOrUpdateKeyedElementTranslation(
            string groupKey,
            string itemKey,
            ITranslationValues values,
            IUserInfos user = null,
            ILanguage language = null,
            bool preserveExistingIfNewNull = true)
        {
            ILanguage targetLanguage = (language == null) ? _translationContext.GetTranslationLanguage() : language;
            if (targetLanguage == null || !targetLanguage.Id.HasValue)
            {
                throw new ArgumentNullException(nameof(targetLanguage), "Language must be specified");
            }
            if (values == null)
            {
                throw new ArgumentNullException(nameof(values), "Translation values must be supplied");
            }

            TranslationLabelResult res = new TranslationLabelResult();

            TranslationType entityTranslationType = _translationTypeService.GetKeyedElementsType();

            TranslationGroup group = _translationGroupService.GetByTypeAndName(entityTranslationType, groupKey);
            if (group == null)
            {
                // A missing group or item throws ArgumentNullException here, whereas the entity
                // path creates a missing item.
                throw new ArgumentNullException(nameof(@group), "Translation group not found");
            }

            TranslationItem item = _translationItemService.GetByNameAndGroup(group, itemKey);
            if (item == null)
            {
                throw new ArgumentNullException(nameof(values), "Translation item not found");
            }
            
            TranslationLabel label = null;
            if (!item.IsNew) //No label is attached when item is new (we save it and skip this step), 
            {
                label = _translationService.SearchExactTranslation(item, targetLanguage);
            }
            if (label == null) //No matching label found for this language
            {
                label = new TranslationLabel(_languageService, item, targetLanguage.Id.GetValueOrThrow());
            }

            //from here we can't rely on "isNew" because label is created even if it's never attached through child collection to "item"
            //     (this lead to Unable to insert same objects multiple times on different labels)                
            //https://support.microsoft.com/en-us/kb/2736396
            var changeLabels = label.GetModifyLabelType(values, preserveExistingIfNewNull);
            // Same change test and save as the entity path, without the debug log.
            if (changeLabels.Any())
            {
                label.SetTranslationValues(values, preserveExistingIfNewNull);
                _translationLabelService.Save(label, user);
                res.TranslationResultEnum = TranslationResultEnum.UpdateSuccess;
                res.TranslationLabel = label;
                res.ChangeLabels = changeLabels;
            }
            else
            {
                res.TranslationResultEnum = TranslationResultEnum.AlreadyExist;
            }

            return res;
        }

        public void DeleteEntityTranslation(ITranslatableEntity entity, IUserInfos user = null)
        {
            // An entity without an id only logs a warning and returns.
            if (entity == null || !entity.Id.HasValue)
            {
                Logger.Warn("Unable to delete translations on non existing entities");
                return;
            }

            try
            {
                TranslationType entityTranslationType = _translationTypeService.GetEntitiesType();

                string key = entity.TranslationGroupKey;
                long id = entity.Id.Value;

                TranslationGroup group = _translationGroupService.GetByTypeAndName(entityTranslationType, key);
                // The item lookup runs even when the group lookup returned null; any exception
                // from these calls is caught below.
                TranslationItem item = _translationItemService.GetByEntityIdAndGroup(group, id);
                if (item != null)
                {
                    // The labels are materialized once, so the count that is logged and the list
                    // that is deleted are the same.
                    List<TranslationLabel> labels = _translationLabelService.GetAllForItem(item).ToList();
                    if (labels.Any())
                    {
                        Logger.Debug("Deleting " + labels.Count + " label(s) related to entity " + entity.PrintableIdentifier);
                        // Labels are removed before the item they belong to.
                        _translationLabelService.DeleteListPhysical(labels, user);
                    }
                    Logger.Debug("Deleting item " + item.PrintableIdentifier + " related to entity " + entity.PrintableIdentifier);
                    _translationItemService.DeletePhysical(item);
                }
            }
            catch (Exception ex)
            {
                // Every failure is logged as a warning and swallowed, so callers cannot tell
                // whether the delete happened.
                Logger.Warn(ex, "Unable to perform translation delete for entity " + entity.PrintableIdentifier);
            }
        }
    }
}
