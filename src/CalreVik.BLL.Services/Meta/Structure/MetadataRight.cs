/*
 * Holds read, delete, edit and extended-edit flags for one pair of metadata type and field
 * category ids.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;

namespace CalreVik.BLL.Services.Meta.Structure
{
   public class MetadataRight : IMetadataRight
   {
      public MetadataRight()
      { }

      /// <summary>
      /// Sets only the two ids; every Allow flag stays false until assigned, so a right built this
      /// way grants nothing.
      /// </summary>
      public MetadataRight(long metadataTypeId,
                           long fieldCategoryId)
      {
         MetadataTypeId  = metadataTypeId;
         FieldCategoryId = fieldCategoryId;
      }

      public long? MetadataTypeId  { get; set; }
      public long? FieldCategoryId { get; set; }
      public bool  AllowRead       { get; set; }
      public bool  AllowDelete     { get; set; }
      public bool  AllowEdition    { get; set; }
      public bool  AllowExtendedEdition    { get; set; }
    }
}
