/*
 * Pairs an association element definition view model with an ancestry string and its label; the
 * constructor creates an empty element, so Element starts non-null.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.Front.BLL.ImportCsvModelService
{
    public class ImportAssociationElementViewModel
    {
        public AssociationElementDefinitionViewModel Element { get; set; }

        public string Ancestry { get; set; }
        public string AncestryLabel { get; set; }
        
        public ImportAssociationElementViewModel()
        {
            this.Element = new AssociationElementDefinitionViewModel();
        }
    }
}
