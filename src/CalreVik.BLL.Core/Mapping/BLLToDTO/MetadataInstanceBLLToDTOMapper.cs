/*
 * Converts metadata instances between the domain entity and its DTO in both directions. Map and
 * ReverseMap each create a fresh target and hand it to MapToInstance or ReverseMapToInstance, so
 * each list of copied fields is written only once. Those methods copy the id, the type id, the
 * composite key and the creation, update and deletion audit fields. The five injected services are
 * not read while copying. They are held so that ReverseMap can pass them into the MetadataInstance
 * constructor.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Contracts.DTO;
using CalreVik.Framework;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class MetadataInstanceBLLToDTOMapper : BaseMapper<MetadataInstance, MetadataInstanceDTO>
    {
        /// <summary>
        /// These services are kept for the MetadataInstance constructor in ReverseMap, and none of
        /// them is read by the copy methods.
        /// </summary>
        IFieldService _fieldService;
        readonly IMetadataTypeService _metadataTypeService;
        ITranslationContext _translationContext;
        readonly IStateService _stateService;
        readonly IDomainService _domainService;

        #region Constructors

        public MetadataInstanceBLLToDTOMapper(
            IFieldService fieldService,
            IMetadataTypeService metadataTypeService,
            ITranslationContext translationContext,
            IStateService stateService,
            IDomainService domainService
            )
        {
            _fieldService = fieldService;
            _metadataTypeService = metadataTypeService;
            _translationContext = translationContext;
            _stateService = stateService;
            _domainService = domainService;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a new DTO and fills it through MapToInstance, so a field added there is picked up
        /// here too.
        /// </summary>
        public override MetadataInstanceDTO Map(MetadataInstance source)
        {
            MetadataInstanceDTO target = new MetadataInstanceDTO();
            this.MapToInstance(source, target);
            return target;
        }

        public override MetadataInstance ReverseMap(MetadataInstanceDTO source)
        {
            // The entity needs these five services when it is constructed, which is why the mapper
            // takes them in its own constructor.
            MetadataInstance target = new MetadataInstance(_translationContext, _fieldService, _metadataTypeService, _stateService, _domainService);
            
            this.ReverseMapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Writes onto a DTO supplied by the caller, and properties of the target not assigned
        /// below keep whatever they already held.
        /// </summary>
        public override void MapToInstance(MetadataInstance source, MetadataInstanceDTO target)
        {
            target.Id = source.Id;
            target.MetadataTypeId = source.MetadataTypeId;
            target.CompositeKey = source.CompositeKey;
            target.CreationTime = source.CreationTime;
            // CreationUserId is nullable on the domain side. An instance without a creator is
            // mapped out with the default id.
            target.CreationUserId = source.CreationUserId.GetValueOrDefault();
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
            target.DeletionId = source.DeletionId;
        }

        public override void ReverseMapToInstance(MetadataInstanceDTO source, MetadataInstance target)
        {
            target.Id = source.Id;
            target.MetadataTypeId = source.MetadataTypeId;
            target.CompositeKey = source.CompositeKey;
            // The DTO's Uid is stored in the entity's MetadataUid, because the property names
            // differ between the two sides.
            target.MetadataUid = source.Uid;            
            target.CreationTime = source.CreationTime;
            // The value is assigned straight across, and unlike the forward direction no default
            // is substituted here.
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
            target.DeletionId = source.DeletionId;
        }

        #endregion
    }
}
