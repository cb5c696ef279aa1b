/*
 * Maps start page entries between the business entity and the DTO. Each entry carries visibility,
 * a default flag, a display order and an area, controller and action triple. Map and ReverseMap
 * create a new target and delegate to the in-place copy methods; the translation provider is
 * injected only for the StartPage constructor that ReverseMap calls.
 */
using CalreVik.BLL.Core.Entities.StartPages;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO.StartPages;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.StartPages
{
    public class StartPageBLLToDTOMapper : BaseMapper<StartPage, StartPageDTO>
    {
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public StartPageBLLToDTOMapper(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }

        public override StartPageDTO Map(StartPage source)
        {
            var target = new StartPageDTO();
            MapToInstance(source, target);
            return target;
        }

        public override StartPage ReverseMap(StartPageDTO source)
        {
            var target = new StartPage(_entityTranslationProvider);
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(StartPage source, StartPageDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.IsVisible = source.IsVisible;
            target.IsDefault = source.IsDefault;
            target.DisplayOrder = source.DisplayOrder;
            // Area, Controller and Action are copied as plain strings; no route is resolved during
            // mapping.
            target.Area = source.Area;
            target.Controller = source.Controller;
            target.Action = source.Action;
        }

        public override void ReverseMapToInstance(StartPageDTO source, StartPage target)
        {
            target.Id = source.Id;
            // Name and description are set together through SetInternalFields. IsDefault is copied
            // as given, and nothing here ensures that only one start page is marked as default.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.IsVisible = source.IsVisible;
            target.IsDefault = source.IsDefault;
            target.DisplayOrder = source.DisplayOrder;
            target.Area = source.Area;
            target.Controller = source.Controller;
            target.Action = source.Action;
        }
    }
}
