/*
 * A document node with no members beyond the base class's metadata, links and cloning.
 */
namespace BaseModels.MetaData
{
    public  class Document: AbstractMetaData
    { 
        #region Methods override abstractMetadata
        public override AbstractMetaData Clone()
        {
            var metaData = new Document();
            CopyTo(metaData);
            return metaData;
        }

        #endregion
    }
}
