/*
 * Converts data type rows to DataType entities and back. It copies the key, internal name,
 * description, display order and InternalDataType value. The name and description go through
 * SetInternalFields when loading.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.DAL.Model;
using Omu.ValueInjecter;
using CalreVik.Framework.Mapping;


namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    public class DataTypesRecordDaltoBLLMapper : BaseMapper<DataTypesRecord, DataType>
    {
        public override DataType Map(DataTypesRecord source)
        {
            var result = new DataType();
            MapToInstance(source, result);
            return result;
        }

        public override DataTypesRecord ReverseMap(DataType source)
        {
            var result = new DataTypesRecord();
            ReverseMapToInstance(source, result);
            return result;
        }

        public override void MapToInstance(DataTypesRecord source, DataType target)
        {
            target.Id = source.DataTypeId;
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
            target.InternalDataType = source.InternalDataType;
        }

        public override void ReverseMapToInstance(DataType source, DataTypesRecord target)
        {
            // A null Id leaves the record key at its current value; the other four columns are
            // always overwritten.
            if (source.Id != null)
            {
                target.DataTypeId = source.Id.Value;
            }
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
            target.InternalDataType = source.InternalDataType;
        }
    }
}
