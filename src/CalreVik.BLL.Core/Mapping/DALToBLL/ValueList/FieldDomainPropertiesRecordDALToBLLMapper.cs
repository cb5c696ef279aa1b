/*
 * Converts field-domain properties between FieldDomainPropertiesRecord and FieldDomainProperty,
 * each of which holds a field id, a domain id and a value list id. The four services passed to the
 * constructor are used only in Map, which gives them to each new FieldDomainProperty. ReverseMap
 * builds a plain record. Both directions copy the same three ids, and the key too when the entity
 * has one.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.ValueList;

public class FieldDomainPropertiesRecordDALToBLLMapper : BaseMapper<FieldDomainPropertiesRecord, FieldDomainProperty>
{
  private readonly IFieldService _fieldService;
  private readonly IMetadataTypeService _metadataTypeService;
  private readonly IDomainService _domainService;
  private readonly IAssociationDefinitionService _associationDefinitionService;

  public FieldDomainPropertiesRecordDALToBLLMapper(IFieldService fieldService, IMetadataTypeService metadataTypeService, IDomainService domainService, IAssociationDefinitionService associationDefinitionService)
  {
    _fieldService = fieldService;
    _metadataTypeService = metadataTypeService;
    _domainService = domainService;
    _associationDefinitionService = associationDefinitionService;
  }

  public override FieldDomainProperty Map(FieldDomainPropertiesRecord source)
  {
    // The entity is constructed with the mapper's services so that it can use them; MapToInstance
    // itself only sets ids.
    var target = new FieldDomainProperty(_fieldService, _metadataTypeService, _domainService, _associationDefinitionService);

    MapToInstance(source, target);

    return target;
  }

  public override FieldDomainPropertiesRecord ReverseMap(FieldDomainProperty source)
  {
    var target = new FieldDomainPropertiesRecord();

    ReverseMapToInstance(source, target);

    return target;
  }

  public override void MapToInstance(FieldDomainPropertiesRecord source, FieldDomainProperty target)
  {
    target.Id = source.FieldDomainPropertyId;
    target.FieldId = source.FieldId;
    target.DomainId = source.DomainId;
    target.ValueListId = source.ValueListId;
  }

  public override void ReverseMapToInstance(FieldDomainProperty source, FieldDomainPropertiesRecord target)
  {
    // Without an Id, the record's key is left untouched.
    if (source.Id.HasValue)
    {
      target.FieldDomainPropertyId = source.Id.Value;
    }

    target.FieldId = source.FieldId;
    target.DomainId = source.DomainId;
    target.ValueListId = source.ValueListId;
  }
}
