/*
 * Converts delete types between the data-layer record and the business-layer DeleteType in both
 * directions. Map and ReverseMap each create a new target and fill it through MapToInstance or
 * ReverseMapToInstance, which can also update existing objects. Only the id and the internal name
 * are copied.
 */
using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.RecycleBin;

public class DeleteTypesRecordDALToBLLMapper : BaseMapper<DeleteTypesRecord, DeleteType>
{
    private readonly IEntityTranslationProvider _entityTranslationProvider;

    public DeleteTypesRecordDALToBLLMapper(IEntityTranslationProvider entityTranslationProvider)
    {
        _entityTranslationProvider = entityTranslationProvider;
    }

    public override DeleteType Map(DeleteTypesRecord source)
    {
        // The new DeleteType is given the injected translation provider, and building it is the
        // only use this mapper makes of that provider.
        var result = new DeleteType(_entityTranslationProvider);

        MapToInstance(source, result);

        return result;
    }

    public override void MapToInstance(DeleteTypesRecord source, DeleteType target)
    {
        target.Id = source.DeleteTypeId;
        target.InternalName = source.InternalName;
    }

    public override DeleteTypesRecord ReverseMap(DeleteType source)
    {
        var result = new DeleteTypesRecord();

        ReverseMapToInstance(source, result);

        return result;
    }

    public override void ReverseMapToInstance(DeleteType source, DeleteTypesRecord target)
    {
        // A null Id leaves DeleteTypeId unchanged, so mapping an entity that has no id onto an
        // existing record keeps that record's key.
        if (source.Id.HasValue)
        {
            target.DeleteTypeId = source.Id.Value;
        }

        target.InternalName = source.InternalName;
    }
}
