/*
 * Builds a parameter dictionary from every .csv file under a folder, searched recursively. Each
 * line is split on semicolons; a line with at least two fields and a non-empty first one maps
 * field one to field two, so 'K;V;X' gives K to V. The first value seen for a key wins, and an
 * empty folder path yields nothing.
 */
using System.Text;

namespace CalreVik.Connectivity.Stambia.Elements
{
    public class ParamFileCsv
    {
        private Dictionary<string, string> DicOfParam = new Dictionary<string, string>();
        public ParamFileCsv(string pathFile)
        {
            if (!string.IsNullOrEmpty(pathFile))
            {
                
                var listOfFile = Directory.EnumerateFiles(pathFile, "*.csv", SearchOption.AllDirectories);
                foreach (var file in listOfFile)
                {
                    foreach (var line in File.ReadLines(file, Encoding.Default))
                    {
                        var values = line.Split(Convert.ToChar(";"));
                        if (values.Count() >= 2 && !string.IsNullOrEmpty(values[0]))
                        {
                            if (!DicOfParam.ContainsKey(values[0]))
                            {
                                DicOfParam.Add(values[0], values[1]);                                
                            }
                        }
                    }

                }
            }
        }
    }
}
