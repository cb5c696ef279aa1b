/*
 * Converts field domain properties between the FieldDomainProperty entity and
 * FieldDomainPropertyDTO, copying the record id and its field, domain and value list ids. The
 * entity constructor takes four services, so the mapper receives them by injection and passes them
 * into every entity that ReverseMap builds; Map needs none of them. Both directions go through the
 * ToInstance methods, which also work on existing instances.
 */
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.Contracts.DTO.ValueList;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.ValueList
{
    public class FieldDomainPropertyBLLToDTOMapper : BaseMapper<FieldDomainProperty, FieldDomainPropertyDTO>
    {
        /// <summary>
        /// These four services are stored only to satisfy the FieldDomainProperty constructor in
        /// ReverseMap.
        /// </summary>
        private readonly IFieldService _fieldService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IDomainService _domainService;
        private readonly IAssociationDefinitionService _associationDefinitionService;


        public FieldDomainPropertyBLLToDTOMapper(IFieldService fieldService, IMetadataTypeService metadataTypeService, IDomainService domainService, IAssociationDefinitionService associationDefinitionService)
        {
            _fieldService = fieldService;
            _metadataTypeService = metadataTypeService;
            _domainService = domainService;
            _associationDefinitionService = associationDefinitionService;
        }

        public override FieldDomainPropertyDTO Map(FieldDomainProperty source)
        {
            var target = new FieldDomainPropertyDTO();

            MapToInstance(source, target);

            return target;
        }

       
        public override FieldDomainProperty ReverseMap(FieldDomainPropertyDTO source)
        {
            var target = new FieldDomainProperty(_fieldService, _metadataTypeService, _domainService,_associationDefinitionService);

            ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(FieldDomainProperty source, FieldDomainPropertyDTO target)
        {
            // The DTO names the key FieldDomainPropertyId while the entity calls it Id. For
            // example, an entity with Id 7 maps to a DTO with FieldDomainPropertyId 7, and
            // ReverseMapToInstance maps it back to Id 7.
            target.FieldDomainPropertyId = source.Id;
            target.FieldId = source.FieldId;
            target.DomainId = source.DomainId;
            target.ValueListId = source.ValueListId;
        }

        public override void ReverseMapToInstance(FieldDomainPropertyDTO source, FieldDomainProperty target)
        {
            target.Id = source.FieldDomainPropertyId;
            target.FieldId = source.FieldId;
            target.DomainId = source.DomainId;
            target.ValueListId = source.ValueListId;
        }

    }
}
