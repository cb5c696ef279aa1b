/*
 * A database node whose Server lives in the Source list, while Tables is a plain property kept
 * outside the Source/Target lists.
 */
using System.Collections.Generic;
using System.Linq;
using BaseModels.MetaData.Contract;

namespace BaseModels.MetaData
{
    public  class DataBase:  AbstractMetaData
    {
        /// <summary>
        /// Setting appends to Source. Reading returns the first Server found there, or null if
        /// there is none.
        /// </summary>
        public Server Server { get => this.SelectSource<Server>().FirstOrDefault(); set => this.AddSource(value); }

      public IEnumerable<IHaveColumn> Tables { get; set; }

        #region Methods override abstractMetadata
        public override AbstractMetaData Clone()
        {
            var metaData = new DataBase();
            CopyTo(metaData);
            return metaData;
        }

        #endregion
    }
}
