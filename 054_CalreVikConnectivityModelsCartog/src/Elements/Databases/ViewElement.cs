using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases;

/// <summary>
/// A view with its SQL text, plus a version prepared for analysis.
/// </summary>
[DataContract]
public class ViewElement : TableElementBase
{
    private string _sqlDefinitionToAnalyse;

    public ViewElement()
    {
         
    }

    [DataMember]
    public string SqlDefinition
    {
        get; set;
    }

    [DataMember]
    public bool IsSecure { get; set; }

    /// <summary>
    /// Recomputed on every read; a null SqlDefinition makes Contains throw.
    /// </summary>
    public string? SqlDefinitionToAnalyse
    {
        get
        {
            _sqlDefinitionToAnalyse = SqlDefinition;
            if (SqlDefinition.Contains("OFFSET"))
            {
                // The bracket is a character class, so the match runs from "OFFSET" to the last O,
                // N, L, Y, R, W, S or pipe on the line.
                Regex rgx = new Regex(@"OFFSET.*[ONLY|ROWS|ROW]");
                Match match = rgx.Match(SqlDefinition);
                if (match.Success)
                    _sqlDefinitionToAnalyse = SqlDefinition.Replace(match.ToString(), string.Empty);
            }

            return _sqlDefinitionToAnalyse;
        }
    }
}
