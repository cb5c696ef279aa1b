/*
 * Pairs an element definition view model with an ancestry string and its display label for one
 * imported association element.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.Front.BLL.ImportCsvModelService;

public class ImportAssociationElementViewModel
{
    public AssociationElementDefinitionViewModel Element { get; set; }

    public string Ancestry { get;  set; }

    public string AncestryLabel { get;  set; }

    public ImportAssociationElementViewModel()
    {
        // Constructing Element here resolves the metadata type service from the container, so
        // Element is set before any Load call.
        Element = new AssociationElementDefinitionViewModel();
    }
}
