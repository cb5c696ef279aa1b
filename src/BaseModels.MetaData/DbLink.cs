/*
 * A database-link node carrying only the base class's shared metadata, links and cloning.
 */
namespace BaseModels.MetaData
{
    public  class DbLink : AbstractMetaData
    {
        #region Methods override abstractMetadata

        public override AbstractMetaData Clone()
        {
            var metaData = new DbLink();
            CopyTo(metaData);
            return metaData;
        }

        #endregion
    }
}
