/*
 * Key constraint with no members beyond its base.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases.Constraints
{
    public class PrimaryKeyElement : ConstraintElementBase
    {
    }
}
