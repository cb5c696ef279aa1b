/*
 * Metadata file tester that adds no behavior to ImportFileTester; it only passes the translation
 * provider on and implements IMetadataFileTester.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.ImportExportCommon;

namespace CalreVik.BLL.Services.Meta.Import;

public class MetadataFileTester : ImportFileTester, IMetadataFileTester
{
    public MetadataFileTester(IUITranslationProvider translationContext) : base(translationContext) { }
}
