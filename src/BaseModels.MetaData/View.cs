/*
 * A view node that reuses BaseGenericTable's database and column links; its Clone returns a View,
 * so type filters keep matching it.
 */
using BaseModels.MetaData.Contract;

namespace BaseModels.MetaData
{
    public  class View:BaseGenericTable
    {
        #region Methods override abstractMetadata

        public override AbstractMetaData Clone()
        {
            var metaData = new View();
            CopyTo(metaData);
            return metaData;
        }

        #endregion
    }

}
