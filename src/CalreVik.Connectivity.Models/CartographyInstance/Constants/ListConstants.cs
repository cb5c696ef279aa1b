namespace CalreVik.Connectivity.Models.CartographyInstance.Constants
{
    /// <summary>
    /// Names of the element lists a discovery loads into its data set (used through nameof).
    /// </summary>
    public enum ListCartographyElementType
    {
        Columns,
        DataProduct,
        Function,
        SemanticLayer,
        View
    }

    /// <summary>
    /// Names of the connectivity filter keys a discovery applies (used through nameof).
    /// </summary>
    public enum ListExtractAppliance
    {
        ElementInSchema,
        Schema
    }
}
