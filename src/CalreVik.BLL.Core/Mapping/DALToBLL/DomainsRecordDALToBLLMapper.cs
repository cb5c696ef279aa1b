/*
 * Converts between the DomainsRecord data row and the Domain business entity in both directions.
 * Map builds a Domain around a translation provider and fills it through MapToInstance, while
 * ReverseMap builds a fresh record and fills it through ReverseMapToInstance. Both services come
 * from the static container lazily, on first use. The reverse path writes its creation defaults
 * back into the source entity, so the entity and the record end up with the same audit values.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL;
public class DomainsRecordDALToBLLMapper : BaseMapper<DomainsRecord, Domain>
{
    /// <summary>
    /// Resolved only when ReverseMapToInstance finds no CreationUserId on the entity, then cached
    /// for the life of this mapper.
    /// </summary>
    private readonly Lazy<IActingUserManager> _actingUserManager = new(() => DependencyLocator.Container.Resolve<IActingUserManager>());
    private readonly Lazy<IEntityTranslationProvider> _entityTranslationProvider = new(() => DependencyLocator.Container.Resolve<IEntityTranslationProvider>());

    public override Domain Map(DomainsRecord source)
    {
        Domain instance = new Domain(_entityTranslationProvider.Value);
        MapToInstance(source, instance);
        return instance;
    }

    public override DomainsRecord ReverseMap(Domain source)
    {
        DomainsRecord instance = new DomainsRecord();
        ReverseMapToInstance(source, instance);
        return instance;
    }

    public override void MapToInstance(DomainsRecord source, Domain target)
    {
        target.Id = source.DomainId;
        // Name and description go in through SetInternalFields, and reverse mapping reads them
        // back as InternalName and InternalDescription.
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.IsCommon = source.IsCommon;
        target.UserDeletable = source.UserDeletable;
        target.DisplayOrder = source.DisplayOrder;
        target.CreationTime = source.CreationTime;
        target.CreationUserId = source.CreationUserId;
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
    }

    public override void ReverseMapToInstance(Domain source, DomainsRecord target)
    {
        // A null Id leaves DomainId at the record's default value, as for an entity that has not
        // been stored yet.
        if (source.Id != null)
            target.DomainId = source.Id.Value;
        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.IsCommon = source.IsCommon;
        target.UserDeletable = source.UserDeletable;
        target.DisplayOrder = source.DisplayOrder;
        // A missing creation time is stamped with the current UTC time and copied back to the
        // entity, so both sides hold the same value.
        DateTime? creationTime = target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
        source.CreationTime = creationTime;
        long? creationUserId = target.CreationUserId = source.CreationUserId ?? _actingUserManager.Value.GetCurrentlyActingUserId();
        target.CreationUserId = source.CreationUserId = creationUserId;
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
    }
}
