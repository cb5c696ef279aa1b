/*
 * Loads a map definition from XML and turns it into a treatment element with transformations.
 * GetMap first tries the Map root shape and, if deserialization fails for any reason, reads the
 * same file again as MapV2; both shapes share the MapAbstract members. Analyze fetches or creates
 * the treatment for an id from a dictionary shared through the base class and makes it the current
 * ETL element. It then builds one Transformation per target field and per inserted datastore
 * field, and appends template parameters and filter expressions to the treatment description.
 * Failures inside Analyze are logged, not rethrown.
 */
using CalreVik.Connectivity.Models.Cartography;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Stambia.Elements.MapSubElements;
using System.Text;
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements
{
    [XmlRootAttribute("map", Namespace = "http://www.example.org/map")]
    public class Map : MapAbstract
    {
        /// <summary>
        /// Any exception from the first attempt, such as a root element in another namespace, is
        /// swallowed and the file is read again through MapV2.GetMap, whose own exceptions reach
        /// the caller.
        /// </summary>
        public static MapAbstract GetMap(string pathFile)
        {
            var serializer = new XmlSerializer(typeof(Map));
            MapAbstract mapResult = null;
            using (var reader = new StreamReader(pathFile, Encoding.Default))
            {
                try
                {
                    mapResult = serializer.Deserialize(reader) as Map;
                }
                catch
                {
                    mapResult = MapV2.GetMap(pathFile);
                }
            }
            return mapResult;
        }
    }

    /// <summary>
    /// Child elements and attributes are bound with an empty namespace, so they are matched
    /// unqualified even though each root element carries a namespace.
    /// </summary>
    public abstract class MapAbstract : StambiaBase
    {
        [XmlAttribute("id", Namespace = "")]
        public string Id { get; set; } = "";
        [XmlAttribute("name", Namespace = "")]
        public string Name { get; set; }
        [XmlAttribute("tech", Namespace = "")]
        public string Tech { get; set; }
        [XmlElement("target", Namespace = "")]
        public TargetMap Target;
        [XmlElement("source", Namespace = "")]
        public SourceMap Source;
        [XmlElement("datastore", Namespace = "")]
        public List<Datastore> Datastores;
        [XmlElement("template", Namespace = "")]
        public List<Template> Template;
        [XmlElement("query", Namespace = "")]
        public List<Query> Query;
        [XmlElement("filter", Namespace = "")]
        public List<Filter> Filters;
        public string Path { get; set; }



        /// <summary>
        /// The treatment is resolved before Name is defaulted, so the treatment name comes from the
        /// name argument. Reassigning _currentEtlElementBase covers the cached case, where
        /// ImportToMeta returns an existing treatment without setting it.
        /// </summary>
        public void Analyze(string name, string id)
        {
            var treatment = ImportToMeta(name, id);
            treatment.PathFile = Path;
            _currentEtlElementBase = treatment;
            try
            {

                if (string.IsNullOrEmpty(Name))
                {
                    Name = name;
                }

                //Map cible
                if (Target != null)
                {
                    // Target fields are imported with a null field argument; datastore fields
                    // below pass the field itself and are taken only when Insert is true.
                    foreach (var trgfield in Target.TrgField)
                    {
                        var transformation = new Transformation();
                        // Each transformation gets the directory containing ProjectPath as its
                        // base folder.
                        transformation.Init(this, Target, trgfield, new FileInfo(ProjectPath).DirectoryName);
                        transformation.ImportInMeta(_currentEtlElementBase, null);
                    }
                }

                if (Datastores != null)
                {
                    foreach (var datastore in Datastores)
                    {
                        foreach (var trgfield in datastore.Field)
                        {
                            if (trgfield.Insert)
                            {
                                var transformation = new Transformation();
                                transformation.Init(this, datastore, trgfield, new FileInfo(ProjectPath).DirectoryName);
                                transformation.ImportInMeta(_currentEtlElementBase, trgfield);
                            }
                        }
                    }
                }
                if (Template != null)
                {
                    // Parameters of all templates are joined into one string; for A=1 and B=2 the
                    // description gains 'A = 1; B = 2; ' after any existing text.
                    var desc = string.Empty;
                    foreach (var templates in Template)
                    {
                        foreach (var parameter in templates.Parameters)
                        {
                            desc += $"{parameter.Name} = {parameter.Value}; ";
                        }
                    }
                    treatment.Description += desc;
                }

                if (Filters != null)
                {
                    var desc = string.Empty;
                    foreach (var filter in Filters)
                    {
                        // Filter expressions are concatenated with no separator, so 'x>0' and
                        // 'y<5' give 'x>0y<5'.
                        desc += filter.Expression.Value;
                    }
                    treatment.Description += desc;
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining steps, but the treatment stays registered with
                // whatever transformations and description were already added.
                Logger.Info($" readdata {name}");
                Logger.Warn($"{ex.Message} {ex.StackTrace}");
            }
        }
        /// <summary>
        /// Only the first call for an id builds a treatment: single quotes in the name are doubled
        /// (O'Brien becomes O''Brien), and the treatment is added to the package and cached. Later
        /// calls with the same id return the cached treatment and ignore the new name.
        /// </summary>
        private TreatmentElement ImportToMeta(string name, string id)
        {

            var treatment = new TreatmentElement();
            if (!_dicTreatmentfoOfIde.ContainsKey(id))
            {
                treatment.Name = name.Replace("'", "''");
                treatment.Uid = id;
                treatment.InternalIdentifiant = id ?? "";

                PackageElement.AddTargetElement(treatment);
                _currentEtlElementBase = treatment;
                _dicTreatmentfoOfIde.Add(id, treatment);
            }
            return _dicTreatmentfoOfIde[id];
        }
    }

    [XmlRootAttribute("map", Namespace = "http://www.indy.com/v2/map")]
    public class MapV2 : MapAbstract
    {
        /// <summary>
        /// Unlike Map.GetMap there is no further fallback, so a file matching neither shape throws
        /// to the caller.
        /// </summary>
        public static MapAbstract GetMap(string pathFile)
        {
            var serializer = new XmlSerializer(typeof(MapV2));
            MapAbstract mapResult = null;
            using (var reader = new StreamReader(pathFile, Encoding.Default))
            {
                mapResult = serializer.Deserialize(reader) as MapV2;
            }
            return mapResult;
        }


    }
}
