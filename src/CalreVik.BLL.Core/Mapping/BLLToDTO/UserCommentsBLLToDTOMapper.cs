/*
 * Maps user comments between the business entity and the DTO: the comment id, its parent comment
 * and metadata links, the association id, the text, the deletion id and the audit stamps. Unlike
 * the simpler mappers, the entity needs the metadata type and instance services at construction,
 * so this mapper receives them once through its constructor and passes them into every comment
 * that ReverseMap creates. Map needs no services because it only builds a DTO.
 */
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.Mapping;
using CalreVik.Contracts.DTO;
namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

public class UserCommentsBLLToDTOMapper : BaseMapper<UserComment, UserCommentsDTO>
{
    /// <summary>
    /// Held only so ReverseMap can hand it to new UserComment instances; no mapping step calls it
    /// directly.
    /// </summary>
    private readonly IMetadataTypeService _metadataTypeService;
    private readonly IMetadataInstanceService _metadataInstanceService;

    public UserCommentsBLLToDTOMapper(          
                                  IMetadataTypeService metadataTypeService,                                  
                             
                                  IMetadataInstanceService metadataInstanceService                
                                  )
     {
                                                       
        _metadataTypeService = metadataTypeService;                     
                                                                
        _metadataInstanceService = metadataInstanceService;                
                   
    }
    
    public override UserCommentsDTO Map(UserComment source)
    {
        UserCommentsDTO entity = new UserCommentsDTO();
        MapToInstance(source, entity);
        return entity;
    }


    public override UserComment ReverseMap(UserCommentsDTO source)
    {
        // The same two service instances go into each comment built here, so every reverse-mapped
        // comment shares the mapper's services.
        UserComment entity = new UserComment(_metadataTypeService, _metadataInstanceService);
        ReverseMapToInstance(source, entity);
        return entity;
    }

    public override void MapToInstance(UserComment source, UserCommentsDTO target)
    {
        target.Id = source.Id;
        // Parent, metadata and association ids are copied as plain values; no related object is
        // loaded here.
        target.MetadataCommentParentId = source.MetadataCommentParentId;
        target.MetadataId = source.MetadataId;
        target.AssociationId = source.AssociationId;
        target.Content = source.Content;
        target.CreationTime = source.CreationTime;
        // CreationUserId is nullable on both sides, so a comment with no creation user maps to null.
        target.CreationUserId = source.CreationUserId;
        target.UpdateTime = source.UpdateTime;
        target.UpdateUserId = source.UpdateUserId;
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
        target.DeletionId = source.DeletionId;
    
       
    }
    public override void ReverseMapToInstance(UserCommentsDTO source, UserComment target)
    {
        target.Id = source.Id;
        // Values are written straight onto the target, which ReverseMap has just created with the
        // services, so ReverseMapToInstance can also overwrite an existing comment in place.
        target.MetadataCommentParentId = source.MetadataCommentParentId;
        target.MetadataId = source.MetadataId;
        target.AssociationId = source.AssociationId;
        target.Content = source.Content;
        target.CreationTime = source.CreationTime;
        target.CreationUserId = source.CreationUserId;
        target.UpdateTime = source.UpdateTime;
        target.UpdateUserId = source.UpdateUserId;
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
        target.DeletionId = source.DeletionId;
       
    }
}
