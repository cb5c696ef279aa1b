/*
 * Shared base for table-like nodes. The owning database is kept in Source and the columns in
 * Target, and both are read back by filtering on type.
 */
using System.Collections.Generic;
using System.Linq;
using BaseModels.MetaData.Contract;

namespace BaseModels.MetaData
{
    public  class BaseGenericTable :  AbstractMetaData, IHaveColumn, IHaveDataBase
    {
        /// <summary>
        /// Assigning appends rather than replaces. The getter returns the first DataBase in Source,
        /// so the earliest assignment is the one read back.
        /// </summary>
        public DataBase DataBase { get => this.SelectSource<DataBase>().FirstOrDefault(); set => this.AddSource(value); }
        public IEnumerable<Column> Columns { get => this.SelectTarget<Column>(); set => this.AddTarget(value); }

        #region Methods override abstractMetadata

        public override AbstractMetaData Clone()
        {
            var metaData = new BaseGenericTable();
            CopyTo(metaData);
            return metaData;
        }

        #endregion
    }
}
