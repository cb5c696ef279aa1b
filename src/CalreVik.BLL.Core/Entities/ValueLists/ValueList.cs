/*
 * Defines a list of selectable values with display, sorting and selection options. It supports
 * soft deletion through a delete time and user set when marked, and resolves its translated label
 * and description through an injected provider. Validation yields no errors. A translation failure
 * is logged and turned into a fixed message instead of being thrown.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.ValueLists
{
    [DebuggerDisplay("ValueList Id={Id}")]
    public class ValueList : IIdentifiable, IValidatable, ILogicalDelete,ITranslatableEntity
    {
        #region private variables

        /// <summary>
        /// A single static NLog logger for the class, used only by the two translation methods when
        /// a lookup throws.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IEntityTranslationProvider _entityTranslationProvider;
        #endregion
        #region Public properties

        #endregion
        public ValueList(IEntityTranslationProvider entityTranslationProvider)
        {
            // The provider is required because GetLabel and GetDescription call it without null
            // checks.
            _entityTranslationProvider = entityTranslationProvider ?? throw new ArgumentNullException(nameof(entityTranslationProvider));

        }
        public bool IsNew => (Id == null);
        public string PrintableIdentifier => "ValueList:" + (Id.SafeToString("null"));
        public long? Id { get; set; }
        public long? ValueListChoiceParentId { get; set; }
        public string InternalName { get; set; }
        public bool UserCanAddValues { get; set; }
        public string InternalDescription { get; set; }
        public int? DisplayOrder { get; set; }
        public int? MaxSelectionCount { get; set; }
        public bool AlphabeticalSort { get; set; } = true;
        public bool IsProtected { get; set; }
        public bool IsPictureList { get; set; }
        public DateTime? CreationTime { get; internal set; }
        public long? CreationUserId { get; internal set; }
        public DateTime? DeleteTime { get; internal set; }
        public long? DeleteUserId { get; internal set; }
        public bool DeleteAtNextSave { get; internal set; }
        /// <summary>
        /// Derived only from DeleteTime, so MarkForDeletion makes IsDeleted true at once, before
        /// any save.
        /// </summary>
        public bool IsDeleted => (DeleteTime.HasValue);

        public void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
        {
            // Checks run in order. A deletion id throws NotImplementedException. An entity already
            // marked returns silently, so a second call never reaches the already-deleted check.
            // Protected, already deleted and unsaved entities then throw
            // InvalidOperationException. Example: a stored, unprotected list with Id 5 gets
            // DeleteTime set to the current UTC time, the given user id (which may be null), and
            // DeleteAtNextSave true.
            if (deletionId != null)
                throw new NotImplementedException("The ValueList entity does not support deletions");
            if (DeleteAtNextSave)
                return;

            if (IsProtected)
                throw new InvalidOperationException("ValueList with Id " + this.Id + " : unable to delete a protected entity");
            if (IsDeleted)
                throw new InvalidOperationException("ValueList with Id " + this.Id + " : unable to delete an entity already deleted");
            if (IsNew)
                throw new InvalidOperationException("ValueList : unable to delete an entity with PK = null");

            DeleteTime = DateTime.UtcNow;
            DeleteUserId = deleteUserId;
            DeleteAtNextSave = true;
        }

        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
                throw new NullReferenceException("modelAnomalyFactory");


            // Produces no errors, so IsValid is true for any list.
            yield break;
        }

        public bool IsValid()
        {
            IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
            return !(Validate(factory).Any());
        }

        public string TranslationGroupKey => "Entities.ValueLists";
        public string GetLabel(ILanguage? language = null)
        {
            // Any exception from the provider is logged as a warning with PrintableIdentifier and
            // replaced by a fixed message. Callers get text back instead of an exception.
            try
            {
                return _entityTranslationProvider.GetLabel(this, InternalName, language);

            }
            catch (Exception exception)
            {
                Logger.Warn(exception, "Unable to resolve translation for " + PrintableIdentifier);
                return "Internal error while resolving translation";
            }

        }
        public string GetDescription(ILanguage? language = null)
        {
            try
            {
                // Passes TranslationLabelTypes.Description and String.Empty to the provider, with
                // the same logging and fixed message on failure as GetLabel.
                return _entityTranslationProvider.GetLabel(this, TranslationLabelTypes.Description, String.Empty, language);

            }
            catch (Exception exception)
            {
                Logger.Warn(exception, "Unable to resolve translation for " + PrintableIdentifier);
                return "Internal error while resolving translation";
            }
        }
    }
}
