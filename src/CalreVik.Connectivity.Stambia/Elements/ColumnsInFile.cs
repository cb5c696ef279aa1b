/*
 * Pairs an identifier with a ColumnElement and a flag recording whether that column has been used.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;

namespace CalreVik.Connectivity.Stambia.Elements
{
    public class ColumnsInFile
    {
        public ColumnsInFile(string id, ColumnElement column)
        {
            Id = id;
            Column = column;
            // Every entry starts unused; callers flip AlreadyUsed once they consume the column.
            AlreadyUsed = false;
        }

        public string Id { get; set; }

        public ColumnElement Column { get; set; }

        public bool AlreadyUsed { get; set; }
    }
}
