/*
 * A shortcut node carrying only the base class's shared metadata, links and cloning.
 */
namespace BaseModels.MetaData
{
    public  class Shortcut: AbstractMetaData
    {
        #region Methods override abstractMetadata

        public override AbstractMetaData Clone()
        {
            var metaData = new Shortcut();
            CopyTo(metaData);
            return metaData;
        }

        #endregion
    }
}
