/*
 * A column node whose Parent refers to any object exposing columns, such as a table or a file.
 */
using BaseModels.MetaData.Contract;

namespace BaseModels.MetaData
{
    public  class Column: AbstractMetaData
    { 
        public IHaveColumn Parent { get; set; }

        #region Methods override abstractMetadata

        public override AbstractMetaData Clone()
        {
            var metaData = new Column();
            CopyTo(metaData);
            return metaData;
        }

        #endregion
    }
}
