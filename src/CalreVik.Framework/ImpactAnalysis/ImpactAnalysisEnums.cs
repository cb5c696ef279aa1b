namespace CalreVik.Framework.ImpactAnalysis
{
    /// <summary>
    /// When the labels of the links of an impact analysis graph are shown
    /// </summary>
    public enum LinkLabelDisplayModeImpactAnalysisEnum
    {
        OnHover,
        Always,
        Never,
        Bottom,
        NameInstance
    }

    /// <summary>
    /// Font size of an annotation of an impact analysis graph
    /// </summary>
    public enum FontSizeImpactAnalysisEnum
    {
        Small,
        Medium,
        Large
    }

    /// <summary>
    /// Position of the text of a logical group of an impact analysis graph
    /// </summary>
    public enum TextPositionImpactAnalysisEnum
    {
        TopLeft,
        TopCenter,
        TopRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
