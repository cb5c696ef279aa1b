/*
 * Collects the top-level elements produced by a cartography run together with its global messages,
 * and renders the outline of each element into one text block.
 */
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Contracts.Constants.Scheduler;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace CalreVik.Connectivity.Models.Cartography.Result
{
    /// <summary>
    /// Class pour recevoir les résultats de la cartographie
    /// </summary>
    [Serializable]
    [DataContract]
    public class CartographyResult : ICartographyResult
    {
        public CartographyResult()
        {
            CartographyElements = new List<ICartographyElement>();
            GlobalConnectivityMessages = new List<GlobalConnectivityMessage>();
        }

        #region ICartographyResult Members
        [DataMember]
        public IList<ICartographyElement> CartographyElements { get; set; }
        public void AddElement(ICartographyElement cartographyElement)
        {
            CartographyElements.Add(cartographyElement);
        }

        /// <summary>
        /// Example: a server S1 with one repository R gives "Result :", then "\t- ServerElement :
        /// S1 with 1 element(s) :", then "\t- RepositoryElement : R", then a blank line. The tab
        /// appended here indents only the first line of each element, because deeper lines already
        /// carry their own tabs. An empty list gives an empty string.
        /// </summary>
        public virtual string BuildTextSummary()
        {
            StringBuilder returnString = new StringBuilder();

            foreach (ICartographyElement element in CartographyElements)
            {
                returnString.AppendLine("Result :");
                returnString.Append("\t");
                foreach (string summary in element.BuildTextSummary())
                {
                    returnString.AppendLine(summary);
                }
                returnString.AppendLine();
            }
            return returnString.ToString();
        }

        [DataMember]
        public List<GlobalConnectivityMessage> GlobalConnectivityMessages { get; set; }
        #endregion 
    }
}
