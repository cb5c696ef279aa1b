/*
 * A universe node with no members beyond the base class's metadata, links and cloning.
 */
namespace BaseModels.MetaData
{
    public  class Universe: AbstractMetaData
    {
        #region Methods override abstractMetadata
        public override AbstractMetaData Clone()
        {
            var metaData = new Universe();
            CopyTo(metaData);
            return metaData;
        }

        #endregion
    }
}
