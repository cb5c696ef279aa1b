using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.Front.BLL.Export;

 /// <summary>
 /// Kind of rows an export holds. MetadataList is 0, the default. Each is described by its seeded name.
 /// </summary>
 public enum ExportEntityEnum
    {
        [LocalizedDescription("Enum.ExportEntityTypes", "MetadataList")]
        MetadataList,
        [LocalizedDescription("Enum.ExportEntityTypes", "AssociationList")]
        AssociationList,
        [LocalizedDescription("Enum.ExportEntityTypes", "OssieModel")]
        OssieModel
    }
