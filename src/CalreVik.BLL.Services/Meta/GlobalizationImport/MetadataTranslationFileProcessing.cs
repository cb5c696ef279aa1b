/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace CalreVik.BLL.Services.Meta.GlobalizationImport;

public class MetadataTranslationFileProcessing
{
    public MetadataTranslationFileProcessing()
    {
    }
}
