/*
 * Converts start page records into StartPage entities and back. Map builds the entity with the
 * injected translation provider, then MapToInstance copies the fields. ReverseMap creates an empty
 * record and fills it through ReverseMapToInstance. The internal name and description are written
 * to the entity through SetInternalFields but read back from its properties when mapping in
 * reverse.
 */
using CalreVik.BLL.Core.Entities.StartPages;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.StartPages
{
    /// <summary>
    /// Mapper for StartPage
    /// </summary>
    /// <seealso cref="BaseMapper{TSource,TTarget}" />
    public class StartPagesRecordDALToBLLMapper : BaseMapper<StartPagesRecord, StartPage>
    {
        /// <summary>
        /// This provider is only passed on to each StartPage that Map constructs.
        /// </summary>
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        /// <inheritdoc />
        public StartPagesRecordDALToBLLMapper(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }
        
        /// <inheritdoc />
        public override StartPage Map(StartPagesRecord source)
        {
            StartPage instance = new StartPage(_entityTranslationProvider);
            MapToInstance(source, instance);
            return instance;
        }

        /// <inheritdoc />
        public override StartPagesRecord ReverseMap(StartPage source)
        {
            StartPagesRecord instance = new StartPagesRecord();
            ReverseMapToInstance(source, instance);
            return instance;
        }

        /// <inheritdoc />
        public override void MapToInstance(StartPagesRecord source, StartPage target)
        {
            target.Id = source.StartPageId;
            // The internal name and description are set together through one method call rather
            // than through two property setters.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.Area = source.Area;
            target.Controller = source.Controller;
            target.Action = source.Action;
            target.IsVisible = source.IsVisible;
            target.IsDefault = source.IsDefault;
            target.DisplayOrder = source.DisplayOrder;
        }

        /// <inheritdoc />
        public override void ReverseMapToInstance(StartPage source, StartPagesRecord target)
        {
            // The key is copied only when the entity has one. Otherwise the record keeps whatever
            // StartPageId it already held.
            if (source.Id != null)
            {
                target.StartPageId = source.Id.Value;
            }
            
            // These values are read from the entity's properties, which are the values
            // SetInternalFields received in MapToInstance.
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.Area = source.Area;
            target.Controller = source.Controller;
            target.Action = source.Action;
            target.IsVisible = source.IsVisible;
            target.IsDefault = source.IsDefault;
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
