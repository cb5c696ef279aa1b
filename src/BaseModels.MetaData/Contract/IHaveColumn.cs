/*
 * Contract for nodes that expose a settable sequence of Column nodes.
 */
using System.Collections.Generic;

namespace BaseModels.MetaData.Contract
{
    public interface  IHaveColumn
    {
         IEnumerable<Column> Columns { get; set; }
    }
}
