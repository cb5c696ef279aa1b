/*
 * A table node that reuses BaseGenericTable's database and column links; its Clone returns a
 * Table, so type filters keep matching it.
 */
using BaseModels.MetaData.Contract;

namespace BaseModels.MetaData
{
    public  class Table : BaseGenericTable
    {
        #region Methods override abstractMetadata

        public override AbstractMetaData Clone()
        {
            var metaData = new Table();
            CopyTo(metaData);
            return metaData;
        }

        #endregion
    }
}
