/*
 * Represents one choice within a value list: its owning list, reached lazily through a service,
 * plus translated label and description, a picture path and soft deletion. Deletion mirrors
 * ValueList but without the protected check, and validation yields no errors. Translation calls
 * catch exceptions, log a warning and return a fixed message.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System.Diagnostics;
using System.IO;

namespace CalreVik.BLL.Core.Entities.ValueLists
{
    [DebuggerDisplay("Id Id={Id}")]
    public class ValueListChoice : IIdentifiable, IValidatable, ILogicalDelete, ITranslatableEntity
    {
        #region private variables
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly IValueListService _valueListService;
        /// <summary>
        /// Holds a list assigned through the setter. While it is null, every read of ValueList asks
        /// the service again.
        /// </summary>
        private ValueList? _valueList;
        #endregion
        #region Public properties

        #endregion
        public ValueListChoice(IEntityTranslationProvider entityTranslationProvider, IValueListService valueListService)
        {
            _entityTranslationProvider = entityTranslationProvider ?? throw new ArgumentNullException(nameof(entityTranslationProvider));
            _valueListService = valueListService ?? throw new ArgumentNullException(nameof(valueListService));
        }
        public bool IsNew => (Id == null);
        public string PrintableIdentifier => "ValueListChoice:" + (Id.SafeToString("null"));
        public long? Id { get; set; }
        public long ValueListId { get; set; }
        public ValueList ValueList
        {
            // Falls back to fetching by ValueListId without storing the result, so repeated reads,
            // such as those through PicturePath, repeat the lookup.
            get => _valueList ?? _valueListService.GetById(ValueListId);
            set => _valueList = value;
        }
        public string InternalName { get; set; }
        public bool IsDefault { get; set; }
        public bool IsTranslatable { get; set; }
        public string InternalDescription { get; set; }
        public int? DisplayOrder { get; set; }
        public string? PictureKey { get; set; }
        /// <summary>
        /// Joins a separator, the choice pictures folder, the parent list's InternalName and
        /// PictureKey. For a list named Colors with key red.png on a '/' system, the path ends in
        /// /Colors/red.png. Reading it loads ValueList, and a null PictureKey leaves a trailing
        /// separator.
        /// </summary>
        public string? PicturePath => $"{Path.DirectorySeparatorChar}{UIPathsConsts.ValueListChoicePicturesPath}{Path.DirectorySeparatorChar}{ValueList.InternalName}{Path.DirectorySeparatorChar}{PictureKey}";

        public DateTime? CreationTime { get; internal set; }
        public long? CreationUserId { get; set; }
        public DateTime? DeleteTime { get; internal set; }
        public long? DeleteUserId { get; internal set; }
        public bool DeleteAtNextSave { get; internal set; }
        public bool IsDeleted => (DeleteTime.HasValue);

        /// <summary>
        /// Same order as ValueList.MarkForDeletion minus the protected check. A deletion id throws,
        /// an existing mark returns, and deleted or unsaved entities throw. Otherwise the UTC
        /// delete time, the user and the flag are set.
        /// </summary>
        public void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
        {
            if (deletionId != null)
                throw new NotImplementedException("The ValueListChoice entity does not support deletions");
            if (DeleteAtNextSave)
                return;

            if (IsDeleted)
                throw new InvalidOperationException("ValueListChoice with Id " + this.Id + " : unable to delete an entity already deleted");
            if (IsNew)
                throw new InvalidOperationException("ValueListChoice : unable to delete an entity with PK = null");

            DeleteTime = DateTime.UtcNow;
            DeleteUserId = deleteUserId;
            DeleteAtNextSave = true;
        }

        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
                throw new NullReferenceException("modelAnomalyFactory");


            yield break;
        }

        public bool IsValid()
        {
            IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
            return !(Validate(factory).Any());
        }

        public string TranslationGroupKey => "Entities.EntitiesValueListChoices";
        /// <summary>
        /// A call written GetLabel() binds to this overload, because C# prefers a candidate with no
        /// omitted optional parameters. It asks the provider without a language.
        /// </summary>
        public string GetLabel()
        {
            try
            {
                return _entityTranslationProvider.GetLabel(this, InternalName);

            }
            catch (Exception exception)
            {
                Logger.Warn(exception, "Unable to resolve translation for " + PrintableIdentifier);
                return "Internal error while resolving translation";
            }

        }
        /// <summary>
        /// Only reached with an explicit argument, including an explicit null.
        /// </summary>
        public string GetLabel(ILanguage? targetLanguage = null)
        {
            try
            {
                return _entityTranslationProvider.GetLabel(this, InternalName, targetLanguage);

            }
            catch (Exception exception)
            {
                Logger.Warn(exception, "Unable to resolve translation for " + PrintableIdentifier);
                return "Internal error while resolving translation";
            }
        }
        public string GetDescription()
        {
            try
            {
                // Passes the Description label type and String.Empty, with the same logging and
                // fixed message on failure.
                return _entityTranslationProvider.GetLabel(this, TranslationLabelTypes.Description, String.Empty);

            }
            catch (Exception exception)
            {
                Logger.Warn(exception, "Unable to resolve translation for " + PrintableIdentifier);
                return "Internal error while resolving translation";
            }
        }

        public string GetPicurePathWithType(string? elementTypeName, out bool isPicturePathWithType)
        {
            isPicturePathWithType = false;
            // Only the three listed element types, combined with one particular InternalName, get
            // a typed connectivity picture. Its file name joins InternalName and the element type;
            // elementTypeName Dashboard gives InternalName followed by Dashboard.png. That case
            // sets the out flag true. Any other input, null included, leaves the flag false and
            // returns PicturePath.
            if (elementTypeName == "Documents" || elementTypeName == "Dashboard" || elementTypeName == "SemanticLayer")
            {
                if (this.InternalName == "Cognos")
                {
                    isPicturePathWithType = true;
                    return $"{Path.DirectorySeparatorChar}{UIPathsConsts.ConnectivityTechnologyPath}{Path.DirectorySeparatorChar}{this.InternalName}{elementTypeName}.png";
                }
            }
            return PicturePath;
        }
    }
}
