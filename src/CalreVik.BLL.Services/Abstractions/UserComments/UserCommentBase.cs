namespace CalreVik.BLL.Services.Abstractions.UserComments
{
   /// <summary>
   /// Shared shape of a user comment, attached to an association or a metadata instance and
   /// optionally threaded under a parent.
   /// </summary>
   public abstract class UserCommentBase : IUserCommentElementModel
   {
      /// <summary>
      /// Id of the user comment (null if not persisted)
      /// </summary>
      public long? Id { get; set; }

      public long? AssociationId { get; set; }
      public long? MetadataInstanceId { get; set; }
      /// <summary>
      /// Content of the user comment
      /// </summary>
      public string Content { get; set; }

      /// <summary>
      /// Id of the parent user comment (null if the comment is a root)
      /// </summary>
      public long? ParentId { get; set; }
      /// <summary>
      /// Indicate if the user comment Id is null (Id not persisted)
      /// </summary>
      public bool IsNew => !Id.HasValue;
   }
}
