/*
 * Converts data types between the business entity and its transfer object, copying id, name,
 * description, display order and the internal data type in both directions. Map and ReverseMap
 * create a fresh target and reuse the instance-copy methods.
 */
namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

using BLL.Core.Entities.Meta;

using Contracts.DTO;
using Framework.Mapping;

public class DataTypeBlltoDTOMapper : BaseMapper<DataType, DataTypeDTO> {
	
	public override DataTypeDTO Map(DataType source) {
		var target = new DataTypeDTO();
		MapToInstance(source, target);
		return target;
	}

	public override DataType ReverseMap(DataTypeDTO source) {
		var target = new DataType();
		ReverseMapToInstance(source, target);
		return target;
	}

	public override void MapToInstance(DataType source, DataTypeDTO target) {
		target.Id = source.Id;
		target.InternalName = source.InternalName;
		target.InternalDescription = source.InternalDescription;
		target.DisplayOrder = source.DisplayOrder;
		target.InternalDataType = source.InternalDataType;
	}

	public override void ReverseMapToInstance(DataTypeDTO source, DataType target) {
		target.Id = source.Id;
		// Name and description go through a single SetInternalFields call rather than separate
		// assignments as in MapToInstance.
		target.SetInternalFields(source.InternalName, source.InternalDescription);
		target.DisplayOrder = source.DisplayOrder;
		target.InternalDataType = source.InternalDataType;
	}
}
