/*
 * Holds two mappers that convert help entries and their complements between business entities and
 * DTOs in both directions. A help entry is identified by area, controller and action and carries a
 * default text. A complement points at its help entry through HelpId and carries a default
 * complement text. Both mappers need a translation provider when constructed and pass it into
 * every entity that ReverseMap builds; the forward direction never uses it. Update time and update
 * user id are copied unchanged both ways.
 */
using System;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO.Help;
using CalreVik.Framework.Mapping;
using NLog;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class HelpBLLToDTOMapper : BaseMapper<Entities.Help.Help, HelpDTO>
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public HelpBLLToDTOMapper(IEntityTranslationProvider entityTranslationProvider)
        {
            // A null provider is rejected here with ArgumentNullException, so ReverseMap always
            // passes a non-null provider into the new Help entity.
            _entityTranslationProvider = entityTranslationProvider ?? throw new ArgumentNullException(nameof(entityTranslationProvider));
        }

        public override HelpDTO Map(Entities.Help.Help source)
        {
            var ret = new HelpDTO();
            this.MapToInstance(source, ret);
            return ret;
        }

        public override Entities.Help.Help ReverseMap(HelpDTO source)
        {
            var ret = new Entities.Help.Help(_entityTranslationProvider);
            this.ReverseMapToInstance(source, ret);
            return ret;
        }

        /// <summary>
        /// Copies seven properties one to one. ReverseMapToInstance writes back the same seven, so
        /// a DTO produced here and mapped back yields an entity with identical values.
        /// </summary>
        public override void MapToInstance(Entities.Help.Help source, HelpDTO target)
        {
            target.Id = source.Id;
            target.Area = source.Area;
            target.Controller = source.Controller;
            target.Action = source.Action;
            target.DefaultHelp = source.DefaultHelp;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
        }

        public override void ReverseMapToInstance(HelpDTO source, Entities.Help.Help target)
        {
            target.Id = source.Id;
            target.Area = source.Area;
            target.Controller = source.Controller;
            target.Action = source.Action;
            target.DefaultHelp = source.DefaultHelp;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
        }
    }

    public class HelpComplementBLLToDTOMapper : BaseMapper<Entities.Help.HelpComplement, HelpComplementDTO>
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public HelpComplementBLLToDTOMapper(IEntityTranslationProvider entityTranslationProvider)
        {
            // Fails fast on a null provider, as HelpBLLToDTOMapper does, because every complement
            // built by ReverseMap is constructed with it.
            _entityTranslationProvider = entityTranslationProvider ?? throw new ArgumentNullException(nameof(entityTranslationProvider));
        }

        public override HelpComplementDTO Map(Entities.Help.HelpComplement source)
        {
            var ret = new HelpComplementDTO();
            this.MapToInstance(source, ret);
            return ret;
        }

        public override Entities.Help.HelpComplement ReverseMap(HelpComplementDTO source)
        {
            var ret = new Entities.Help.HelpComplement(_entityTranslationProvider);
            this.ReverseMapToInstance(source, ret);
            return ret;
        }

        public override void MapToInstance(Entities.Help.HelpComplement source, HelpComplementDTO target)
        {
            target.Id = source.Id;
            target.HelpId = source.HelpId;
            target.DefaultComplement = source.DefaultComplement;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
        }

        /// <summary>
        /// Writes the same five properties that MapToInstance reads, including the HelpId link to
        /// the parent help entry, so that link survives a round trip.
        /// </summary>
        public override void ReverseMapToInstance(HelpComplementDTO source, Entities.Help.HelpComplement target)
        {
            target.Id = source.Id;
            target.HelpId = source.HelpId;
            target.DefaultComplement = source.DefaultComplement;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
        }
    }
}
