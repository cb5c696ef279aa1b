using CalreVik.BLL.Core.Services.Globalization.Abstractions;

namespace CalreVik.BLL.Services.Meta.CompositeKey;

/// <summary>
///     Result of the composite key computation process.
/// </summary>
public class CompositeKeyResult
{
    /// <summary>
    ///     Determines if the computation was successful or not.
    /// </summary>
    public bool ComputationSuccess =>
        !Errors.Any() && RawKey != null;

    /// <summary>
    ///     Raw key before hashing.
    /// </summary>
    public string? RawKey { get; set; }

    /// <summary>
    ///     Final (hashed) key.
    /// </summary>
    public string? HashedKey { get; set; }

    /// <summary>
    ///     List of encountered errors during the computation process.
    /// </summary>
    public IEnumerable<string> Errors { get; set; }

    /// <summary>
    ///     Found field values.
    /// </summary>
    public long? FoundFieldValues { get; set; }

    /// <summary>
    ///     Meta association elements found.
    /// </summary>
    public long? FoundAssociationElements { get; set; }


    /// <summary>
    /// On success the summary holds the hashed and raw key; otherwise it holds the errors joined
    /// with ", ". Example: errors "a" and "b" give "a, b".
    /// </summary>
    public string StringSummary(IUITranslationProvider translationProvider)
    {
        if (ComputationSuccess)
        {
            return translationProvider.GetLabelFormat(
                "UITechnicalDataMaintenance", "successGenericMessage", HashedKey, RawKey);
        }

        return translationProvider.GetLabelFormat(
            "UITechnicalDataMaintenance", "failureGenericMessage", String.Join(", ", Errors));
    }
}
