using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Core.Services.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Tags;

/// <summary>
/// Label text is resolved through the translation provider, and the category is loaded on demand
/// through the category service.
/// </summary>
[DebuggerDisplay("{PrintableIdentifier}")]
public class Tag : IValidatable, ITranslatableEntity, IIdentifiable, ILogicalDelete, ICreationTracking
{
    #region Constructors

    public Tag(IEntityTranslationProvider entityTranslationProvider, ITagCategoryService tagCategoryService)
    {
        _entityTranslationProvider = entityTranslationProvider;
        _tagCategoryService = tagCategoryService;
    }

    #endregion

    /// <summary>
    /// Both services are injected and never checked for null. Calls to GetLabel, GetDescription or
    /// TagCategory need them to be set.
    /// </summary>
    private readonly IEntityTranslationProvider _entityTranslationProvider;
    private readonly ITagCategoryService _tagCategoryService;

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();


    public long? Id { get; set; }

    /// <summary>
    /// Internal key of the Tag used for users assignments
    /// This Key is unique for each Tag
    /// </summary>
    public string InternalName { get; private set; }

    /// <summary>
    /// Display(external)name/label for Tag
    /// </summary>
    public string Label { get; set; }

    /// <summary>
    /// Internal(aka Business) description of the Tag
    /// </summary>
    public string InternalDescription { get; private set; }

    /// <summary>
    /// Optional referenced tag category
    /// </summary>
    public long? TagCategoryId { get; set; }
    public string Color { get; set; }
    public string PictureKey { get; set; }
    public int Priority { get; set; }
    public bool IsVisible { get; set; }

    #region ITrackableCreation

    public DateTime? CreationTime { get; set; }

    public long? CreationUserId { get; set; }

    #endregion

    #region ITrackableUpdate

    public DateTime? UpdateTime { get; set; }

    public long? UpdateUserId { get; set; }

    #endregion

    #region ILogicalDelete

    /// <summary>
    /// The Date and time the entity was deleted
    /// </summary>
    public DateTime? DeleteTime { get; set; }

    /// <summary>
    /// The User identified that triggered the entity deletion
    /// </summary>
    public long? DeleteUserId { get; set; }

    #endregion


    #region IIdentifiable

    /// <summary>
    /// Determines whether the entity has never been persisted in the DB
    /// </summary>
    public bool IsNew => !Id.HasValue;

    /// <summary>
    /// Returns a human-readable identifier of the instance
    /// </summary>
    public string PrintableIdentifier => $"{nameof(Tag)}:{Id.SafeToString("null")} with key '{InternalName}'";

    #endregion

    #region ILogicalDelete interface implementation

    /// <summary>
    /// Whether the entity has been marked for deletion or not
    /// </summary>
    public bool DeleteAtNextSave { get; internal set; }

    public bool IsDeleted => DeleteTime != null;

    public void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
    {
        if (deletionId != null)
        {
            throw new NotImplementedException("The Tag entity does not support deletions");
        }

        if (DeleteAtNextSave)
            return;

        if (IsDeleted)
            throw new InvalidOperationException("Tag with Id " + Id + " : unable to delete an entity already deleted");

        if (IsNew)
            throw new InvalidOperationException("Tag : unable to delete an entity with PK = null");

        DeleteTime = DateTime.UtcNow;
        DeleteUserId = deleteUserId;
        DeleteAtNextSave = true;
    }

    #endregion

    public virtual bool IsValid()
    {
        var errorFactory = new SimpleEntityModelErrorFactory();
        var errors = Validate(errorFactory);
        return !errors.Any();
    }

    public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
    {
        if (modelAnomalyFactory == null)
            throw new NullReferenceException(nameof(modelAnomalyFactory));

        // Only InternalName is checked. Label, colour and the other fields may be empty.
        if (string.IsNullOrWhiteSpace(InternalName))
        {
            yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.EmptyProperty, nameof(InternalName));
        }
    }


    #region Translatable implementation

    public string TranslationGroupKey => $"Entities.{nameof(Tag)}";

    /// <summary>
    /// A failed lookup is logged, and a fixed error text is returned instead of throwing, so
    /// callers always get a string.
    /// </summary>
    public virtual string GetLabel(ILanguage language = null)
    {
        try
        {
            return _entityTranslationProvider.GetLabel(this, InternalName, language);
        }
        catch (Exception ex)
        {
            Logger.Warn(ex, "Unable to resolve translation for " + PrintableIdentifier);
            return "Internal error while resolving translation";
        }
    }

    /// <summary>
    /// The lookup passes the Description label type, an empty default and the language argument.
    /// </summary>
    public virtual string GetDescription(ILanguage language = null)
    {
        try
        {
            return _entityTranslationProvider.GetLabel(this, TranslationLabelTypes.Description, string.Empty, language);
        }
        catch (Exception ex)
        {
            Logger.Warn(ex, "Unable to resolve translation for " + PrintableIdentifier);
            return "Internal error while resolving translation";
        }
    }

    /// <summary>
    /// This is the only way to set InternalName and InternalDescription, because their setters are
    /// private.
    /// </summary>
    public void SetInternalFields(string internalName, string? internalDescription = null)
    {
        if (string.IsNullOrWhiteSpace(internalName)) throw new ArgumentNullException(nameof(internalName));

        // issue a warning if the key is being updated (which is probably not what the caller wants)
        if (!IsNew && this.InternalName != null)
        {
            Logger.Warn("Attempt to update InternalName or Description of already existing entity " + PrintableIdentifier);
        }

        // The name is trimmed and then capped at 500 characters. For example, a 600-character
        // input keeps its first 500 characters.
        InternalName = internalName.SafeTrim().SafeSubstring(500);

        // A null description leaves the current one unchanged; pass a string to replace it. It is
        // capped at 1000 characters.
        if (internalDescription != null)
            InternalDescription = internalDescription.SafeTrim().SafeSubstring(1000);
    }

    #endregion





    private TagCategory _tagCategory;
    public TagCategory TagCategory
    {
        get
        {
            // With no TagCategoryId this returns null, even if a category was assigned through the
            // setter.
            if (!TagCategoryId.HasValue) return null;
            // A result fetched from the service is not cached, so each read without an assigned
            // category calls the service again.
            return _tagCategory ?? _tagCategoryService.GetById(TagCategoryId.Value);
        }
        set { _tagCategory = value; }
    }


}
