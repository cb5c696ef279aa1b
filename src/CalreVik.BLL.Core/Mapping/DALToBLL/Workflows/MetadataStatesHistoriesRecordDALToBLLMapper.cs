/*
 * Converts a stored metadata state history row to its business entity and back. Map and ReverseMap
 * each create an empty target and hand it to the matching ...ToInstance method, so the field list
 * lives only in those two methods. In the reverse direction a missing creation time is filled in
 * and also written onto the business entity, so ReverseMap changes its argument as well as
 * returning a record.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.DAL.Model;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;

public class MetadataStatesHistoriesRecordDALToBLLMapper : BaseMapper<MetadataStatesHistoriesRecord, MetadataStatesHistory>
{
    private readonly Lazy<IActingUserManager> _actingUserManager;

    public MetadataStatesHistoriesRecordDALToBLLMapper()
    {
        _actingUserManager = new Lazy<IActingUserManager>(() =>
            DependencyLocator.Container.Resolve<IActingUserManager>());
    }

    public override MetadataStatesHistory Map(MetadataStatesHistoriesRecord source)
    {
        MetadataStatesHistory target = new MetadataStatesHistory();
        MapToInstance(source, target);

        return target;
    }

    public override MetadataStatesHistoriesRecord ReverseMap(MetadataStatesHistory source)
    {
        MetadataStatesHistoriesRecord target = new MetadataStatesHistoriesRecord();
        ReverseMapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(MetadataStatesHistoriesRecord source, MetadataStatesHistory target)
    {
        // MetadataStatesHistoryId on the record becomes Id on the entity, and the other fields
        // copy across by name.
        target.Id = source.MetadataStatesHistoryId;
        target.StateId = source.StateId;
        target.MetadataId = source.MetadataId;
        target.AssociationId = source.AssociationId;
        target.EventTriggerId = source.EventTriggerId;
        target.AutomaticTransition = source.AutomaticTransition;
        target.CreationTime = source.CreationTime;
        target.CreationUserId = source.CreationUserId;
    }

    public override void ReverseMapToInstance(MetadataStatesHistory source, MetadataStatesHistoriesRecord target)
    {
        // A null Id marks an entity that has not been stored yet, and then the record's key is
        // left as the record already holds it.
        if (source.Id.HasValue)
        {
            target.MetadataStatesHistoryId = source.Id.Value;
        }

        // StateId is nullable on the entity but required on the record, so GetValueOrThrow unwraps
        // it with this message.
        target.StateId = source.StateId.GetValueOrThrow("Unable to resolve state id");
        target.MetadataId = source.MetadataId;
        target.AssociationId = source.AssociationId;
        target.EventTriggerId = source.EventTriggerId;
        target.AutomaticTransition = source.AutomaticTransition;
        // The entity and the record get one timestamp. A history entry with no CreationTime gets
        // DateTime.UtcNow on both, so mapping that entity again reuses the first time.
        source.CreationTime = target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
        target.CreationUserId = source.CreationUserId;
    }
}
