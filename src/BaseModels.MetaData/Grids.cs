/*
 * A grids node that adds nothing to the base class's shared metadata, links and cloning.
 */
namespace BaseModels.MetaData
{
    public  class Grids : AbstractMetaData
    {
        #region Methods override abstractMetadata

        public override AbstractMetaData Clone()
        {
            var metaData = new Grids();
            CopyTo(metaData);
            return metaData;
        }

        #endregion
    }
}
