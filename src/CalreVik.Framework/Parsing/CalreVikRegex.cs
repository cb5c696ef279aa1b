using System.Text.RegularExpressions;

namespace CalreVik.Framework.Parsing;

/// <summary>
///     A collection of regular expressions used in CalreVik
/// </summary>
public partial class CalreVikRegex
{

    /// <summary>
    ///     Predefined list storage format
    /// </summary>
    [GeneratedRegex(@"^\[\d+(?:;\d+)*\]$")]
    public static partial Regex PredefinedListStorageFormat();


}
