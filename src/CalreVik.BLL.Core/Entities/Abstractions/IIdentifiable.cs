
/*
 * A nullable id, a flag for new entities and a printable identifier.
 */
namespace CalreVik.BLL.Core.Entities.Abstractions
{
    public interface IIdentifiable
    {
        long? Id { get; set; }

        bool IsNew { get; }

        string PrintableIdentifier { get; }
    }
}
