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
    /// Recomputed on every read; null when SqlDefinition is null.
    /// </summary>
    public string? SqlDefinitionToAnalyse
    {
        get
        {
            _sqlDefinitionToAnalyse = SqlDefinition;
            if (SqlDefinition != null && SqlDefinition.Contains("OFFSET"))
            {
                // The match covers "OFFSET n [ROW|ROWS]" and an optional "FETCH FIRST|NEXT n ROW|ROWS ONLY".
                Regex rgx = new Regex(@"OFFSET\s+\S+(\s+ROWS?\b)?(\s+FETCH\s+(FIRST|NEXT)\s+\S+\s+ROWS?\s+ONLY\b)?");
                Match match = rgx.Match(SqlDefinition);
                if (match.Success)
                    _sqlDefinitionToAnalyse = SqlDefinition.Replace(match.ToString(), string.Empty);
            }

            return _sqlDefinitionToAnalyse;
        }
    }
}
