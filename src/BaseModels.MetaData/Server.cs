/*
 * A server node whose databases are the DataBase entries in its Target list.
 */
using System.Collections.Generic;
using BaseModels.MetaData.Contract;

namespace BaseModels.MetaData
{
    public  class Server: AbstractMetaData 
    {
        /// <summary>
        /// Assigning appends the sequence to Target. A null sequence makes AddRange throw
        /// ArgumentNullException.
        /// </summary>
        public IEnumerable<DataBase> DataBases { get => this.SelectTarget<DataBase>(); set => this.AddTarget(value); }


        #region Methods override abstractMetadata

        public override AbstractMetaData Clone()
        {
            var metaData = new Server();
            CopyTo(metaData);
            return metaData;
        }

        #endregion
    }
}
