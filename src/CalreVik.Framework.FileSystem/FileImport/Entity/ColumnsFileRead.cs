using System.Collections.Generic;

namespace CalreVik.Framework.FileSystem.FileImport.Entity
{
    /// <summary>
    /// Used to stock columns data of a tab file.
    /// </summary>
    public class ColumnsFileRead
    {
        public string Header { get; set; }

        /// <summary>
        /// Initialised by the constructor, so it is never null unless it is reassigned.
        /// </summary>
        public List<string> Data { get; set; }

        public int ColumnIndex { get; set; }

        public ColumnsFileRead()
        {
            Data = new List<string>();
        }
    }
}
