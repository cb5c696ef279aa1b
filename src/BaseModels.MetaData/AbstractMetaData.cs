/*
 * Base class for every metadata node. It holds descriptive text fields, an error list, and three
 * lists that link a node to other nodes: Source, Target and OtherMetaData. Subclasses read Source
 * and Target through SelectSource/SelectTarget and write to them through AddSource/AddTarget. Each
 * subclass's Clone builds an instance of its own type and calls CopyTo, which clones every linked
 * node in turn.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BaseModels.MetaData.Contract;

namespace BaseModels.MetaData
{
    public abstract class AbstractMetaData : IMetaData
    {
        /// <summary>
        /// Each override should construct its own concrete type and pass it to CopyTo, so the copy
        /// keeps the runtime type that the typed selectors filter on.
        /// </summary>
        public abstract AbstractMetaData Clone();


        public List<string> Errors { get; set; } = new List<string>();
        /// <summary>
        /// The private setters keep these list instances fixed, so callers add through
        /// AddSource/AddTarget, which the typed properties in subclasses also use.
        /// </summary>
        public List<AbstractMetaData> Source { get; private set; } = new();
        public List<AbstractMetaData> Target { get; private set; } = new ();
        public List<AbstractMetaData> OtherMetaData { get; set; } = new ();

        public string Name { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public string Technology { get; set; }
        public string UID { get; set; }
        public string Author { get; set; }
        public string CreationDate { get; set; }
        public string Modifier { get; set; }
        public string ModifiedDate { get; set; }
        public string Comment { get; set; }
        public int Domaine { get; set; }

        public bool CreateIde { get; set; } = false;

        /// <summary>
        /// Scalar fields are copied as values. Errors is assigned by reference, so the copy and the
        /// original share one list. Each linked node is replaced by its own Clone.
        /// </summary>
        protected void CopyTo(AbstractMetaData metaData)
        {
            metaData.Author = this.Author;
            metaData.CreateIde = this.CreateIde;
            metaData.CreationDate = this.CreationDate;
            metaData.Location = this.Location;
            metaData.ModifiedDate = this.ModifiedDate;
            metaData.Modifier = this.Modifier;
            metaData.Name = this.Name;
            metaData.UID = this.UID;
            metaData.Technology = this.Technology;
            metaData.Comment = this.Comment;
            metaData.Domaine = this.Domaine;
            metaData.Description = this.Description;
            metaData.Errors = this.Errors;
            foreach (var h in this.Source)
            {
                metaData.AddSource(h.Clone());
            } 
            foreach (var h in this.Target)
            {
                metaData.AddTarget(h.Clone());
            }
             foreach (var h in this.OtherMetaData)
            {
                metaData.AddOther(h.Clone());
            }
        }

        

        public bool IsTarget { get; set; }
        public bool IsSource {get;set;}

        public void AddOther(AbstractMetaData otherMetaData)
        {
            this.OtherMetaData.Add(otherMetaData);
        }

        public void AddOthers(IEnumerable<AbstractMetaData> IenumOtherMetaData)
        {
            this.OtherMetaData.AddRange(IenumOtherMetaData);
        }

        public void AddError(string error)
        {
            this.Errors.Add(error);
        }

        public void AddErrors(List<string> errors)
        {
            this.Errors.AddRange(errors);
        }

        public void AddSource(AbstractMetaData src)
        {
            this.Source.Add(src);
        }
        public void AddSource(IEnumerable<AbstractMetaData> src)
        {
            this.Source.AddRange(src);
        }
        public void AddTarget(AbstractMetaData trg)
        {
            this.Target.Add(trg);
        }
        public void AddTarget(IEnumerable<AbstractMetaData> trg)
        {
            this.Target.AddRange(trg);
        }

        public IEnumerable<T> SelectSource<T>() where T : AbstractMetaData => SelectMetaDataFrom<T> (Source);
        public IEnumerable<T> SelectTarget<T>() where T : AbstractMetaData => SelectMetaDataFrom<T>(Target);

        /// <summary>
        /// Keeps only elements whose runtime type is T or derives from it, so nulls are dropped.
        /// Asking for BaseGenericTable also returns Table and View entries. ToList takes a
        /// snapshot, so items added later do not show up in a sequence already returned.
        /// </summary>
        IEnumerable<T> SelectMetaDataFrom<T>(IEnumerable<AbstractMetaData> data) where T : AbstractMetaData => data.Where(e => e is T).Select(e => (T)e).ToList();

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder() ;
            // With Domaine 3, Name "Orders" and UID "42", the result is "3 : Orders : 42". A null
            // Name appends nothing, giving "3 :  : 42".
            sb.Append(Domaine).Append(" : ").Append(Name).Append(" : ").Append(UID);
            return sb.ToString();
        }
    
    }
}
