/*
 * Plain holder for a dictionary from string keys to string lists; it has no JSON key mapping.
 */
using System.Collections.Generic;
using CalreVik.Connectivity.Dbt.Model;
using Newtonsoft.Json;

namespace CalreVik.Connectivity.Dbt;

public class ChildMap
{
    public Dictionary<string, List<string>> ModelMap { get; set; }
}
