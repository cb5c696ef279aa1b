/*
 * Records a map as a transformation element, then builds a Transformation for each target field
 * and for each datastore field marked for insertion. ImportToMeta registers or reuses the element
 * by name and sets _currentEtlElementBase, which every Transformation then imports into, so it
 * must run before the loops. An error inside the loops is logged as a warning and ends processing
 * of the remaining fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Stambia.Elements.MapSubElements;
using CalreVik.Connectivity.Stambia.Elements.ProcessSubElements;
using NLog;

namespace CalreVik.Connectivity.Stambia.Elements
{
    public abstract class IMap : MapAbstract
    {
        /// <summary>
        /// To analyse the target fields and the inserted datastore fields
        /// </summary>
        /// <param name="name">Name used when the map has none</param>
        public void Analyse(string name)
        {
            string _logProjectPath = string.Empty;
                // Sits outside the try, so an exception here reaches the caller instead of being
                // logged.
                ImportToMeta(name);
            try
            { 
                if (string.IsNullOrEmpty(Name))
                    Name = name;

                if (Target != null)
                    foreach (TrgField fs in Target.TrgField)
                    {
                        Transformation transfo = new Transformation();
                        // The directory holding ProjectPath is passed as the base folder for each
                        // field.
                        transfo.Init(this, Target, fs, new FileInfo(ProjectPath).DirectoryName);
                        transfo.ImportInMeta(_currentEtlElementBase);
                    }

                if (Datastores != null)
                    foreach (Datastore ds in Datastores)
                        foreach (Field fs in ds.Field)
                            if (fs.Insert == true)
                            {
                                Transformation transfo = new Transformation();
                                transfo.Init(this, ds, fs, new FileInfo(ProjectPath).DirectoryName);
                                transfo.ImportInMeta(_currentEtlElementBase);
                            }
            }
            catch (Exception ex)
            {
                Logger.Info(" readdata " + name);
                Logger.Warn(ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Registers a graph element once per name; a name already present makes its
        /// registered element the _currentEtlElementBase again.
        /// </summary>
        private void ImportToMeta(string name)
        {
            var elementGraph = new TransformationElement();

            if (!_dicTransfoOfIde.ContainsKey(name))
            {
                // Single quotes are doubled in the stored Name and Uid, while the dictionary key
                // keeps the raw name: "it's" is stored as "it''s" but looked up as "it's".
                elementGraph.Name = name.Replace("'", "''");
                elementGraph.Uid = elementGraph.Name;

                _currentEtlElementBase = elementGraph;
                _dicTransfoOfIde.Add(name, elementGraph);
            }
            else
            {
                _currentEtlElementBase = _dicTransfoOfIde[name];
            }
        }
    }
}
