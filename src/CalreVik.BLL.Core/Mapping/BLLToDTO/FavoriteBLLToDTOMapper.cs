using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.Contracts.DTO;
using CalreVik.Contracts.DTO.Associations;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

/// <summary>
/// Service class that provides mapping between BLL and DTO Favorite instances.
/// </summary>
public class FavoriteBLLToDTOMapper : BaseMapper<Favorite, FavoriteDTO>
{
	/// <summary>
	/// Copy properties from source Favorite instance to the target DTO instance.
	/// </summary>
	/// <param name="source">given BLL Favorite instance.</param>
	/// <param name="target"> the DTO FavoriteDTO instance.</param>
	public override void MapToInstance(Favorite source, FavoriteDTO target)
	{
		// Only identifiers are mapped: the favourite links a metadata item to a user.
		target.Id = source.Id;
		target.MetadataId = source.MetadataId;
		target.UserId = source.UserId;
	}

	/// <summary>
	/// Copy properties from the DTO FavoriteDTO instance to the target BLL Favorite instance.
	/// </summary>
	/// <param name="source">the DTO FavoriteDTO instance.</param>
	/// <param name="target">given BLL Favorite instance.</param>
	public override void ReverseMapToInstance(FavoriteDTO source, Favorite target)
	{
		target.Id = source.Id;
		target.MetadataId = source.MetadataId;
		target.UserId = source.UserId;
	}

	/// <summary>
	/// Map given BLL Favorite instance to new instance of DTO FavoriteDTO.
	/// </summary>
	/// <param name="source">given BLL Favorite instance.</param>
	public override FavoriteDTO Map(Favorite source){
		var target = new FavoriteDTO();
		MapToInstance(source, target);
		return target;
	}

	/// <summary>
	/// Map given DTO FavoriteDTO instance to new instance of BLL Favorite.
	/// </summary>
	/// <param name="source">given DTO FavoriteDTO instance.</param>
	public override Favorite ReverseMap(FavoriteDTO source){

		// A favourite needs no services, so a parameterless entity is enough.
		var target = new Favorite();
		ReverseMapToInstance(source, target);
		return target;
	}
}
