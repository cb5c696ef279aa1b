/*
 * An information node relying entirely on the base class's shared metadata, links and cloning.
 */
namespace BaseModels.MetaData
{
    public  class Information: AbstractMetaData
    {
        #region Methods override abstractMetadata
        public override AbstractMetaData Clone()
        {
            var metaData = new Information();
            CopyTo(metaData);
            return metaData;
        }

        #endregion
    }
}
