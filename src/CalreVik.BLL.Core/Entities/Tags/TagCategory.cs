using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Tags;

/// <summary>
/// Unlike Tag, InternalName has a public setter here, so SetInternalFields is not the only way to
/// change the key.
/// </summary>
[DebuggerDisplay("{PrintableIdentifier}")]
public class TagCategory : IValidatable, ITranslatableEntity, IIdentifiable, IWithInternalFields
{
    #region Constructors

    public TagCategory(
        IEntityTranslationProvider entityTranslationProvider)
    {
        _entityTranslationProvider = entityTranslationProvider;
    }

    #endregion

    private readonly IEntityTranslationProvider _entityTranslationProvider;

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    public long? Id { get; set; }

    /// <summary>
    /// Internal key of the TagCategory used for determining filtering behaviour
    /// This Key is unique for each TagCategory
    /// </summary>
    public string InternalName { get; set; }

    /// <summary>
    /// Internal(aka Business) description of the TagCategory
    /// </summary>
    public string InternalDescription { get; set; }

    public int? DisplayOrder { get; set; }

    public bool IsVisible { get; set; }

    #region IIdentifiable

    /// <summary>
    /// Determines whether the entity has never been persisted in the DB
    /// </summary>
    public bool IsNew => !Id.HasValue;

    /// <summary>
    /// Returns a human-readable identifier of the instance
    /// </summary>
    public string PrintableIdentifier => $"{nameof(TagCategory)}:{Id.SafeToString("null")} with key '{InternalName}'";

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

        if (string.IsNullOrWhiteSpace(InternalName))
        {
            yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.EmptyProperty, nameof(InternalName));
        }
    }


    #region Translatable implementation

    public string TranslationGroupKey => $"Entities.{nameof(TagCategory)}";

    /// <summary>
    /// Translation failures are logged and replaced by a fixed error text rather than thrown.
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
    /// The description lookup passes the Description label type, an empty default and the
    /// language argument.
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
    /// The key is trimmed and capped at 500 characters, and the description at 1000. A null
    /// description keeps the current value.
    /// </summary>
    public void SetInternalFields(string internalName, string? internalDescription = null)
    {
        if (string.IsNullOrWhiteSpace(internalName)) throw new ArgumentNullException(nameof(internalName));

        // issue a warning if the key is being updated (which is probably not what the caller wants)
        if (!IsNew && this.InternalName != null)
        {
            Logger.Warn("Attempt to update InternalName or Description of already existing entity " + PrintableIdentifier);
        }

        // A 700-character name is stored as its first 500 characters after trimming.
        InternalName = internalName.SafeTrim().SafeSubstring(500);

        if (internalDescription != null)
            InternalDescription = internalDescription.SafeTrim().SafeSubstring(1000);
    }

    #endregion
}
