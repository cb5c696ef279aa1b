/*
 * Holds warning messages as an ordered list of string key/value pairs, which, unlike a dictionary,
 * allows duplicate keys.
 */
using System;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Models.Cartography.Elements
{
    [Serializable]
    public class WarningMessageElements
    {
        // standard constructor for deserialization
        public WarningMessageElements()
        {
            // Starts empty rather than null, so entries can be added right after construction.
            WarningMessages = new List<KeyValuePair<String, String>>();
        }

        // Respective getters and setter
        public List<KeyValuePair<String, String>> WarningMessages { get; set; }
    }
}
