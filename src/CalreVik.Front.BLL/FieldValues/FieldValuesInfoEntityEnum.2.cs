namespace CalreVik.Front.BLL.FieldValues
{
    /// <summary>
    ///     Hold fieldvalues different entity types
    /// </summary>
    public enum FieldValuesInfoEntityEnum
    {
        /// <summary>
        /// Entity kind whose field values are shown; the preview and impact-analysis variants are
        /// separate values from Metadata.
        /// </summary>
        Metadata,
        Association,
        MetadataPreview,
        MetadataFromImpactAnalysis,
        MetadataDetail,
        MetadataRelationship,
        /// <summary>
        /// Modes of the field values editor (Areas/Common/Views/FieldValues/_FieldValuesEditor).
        /// </summary>
        Read,
        Edit,
        EditReferenceData
    }
}
