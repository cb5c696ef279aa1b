using System;
using Autofac;
using CalreVik.BLL.Core.Entities;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Domains.Associations;
using CalreVik.BLL.Core.Services;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Mapping;


namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

/// <summary>
/// Service class that provides mapping between BLL and DTO DomainInDomainGroup instances.
/// </summary>
public class DomainInDomainGroupBLLToDTOMapper : BaseMapper<DomainInDomainGroup, DomainInDomainGroupDTO>
{
	/// <summary>
	/// These services are resolved from the global container on first use, not injected.
	/// Constructing the mapper touches no container, and only ReverseMap forces the resolution.
	/// </summary>
	private readonly Lazy<IDomainGroupService> _domainGroupService;
	private readonly Lazy<IDomainService> _domainService;

	public DomainInDomainGroupBLLToDTOMapper()
	{
		// Each Lazy resolves at most once, so every entity from this mapper shares the same
		// service instances.
		_domainGroupService = new Lazy<IDomainGroupService>(() => DependencyLocator.Container.Resolve<IDomainGroupService>());
		_domainService = new Lazy<IDomainService>(() => DependencyLocator.Container.Resolve<IDomainService>());
	}

	/// <summary>
	/// Copy properties from source DomainInDomainGroup instance to the target DTO instance.
	/// </summary>
	/// <param name="source">given BLL DomainInDomainGroup instance.</param>
	/// <param name="target"> the DTO DomainInDomainGroupDTO instance.</param>
	public override void MapToInstance(DomainInDomainGroup source, DomainInDomainGroupDTO target)
	{
		target.Id = source.Id;
		// The explicit casts to long mean source.DomainId and DomainGroupId are of another type,
		// possibly nullable. If so, a null value throws InvalidOperationException here.
		target.DomainId = (long) source.DomainId;
		target.DomainGroupId = (long)source.DomainGroupId;
	}

	/// <summary>
	/// Copy properties from the DTO DomainInDomainGroupDTO instance to the target BLL DomainInDomainGroup instance.
	/// </summary>
	/// <param name="source">the DTO DomainInDomainGroupDTO instance.</param>
	/// <param name="target">given BLL DomainInDomainGroup instance.</param>
	public override void ReverseMapToInstance(DomainInDomainGroupDTO source, DomainInDomainGroup target)
	{
		target.Id = source.Id;
		// The reverse direction assigns without a cast; the conversion back is implicit.
		target.DomainId = source.DomainId;
		target.DomainGroupId = source.DomainGroupId;
	}

	/// <summary>
	/// Map given BLL DomainInDomainGroup instance to new instance of DTO DomainInDomainGroupDTO.
	/// </summary>
	/// <param name="source">given BLL DomainInDomainGroup instance.</param>
	public override DomainInDomainGroupDTO Map(DomainInDomainGroup source)
	{
		var target = new DomainInDomainGroupDTO();
		MapToInstance(source, target);
		return target;
	}
    /// <summary>
    /// Creates a target instance using the provided source, mapping properties from the source to the target instance.
    /// </summary>
    /// <param name="source">the source DTO containing the data</param>
    /// <returns>the target instance with mapped properties</returns>
    public override DomainInDomainGroup ReverseMap(DomainInDomainGroupDTO source)
	{
		// Reading .Value here is the first point where the container must hold both services; if
		// either is not registered, resolution fails at this call.
		var target = new DomainInDomainGroup(_domainGroupService.Value, _domainService.Value );
		ReverseMapToInstance(source, target);
		return target;
	}
}
