namespace CalreVik.Front.BLL.MVC.Consts;

/// <summary>
/// Keys of all kendo tabstrip in use in BO
/// </summary>
public static class TabstripIdKeys
{
    /// <summary>
    /// Changing a value means changing every view that renders or looks up that tabstrip id.
    /// </summary>
    public const string MetadataTasks = "tabstripTasks";
    public const string MetadataComments = "tabstripComments";
    public const string MetadataAssociations = "tabstripAssociations";
    public const string MetadataDataQuality = "tabstripDataQuality";
    public const string MetadataFields = "tabstripFields";
    public const string MetadataImpactAnalysis = "tabstripImpactAnalysis";
}
