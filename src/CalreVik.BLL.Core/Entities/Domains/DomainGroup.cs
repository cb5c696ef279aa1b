/*
 * Describes a group of domains as a ParameterElementBase that supplies only its printable
 * identifier and its translation group key; everything else comes from the base class.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.Framework.Helpers;
using NLog;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Domains
{
    /// <summary>
    /// Groupe de domaines fonctionnels
    /// </summary>
    [DebuggerDisplay(@"DomainGroup Id={Id}")]
    public class DomainGroup : ParameterElementBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        #region >> Identification Implementation 

        /// <summary>
        /// Identifie l'entité de manière compréhensible par un humain (typiquement, email ou autre informations spécifiques),
        /// EN ANGLAIS et sans redondance du nom de l'entité, 
        /// par exemple "1000200" (sans préposition ni "Entity", ni "Stocké en BD"
        /// </summary>
        public override string PrintableIdentifier => $"DomainGroup:{NullableTools.SafeToString(Id)}";

        #endregion >> Identification Implementation 

        /// <summary>
        /// Overrides the base key with Entities.DomainGroups, which differs from the
        /// Entities.Domains key used by Domain.
        /// </summary>
        public override string TranslationGroupKey => "Entities.DomainGroups";
    }
}
