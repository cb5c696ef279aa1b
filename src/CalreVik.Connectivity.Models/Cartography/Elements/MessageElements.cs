using System;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Models.Cartography.Elements
{
    /// <summary>
    /// Store the warning or information messages in a cartography element
    /// </summary>
    [Serializable]
    public class MessageElements
    {
        /// <summary>
        /// Both lists start empty; each entry is a key and message text pair, and duplicate keys
        /// are allowed.
        /// </summary>
        public MessageElements()
        {
            WarningMessages = new List<KeyValuePair<string, string>>();
            InformationMessages = new List<KeyValuePair<string, string>>();
        }
        public List<KeyValuePair<string, string>> WarningMessages { get; set; }
        public List<KeyValuePair<string, string>> InformationMessages { get; set; }


    }
}
