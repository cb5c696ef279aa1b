/*
 * Copies delete types to and from their DTO, carrying only the id and internal name. Map and
 * ReverseMap create the target and delegate to the in-place methods. ReverseMap builds the entity
 * with the mapper's translation provider.
 */
using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO.RecycleBin;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.RecycleBin
{
    public class DeleteTypeBLLToDTOMapper : BaseMapper<DeleteType, DeleteTypeDTO>
    {
        #region Fields

        /// <summary>
        /// Used only when ReverseMap constructs a DeleteType.
        /// </summary>
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        #endregion

        #region Constructors

        public DeleteTypeBLLToDTOMapper(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }

        #endregion

        #region Methods

        public override DeleteTypeDTO Map(DeleteType source)
        {
            DeleteTypeDTO lResult = new();

            MapToInstance(source, lResult);

            return lResult;
        }

        public override void MapToInstance(DeleteType source, DeleteTypeDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
        }

        public override DeleteType ReverseMap(DeleteTypeDTO source)
        {
            DeleteType lResult = new(_entityTranslationProvider);

            ReverseMapToInstance(source, lResult);

            return lResult;
        }

        public override void ReverseMapToInstance(DeleteTypeDTO source, DeleteType target)
        {
            target.Id = source.Id;
            // Unlike the feature and menu mappers, this one assigns InternalName directly, with no
            // description to pair it with.
            target.InternalName = source.InternalName;
        }

        #endregion
    }
}
