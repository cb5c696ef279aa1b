/*
 * An association import file tester that adds no behaviour of its own to ImportFileTester; its
 * constructor only hands the translation provider to the base.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.Framework.FileSystem.FileImport.Service;

namespace CalreVik.BLL.Services.Associations.Import;

/// <inheritdoc cref="IAssociationFileTester" />
public class AssociationFileTester : ImportFileTester, IAssociationFileTester
{
    public AssociationFileTester(IUITranslationProvider translationContext) : base(translationContext)
    {
    }
}
