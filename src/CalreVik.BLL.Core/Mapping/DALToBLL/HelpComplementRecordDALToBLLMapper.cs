/*
 * Converts help-complement records into business entities and back. Map creates the entity with
 * the injected translation provider and then copies the fields. ReverseMap copies the fields into
 * a new record and writes audit stamps onto both objects.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Help;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL;

public class HelpComplementRecordDALToBLLMapper : BaseMapper<HelpComplementRecord, HelpComplement>
{
    /// <summary>
    /// The acting-user manager is resolved from the static container on first access to Value, not
    /// when the mapper is constructed.
    /// </summary>
    private readonly Lazy<IActingUserManager> _actingUserManager = new(() => DependencyLocator.Container.Resolve<IActingUserManager>());
    private readonly IEntityTranslationProvider _entityTranslationProvider;
    
    public HelpComplementRecordDALToBLLMapper(IEntityTranslationProvider entityTranslationProvider)
    {
        _entityTranslationProvider = entityTranslationProvider;
    }

   #region Mapping

    public override HelpComplement Map(HelpComplementRecord source)
    {
        var target = new HelpComplement(_entityTranslationProvider);
        MapToInstance(source, target);
        return target;
    }

    public override HelpComplementRecord ReverseMap(HelpComplement source)
    {
        var target = new HelpComplementRecord();
        ReverseMapToInstance(source, target);
        return target;
    }

    public override void MapToInstance(HelpComplementRecord source, HelpComplement target)
    {
        target.Id = source.HelpComplementId;
        target.HelpId = source.HelpId;
        target.DefaultComplement = source.DefaultComplement;
        target.UpdateTime = source.UpdateTime;
        target.UpdateUserId = source.UpdateUserId;
    }

    public override void ReverseMapToInstance(HelpComplement source, HelpComplementRecord target)
    {
        // For a null Id, the record keeps whatever key it already had.
        if (source.Id.HasValue)
        {
            target.HelpComplementId = source.Id.Value;
        }

        target.HelpId = source.HelpId;
        target.DefaultComplement = source.DefaultComplement;

        // Stamps apply to existing entities only: a null Id (a new entity) gives null time and
        // user on both objects. Otherwise both get the current UTC time, so the caller's entity
        // shows the same stamp as the record.
        target.UpdateTime = source.UpdateTime = source.Id is null ? null : DateTime.UtcNow;
        // The acting user is looked up, and the lazy manager resolved, only when Id has a value.
        target.UpdateUserId = source.UpdateUserId = source.Id is null ? null : _actingUserManager.Value.GetCurrentlyActingUserId(true);
    }
    
    #endregion
}
