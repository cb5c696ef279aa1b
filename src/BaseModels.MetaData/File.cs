/*
 * A file node that exposes its columns as the Column entries of its Target list, so columns are
 * read and added the same way as for a table.
 */
using System.Collections.Generic;
using BaseModels.MetaData.Contract;

namespace BaseModels.MetaData
{
    public  class  File:AbstractMetaData, IHaveColumn
    {
        public IEnumerable<Column> Columns { get => this.SelectTarget<Column>(); set => this.AddTarget(value); }
 
        #region Methods override abstractMetadata

        public override AbstractMetaData Clone()
        {
            var metaData = new File();
            CopyTo(metaData);
            return metaData;
        }

        #endregion
    }
}
