/*
 * Represents a user carrying only the base element's name and metadata.
 */
namespace CalreVik.Connectivity.Models.Cartography.Elements
{
    public class UserElement : CartographyElementBase
    {

    }
}
