/*
 * Carries entity change notifications. EntityChangeEventArgs bundles the changed entity, the kind
 * of change and the acting user's id. EntityEventsHub raises one of three events, depending on
 * whether a parameter element, a data element with field values, or any identifiable entity
 * changed. Each On method builds the arguments and invokes its event only when there are
 * subscribers.
 */
using System;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.BLL.Core.Events
{
    public class EntityChangeEventArgs<TEntity> : EventArgs where TEntity : IIdentifiable
    {
        public TEntity Entity { get; }
        public long? ActingUserId { get; }
        public EntityChangeTypeEnum ChangeType { get; }

        public EntityChangeEventArgs(TEntity entity, EntityChangeTypeEnum changeType, long? actingUserId)
        {
            Entity = entity;
            ChangeType = changeType;
            ActingUserId = actingUserId;
        }
    }

    public class EntityEventsHub
    {
        private readonly IActingUserManager _actingUserManager;

        public EntityEventsHub(IActingUserManager actingUserManager)
        {
            _actingUserManager = actingUserManager;
        }

        public void OnParameterEntityChange(object sender, IParameterElement element, EntityChangeTypeEnum changeType)
        {
            // Asks the acting user manager for the current user id at raise time, passing true.
            // Because of the null-conditional invoke, neither that lookup nor the arguments are
            // evaluated when no handler is attached.
            ParameterElementChanged?.Invoke(sender, new EntityChangeEventArgs<IParameterElement>(element, changeType, _actingUserManager.GetCurrentlyActingUserId(true)));
        }
        public event EventHandler<EntityChangeEventArgs<IParameterElement>> ParameterElementChanged;

        public void OnDataEntityChange(object sender, IWithFieldValues element, EntityChangeTypeEnum changeType)
        {
            DataElementChanged?.Invoke(sender, new EntityChangeEventArgs<IWithFieldValues>(element, changeType, _actingUserManager.GetCurrentlyActingUserId(true)));
        }
        public event EventHandler<EntityChangeEventArgs<IWithFieldValues>> DataElementChanged;

        public void OnGenericEntityChange(object sender, IIdentifiable element, EntityChangeTypeEnum changeType, IUserInfos user = null)
        {
            // An explicit user takes precedence and its Id is used; otherwise the currently acting
            // user is looked up as in the other two methods.
            GenericEntityElementChanged?.Invoke(sender, new EntityChangeEventArgs<IIdentifiable>(element, changeType, user != null ? user.Id : _actingUserManager.GetCurrentlyActingUserId(true)));
        }
        public event EventHandler<EntityChangeEventArgs<IIdentifiable>> GenericEntityElementChanged;
    }
}
