using CalreVik.BLL.Core.Entities.Abstractions;

namespace CalreVik.BLL.Core.Entities.Associations
{
    /// <summary>
    /// A link between metadata instances, full (AssociationInstance) or reduced to its ids.
    /// </summary>
    public interface IAssociation : IIdentifiable
    {
    }
}
