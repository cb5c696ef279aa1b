/*
 * A processing node whose inputs sit in Source and whose outputs, transformations and parameters
 * all share the Target list. Each typed property filters its shared list by runtime type, so
 * setting one property never clears another. For example, assigning Parameters and then
 * TableTarget appends both sets to Target.
 */
using System.Collections.Generic;

namespace BaseModels.MetaData
{
    public class Treatement : AbstractMetaData
    {
       
        public IEnumerable<Transformation> Transformations { get => this.SelectTarget<Transformation>(); set => this.AddTarget(value); }

         /// <summary>
         /// Only Table instances match here. View and Synonymous derive from BaseGenericTable
         /// rather than Table, so they are left out.
         /// </summary>
         public IEnumerable<Table> TableSource { get => this.SelectSource<Table>(); set => this.AddSource(value); }
        public IEnumerable<Table> TableTarget { get => this.SelectTarget<Table>(); set => this.AddTarget(value); }

        public IEnumerable<File> FileSource { get => this.SelectSource<File>(); set => this.AddSource(value); }
        public IEnumerable<File> FileTarget { get => this.SelectTarget<File>(); set => this.AddTarget(value); }

        /// <summary>
        /// Treatements can link to other Treatements in either direction, which chains processing
        /// steps through the same Source and Target lists.
        /// </summary>
        public IEnumerable< Treatement> TreatementSource { get => this.SelectSource<Treatement>(); set => this.AddSource(value); }
        public IEnumerable< Treatement> TreatementTarget { get => this.SelectTarget< Treatement>(); set => this.AddTarget(value); }


        public IEnumerable<Parameter> Parameters { get => this.SelectTarget<Parameter>(); set => this.AddTarget(value); }




        #region Methods override abstractMetadata

        public override AbstractMetaData Clone()
        {
            var metaData = new Treatement();
            CopyTo(metaData);
            return metaData;
        }

        #endregion
    }
}
