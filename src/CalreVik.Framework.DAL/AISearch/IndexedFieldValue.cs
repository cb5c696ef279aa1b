namespace CalreVik.Framework.DAL.AISearch
{
    /// <summary>
    /// One field value as a document of the AI search index; id is its key.
    /// </summary>
    public class IndexedFieldValue
    {
        public string id { get; set; }
        public long FieldValueId { get; set; }
        public long? MetadataId { get; set; }
        public long FieldId { get; set; }
        public long? MetadataTypeId { get; set; }
        public long LanguageId { get; set; }
        public string FullTextComputedValue { get; set; }
        public float[] Vector { get; set; }
    }
}
