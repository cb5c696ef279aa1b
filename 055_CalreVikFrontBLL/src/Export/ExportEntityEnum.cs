namespace CalreVik.Front.BLL.Export;

 /// <summary>
 /// Kind of rows an export holds. MetadataList is 0, the default.
 /// </summary>
 public enum ExportEntityEnum
    {
        MetadataList,
        AssociationList,
        OssieModel
    }
