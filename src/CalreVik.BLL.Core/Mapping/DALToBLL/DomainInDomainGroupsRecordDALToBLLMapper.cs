/*
 * Converts rows linking a domain to a domain group into DomainInDomainGroup entities and back. The
 * two services each entity needs are not injected; they are resolved lazily from the global
 * container on the first Map call. In the reverse direction, both link ids must be set, and the
 * key is optional.
 */
using Autofac;
using CalreVik.BLL.Core.Entities.Domains.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using System;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    public class DomainInDomainGroupsRecordDALToBLLMapper : BaseMapper<DomainInDomainGroupsRecord, DomainInDomainGroup>
    {
        /// <summary>
        /// Both Lazy fields resolve once per mapper instance, so every entity mapped by this
        /// instance shares the same domain group and domain services. ReverseMap never reads them.
        /// </summary>
        private readonly Lazy<IDomainGroupService> _domainGroupService = new Lazy<IDomainGroupService>(() => DependencyLocator.Container.Resolve<IDomainGroupService>());
        private readonly Lazy<IDomainService> _domainService = new Lazy<IDomainService>(() => DependencyLocator.Container.Resolve<IDomainService>());

        public override DomainInDomainGroup Map(DomainInDomainGroupsRecord source)
        {
            var result = new DomainInDomainGroup(_domainGroupService.Value, _domainService.Value);
            MapToInstance(source, result);
            return result;
        }

        public override DomainInDomainGroupsRecord ReverseMap(DomainInDomainGroup source)
        {
            var result = new DomainInDomainGroupsRecord();
            ReverseMapToInstance(source, result);
            return result;
        }

        public override void MapToInstance(DomainInDomainGroupsRecord source, DomainInDomainGroup target)
        {
            target.Id = source.DomainInDomainGroupsId;
            target.DomainId = source.DomainId;
            target.DomainGroupId = source.DomainGroupId;
        }

        public override void ReverseMapToInstance(DomainInDomainGroup source, DomainInDomainGroupsRecord target)
        {
            if (source.Id != null)
            {
                target.DomainInDomainGroupsId = source.Id.Value;
            }
            // DomainId and DomainGroupId are read through Value without checks, so both ends of
            // the link must be set.
            target.DomainId = source.DomainId.Value;
            target.DomainGroupId = source.DomainGroupId.Value;
        }
    }
}
