/*
 * Key, colour, border colour and position strings shared by the diagram node types.
 */
namespace CalreVik.BLL.Core.Entities.ImpactAnalysis;

public abstract class ImpactAnalysisNodeBase
{
    public string Key { get; set; }

    public string Color { get; set; }

    public string ColorBorder { get; set; }

    public string Position { get; set; }
}
