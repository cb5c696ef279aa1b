/*
 * Declares an empty public class in the SAPBIUnivers namespace, with no fields, methods or
 * behaviour of its own.
 */
using CalreVik.Connectivity.Core; 
using CalreVik.Connectivity.Core.SqlParser; 

using CalreVik.BLL.Services;
using System.Windows;
using Microsoft.VisualBasic;
using CalreVik.Connectivity.Contract;
using CalreVik.Connectivity.Models;
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Contracts;
using Microsoft.VisualBasic.CompilerServices;

namespace CalreVik.Connectivity.SAPBIUnivers
{
    public class SAPBIUniversTableTools
    {
    
    }
}
