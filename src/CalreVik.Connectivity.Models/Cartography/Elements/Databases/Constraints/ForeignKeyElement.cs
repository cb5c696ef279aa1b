/*
 * Key constraint that inherits its columns and can also point to a referenced table.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases.Constraints
{
    public class ForeignKeyElement : ConstraintElementBase
    {
        public TableElement? TargetTable { get; set; }
    }
}
