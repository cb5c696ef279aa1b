/*
 * Recycle bin delete type whose display label and description come from an injected translation
 * provider under the Entities.DeleteTypes group. The label is resolved on first request and then
 * kept on the instance.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using NLog;
using System;
using System.Diagnostics;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Core.Entities.RecycleBin
{
    /// <summary>
    /// Represents the DeleteType entity
    /// Each field is a property.
    /// </summary>
    [DebuggerDisplay("{PrintableIdentifier}")]
    public  class DeleteType : IIdentifiable, ITranslatableEntity
    {
        #region Properties
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IEntityTranslationProvider _entityTranslationProvider;
        /// <summary>
        /// Holds the first non-null label obtained from the provider; null means it has not been
        /// resolved yet.
        /// </summary>
        private string? _deleteTypeLabel;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteType"/> class
        /// </summary>
        public DeleteType(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }

        public long? Id { get; set; }

        /// <summary>
        /// Gets and/or sets the DeleteType InternalName
        /// 
        /// </summary>
        public string? InternalName { get; set; }
        public string PrintableIdentifier => "DeleteType:" + Id.SafeToString("null");
        #endregion

        #region GetLabel
        public bool IsNew => !Id.HasValue;
        public string? TranslationGroupKey => "Entities.DeleteTypes";

        public virtual string? GetLabel(ILanguage? language = null)
        {
            try
            {
                // The provider is only asked while the stored value is null, so a null answer is
                // retried on the next call and a non-null one is reused.
                _deleteTypeLabel ??=
                    _entityTranslationProvider.GetLabel(this, InternalName, language);
                return _deleteTypeLabel;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, $"Unable to resolve translation for {PrintableIdentifier}");
                // Any provider failure is logged as a warning and replaced by this fixed text, so
                // callers of GetLabel do not see the exception.
                return "Internal error while resolving translation";
            }
        }

        public virtual string GetDescription()
        {
            // Unlike GetLabel, this is neither stored nor wrapped in a try block, so provider
            // exceptions reach the caller.
            return  _entityTranslationProvider.GetLabel(this, TranslationLabelTypes.Description, string.Empty);

        }
        #endregion
    }
}
