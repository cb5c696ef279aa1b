/*
 * Exposes one event, ParameterElementChanged, whose handlers receive EntityChangeEventArgs typed
 * to the entity. Unlike most interfaces here, it has no Contract attribute.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Events;

namespace CalreVik.BLL.Core.Services.Abstractions.Common
{
    public interface IModifiedEntityEvent<TType> where TType : IIdentifiable
    {
        event EventHandler<EntityChangeEventArgs<TType>> ParameterElementChanged;
    }
}
