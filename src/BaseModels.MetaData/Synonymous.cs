/*
 * A table-like node that reuses BaseGenericTable's database and column links; its Clone returns a
 * Synonymous.
 */
namespace BaseModels.MetaData
{
    public  class Synonymous: BaseGenericTable
    {
        #region Methods override abstractMetadata

        public override AbstractMetaData Clone()
        {
            var metaData = new Synonymous();
            CopyTo(metaData);
            return metaData;
        }

        #endregion
    }
}
