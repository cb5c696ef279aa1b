/*
 * Creates or updates the translated text attached to a help entry. Save rewrites the main label of
 * an existing complement through the translation update service. When no complement id is given,
 * or none is found, it instead builds a new complement, saves it and registers its translation.
 * Every path, including any exception, ends in GetServiceResult, which wraps the complement and a
 * status for serialization.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Help;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Help;
using CalreVik.BLL.Services.Globalization;
using NLog;
using System;

namespace CalreVik.BLL.Services.Help
{

    public class HelpManagementService : IHelpManagementService
    {
        #region Private members
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly IHelpService _helpService;
        private readonly IHelpComplementService _helpComplementService;
        private readonly ITranslationUpdateService _translationUpdateService;
        #endregion Private members

        /// <summary>
        /// Logger
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        #region Constructors
        public HelpManagementService(IEntityTranslationProvider entityTranslationProvider,
                                   IHelpService helpService,
                                   IHelpComplementService helpComplementService,
                                   ITranslationUpdateService translationUpdateService)
        {
            _entityTranslationProvider = entityTranslationProvider;
            _helpService = helpService;
            _helpComplementService = helpComplementService;
            _translationUpdateService = translationUpdateService;
        }
        #endregion Constructors


        public HelpManagementResult Save(long helpId, string helpComplementText, long? helpComplementId)
        {
            try
            {
                // A null text becomes empty, so neither a new complement nor an updated label is
                // ever given null.
                helpComplementText ??= string.Empty;
                if (helpComplementId != null)
                {
                    var helpComplement = _helpComplementService.GetById(helpComplementId.Value, false, false);
                    // An unknown id does not fail; control falls through to creating a new
                    // complement under helpId.
                    if (helpComplement != null)
                    {
                        var complementTranslation = new TranslationLabelValueHolder
                        {
                            Description = null,
                            MainLabel = helpComplementText
                        };
                        var result = _translationUpdateService.UpdateEntityTranslation(helpComplement, complementTranslation);
                        // On a duplicate translation, AlreadyExists is returned without saving the
                        // complement.
                        if (result.TranslationResultEnum == TranslationResultEnum.AlreadyExist)
                        {
                            return GetServiceResult(helpComplement, HelpManagementResultEnum.AlreadyExists);
                        }
                        _helpComplementService.Save(helpComplement);
                        return GetServiceResult(helpComplement, HelpManagementResultEnum.UpdateSuccess);
                    }
                }
                var newHelpComplement = CreateHelpComplement(helpComplementText, helpId);
                return GetServiceResult(newHelpComplement, HelpManagementResultEnum.AddSuccess);
            }
            catch (Exception e)
            {
                // Any exception, including one from creation, is logged and turned into an Error
                // result with no complement and a null label name.
                Logger.Error(e, $"Error occured while saving help complement for help with id {helpId}");
                return GetServiceResult(null, HelpManagementResultEnum.Error);
            }
        }


        private HelpComplement CreateHelpComplement(string helpComplementText, long helpId)
        {
            var helpComplement = new HelpComplement(_entityTranslationProvider)
            {
                DefaultComplement = helpComplementText,

                HelpId = helpId
            };
            // The complement is saved before its translation is added, so if
            // AddOrUpdateTranslation throws, Save reports Error even though the complement was
            // already saved.
            _helpComplementService.Save(helpComplement);

            _translationUpdateService.AddOrUpdateTranslation(helpComplement, helpComplementText);
            return helpComplement;
        }

        /// <summary>
        /// LabelName comes from the entity's label and falls back to labelName only when the entity
        /// or its label is null. The callers here never pass labelName, so an Error result has a
        /// null name.
        /// </summary>
        private HelpManagementResult GetServiceResult(HelpComplement entity, HelpManagementResultEnum resultState, string labelName = null) =>
                    new HelpManagementResult()
                    {
                        LabelDescription = null,
                        LabelName = entity?.GetLabel() ?? labelName,
                        HelpManagementResultEnum = resultState,
                        HelpComplement = entity
                    };
    }
}
