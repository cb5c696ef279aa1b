/*
 * Creates, updates and marks synonyms for deletion. After each successful save or delete it pushes
 * all non-deleted synonym values to the AI search service, but only when the AI search licence
 * module is available. Save trims the incoming names and stops with AlreadyExist when Exists
 * matches the name and id. Otherwise it stamps the creation or update user from the navigation
 * context, saves, republishes the synonyms and updates translation labels. Both operations report
 * their outcome through a SynonymManagementResult and log failures as warnings.
 */
using System;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.AISearch;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization;
using CalreVik.BLL.Services.Licence;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Framework.DAL.AISearch;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using NLog;
using ILogger = NLog.ILogger;

namespace CalreVik.BLL.Services.Synonyms
{
    public class SynonymManagementService : ISynonymManagementService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IAiSearchService _aiSearchService;
        private readonly ISynonymService _synonymService;
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly ITranslationUpdateService _translationUpdateService;
        private readonly ILicenceManagementService _licenceManagementService;

        public SynonymManagementService(IAiSearchService aiSearchService
                                        , ISynonymService synonymService
                                        , IEntityTranslationProvider entityTranslationProvider
                                        , INavigationContextManager navigationContextManager
                                        , ITranslationUpdateService translationUpdateService
                                        , ILicenceManagementService licenceManagementService)
        {
            _aiSearchService = aiSearchService;
            _synonymService = synonymService;
            _entityTranslationProvider = entityTranslationProvider;
            _navigationContextManager = navigationContextManager;
            _translationUpdateService = translationUpdateService;
            _licenceManagementService = licenceManagementService;
        }

        public SynonymManagementResult Save(Synonym synonymModel)
        {
            var result = new SynonymManagementResult();

            // This runs before the try, so a null synonymModel throws to the caller here instead
            // of becoming an error result.
            synonymModel.SetInternalFields(synonymModel.InternalName.SafeTrim(), synonymModel.InternalDescription.SafeTrim());
            try
            {
                Synonym synonym;

                // A null Id means creation: a new Synonym is built with the translation provider.
                // Otherwise the stored synonym is loaded and its internal fields are overwritten.
                if (synonymModel.Id == null)
                {
                    synonym = new Synonym(_entityTranslationProvider);
                    synonym.SetInternalFields(synonymModel.InternalName, synonymModel.InternalDescription);
                    result.SynonymManagementResultEnum = SynonymManagementResultEnum.AddSuccess;
                    result.SynonymName = synonym.InternalName;
                }
                else
                {
                    synonym = _synonymService.GetById(synonymModel.Id.GetValueOrThrow());
                    synonym.SetInternalFields(synonymModel.InternalName, synonymModel.InternalDescription);
                    result.SynonymManagementResultEnum = SynonymManagementResultEnum.UpdateSuccess;
                    result.SynonymName = synonym.GetLabel();
                    result.SynonymId = synonym.Id;
                }

                // For a new synonym the Id passed here is null. On a match the method returns
                // without saving or touching AI search, and the result may still hold SynonymName
                // and, for an update, SynonymId.
                if (_synonymService.Exists(synonym.InternalName, synonym.Id))
                {
                    result.SynonymManagementResultEnum = SynonymManagementResultEnum.AlreadyExist;
                    return result;
                }

                synonym.Applied = synonymModel.Applied;
                synonym.DisplayOrder = synonymModel.DisplayOrder;
                synonym.Values = synonymModel.Values;
                // IsNew decides the stamps: a new synonym gets the current user as creator and no
                // updater. An existing synonym keeps its creator and gets the current user as
                // updater.
                synonym.CreationUserId = synonym.IsNew ? _navigationContextManager.UserId : synonym.CreationUserId;
                synonym.UpdateUserId = !synonym.IsNew ? _navigationContextManager.UserId : null;

                _synonymService.Save(synonym);
                result.SynonymId = synonym.Id;

                // Runs after Save so the republished map includes this change. An exception here
                // or in the translation update is caught below and reported as AddError or
                // UpdateError, even though the save has already run.
                ApplySynonymsOnAISearch();

                var cultureLabelHolder = new TranslationLabelValueHolder
                {
                    Description = synonymModel.InternalDescription,
                    MainLabel = synonymModel.InternalName
                };
                _translationUpdateService.UpdateEntityTranslation(synonym, cultureLabelHolder, null, null, true);
                // Re-read after the translation update so the result carries the updated label.
                result.SynonymName = synonym.GetLabel();
            }
            catch (Exception e)
            {
                result.SynonymManagementResultEnum = synonymModel.Id == null ? SynonymManagementResultEnum.AddError : SynonymManagementResultEnum.UpdateError;
                Logger.Warn(e, $"Error while trying to create or update the synonym with id : { synonymModel.Id }");
            }

            return result;
        }

        public SynonymManagementResult SynonymDelete(long synonymId, long userId)
        {
            var result = new SynonymManagementResult();

            try
            {
                // Any exception from the load onwards yields DeleteError. The result's name and id
                // are filled only once the synonym is loaded.
                var synonym = _synonymService.GetById(synonymId);
                result.SynonymName = synonym.GetLabel();
                result.SynonymId = synonym.Id;

                synonym.MarkForDeletion(userId);

                _synonymService.Save(synonym);
                ApplySynonymsOnAISearch();

                result.SynonymManagementResultEnum = SynonymManagementResultEnum.DeleteSuccess;
            }
            catch (Exception e)
            {
                result.SynonymManagementResultEnum = SynonymManagementResultEnum.DeleteError;
                Logger.Warn(e, $"Error while trying to delete the synonym with the id : { synonymId }");
            }

            return result;
        }

        /// <summary>
        /// Update the synonyms in aisearch synonym manager
        /// </summary>
        private void ApplySynonymsOnAISearch()
        {
            // Without the module nothing is sent to AI search, though the synonym itself has still
            // been saved or marked.
            if (_licenceManagementService.IsModuleAvailable(LicenceModuleCode.AISEARCH))
            {
                var synonymsValues = _synonymService
                                     .GetAllNonDeleted()
                                     .Select(s => s.Values);
                // Each synonym's Values becomes one line of the map. For example, "car,auto" and
                // "big,large" give "car,auto\nbig,large". The whole map is sent each time, not
                // just the changed entry.
                var synonyms = String.Join("\n", synonymsValues);
                _aiSearchService.SetSynonymsMap(synonyms);
            }
        }
    }
}
