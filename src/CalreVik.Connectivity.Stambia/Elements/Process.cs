/*
 * Reads a process XML file and walks it recursively. GetProcess deserializes the file and records
 * its path. LoadAction adds each parameter to the shared StambiaBase.DicOfParam, keeping the first
 * value seen for a name. It then analyses the enabled action codes and every process reference
 * with the given path, and finally repeats the same steps on each nested sub-process, so recursion
 * depth follows the XML nesting.
 */
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Stambia.Elements.ProcessSubElements;
using NLog;
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements
{
    [XmlRootAttribute("process", Namespace = "http://www.example.org/proc")]
    public class Process
    {
        /// <summary>
        /// Exceptions from opening or deserializing the file reach the caller; path is set only
        /// after a successful read.
        /// </summary>
        public static Process GetProcess(string pathFile)
        {

            var serializer = new XmlSerializer(typeof(Process));
            Process process = null;
            using (var reader = new StreamReader(pathFile, System.Text.Encoding.Default))
            {
                process = serializer.Deserialize(reader) as Process;
            }
            process.path = pathFile;
            return process;
        }

        public string path { get; set; }
        [XmlAttribute("id", Namespace = "")]
        public string Id { get; set; }
        [XmlElement("parameter",Namespace = "")]
        public List<Parameter> Parameters { get; set; }
        [XmlElement("actionCode", Namespace = "")]
        public List<ActionCode> ActionCode { get; set; }
        [XmlElement("subProcess", Namespace = "")]
        public List<Process> SubProcess { get; set; }
        [XmlElement("actionProcessRef", Namespace = "")]
        public List<ActionProcessRef> ActionProcessRefs { get; set; }

        public void LoadAction(string path)
        {
            foreach (var parameter in Parameters)
            {
                if(!StambiaBase.DicOfParam.ContainsKey(parameter.Name))
                     StambiaBase.DicOfParam.Add(parameter.Name, parameter.Value);
            }
            

            foreach (var sub in ActionCode)
            {
                // Disabled action codes are skipped; process references have no such flag and are
                // always analysed.
                if(sub.Enable)
                    sub.Analyse(path);
            }
            foreach (var sub in ActionProcessRefs)
            {
                sub.Analyse(path);
            }

            foreach (var sub in SubProcess)
            {
                LoadSubProcess(sub, path);
            }
        }
        private void LoadSubProcess(Process subProcess, string path)
        {
            subProcess.LoadAction(path);
        }
    }
}
