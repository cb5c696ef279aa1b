/*
 * A transformation node that maps input columns, kept in Source, to output columns, kept in
 * Target.
 */
using System.Collections.Generic;

namespace BaseModels.MetaData
{


    public  class Transformation: AbstractMetaData
    { 
        /// <summary>
        /// Each getter returns only Column entries, so any other node types linked in the same list
        /// are skipped.
        /// </summary>
        public IEnumerable<Column> ColumnSource { get => this.SelectSource<Column>(); set => this.AddSource(value); }
        public IEnumerable<Column> ColumnTarget { get => this.SelectTarget<Column>(); set => this.AddTarget(value); }
        #region Methods override abstractMetadata
        public override AbstractMetaData Clone()
        {
            var metaData = new Transformation();
            CopyTo(metaData);
            return metaData;
        }

        #endregion
    }
}
