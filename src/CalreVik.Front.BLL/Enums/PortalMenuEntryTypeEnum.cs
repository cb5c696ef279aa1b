/*
 * Six menu entry kinds valued 0 to 5; MetadataType is the default.
 */
namespace CalreVik.Front.BLL.Enums;

public enum PortalMenuEntryTypeEnum
{
    MetadataType,
    Metadata,
    Tag,
    TagList,
    NewCard,
    NoMetadataMessage
}
