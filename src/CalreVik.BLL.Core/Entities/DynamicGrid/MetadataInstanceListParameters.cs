/*
 * Prepares the parameters of a metadata instance list stored procedure. LoadGridParameters copies
 * paging from a FilterDTO and turns its TelerikFilter and TelerikSort into SQL WHERE and ORDER BY
 * text, kept in Where and OrderBy. GetSerializedParameters then writes the public properties as
 * JSON. The domain and language services serve only to turn a domain label typed in a filter into
 * a domain id. The Where and OrderBy set by the constructor equal the fallbacks used for an empty
 * filter or sort.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.Contracts.Constants.Stored_procedure;
using CalreVik.DAL.Criteria;
using CalreVik.Framework.Criteria.FilterCriteria;
using CalreVik.Framework.Criteria.SortCriteria;
using CalreVik.Framework.DAL.StoredProcedureExecution;
using Newtonsoft.Json;
using System.Text.RegularExpressions;

namespace CalreVik.BLL.Core.Entities.DynamicGrid
{
    /// <summary>
    /// Paramètres pour la procédure stockée "GetMetadataInstanceList"
    /// </summary>
    [Serializable]
    public class MetadataInstanceListParameters : ISerializableParameter
    {
        #region >> Fields
        /// <summary>
        /// Looks up domains by label when a filter targets DomainId, in the language that
        /// LanguageId resolves to.
        /// </summary>
        private readonly IDomainService _domainService;
        private readonly ILanguageService _languageService;
        #endregion >> Fields

        #region >> Public API

        /// <summary>
        /// Id du type de métadonnées
        /// </summary>
        public long MetadataTypeId { get; set; }
        public long LanguageId { get; set; }

        /// <summary>
        /// Filtres de sécurité prédéfinis, généralement issues du profil
        /// de l'utilisateur
        /// </summary>
        public List<SecurityFilter> SecurityFilters { get; set; }

        /// <summary>
        /// Index de début de la selection
        /// </summary>
        public int Skip { get; set; }

        /// <summary>
        /// Index de fin de la sélection
        /// </summary>
        public int Take { get; set; }

        /// <summary>
        /// Clause SQL générée pour le where
        /// </summary>
        public string Where { get; private set; }

        /// <summary>
        /// Clause SQL générée pour le Order By
        /// </summary>
        public string OrderBy { get; private set; }
        public StoredProcedureRequestModeEnum RequestMode { get; set; }

        #endregion >> Public API

        #region >> Constructor
        public MetadataInstanceListParameters(IDomainService domainService, ILanguageService languageService)
        {
            _domainService = domainService;
            _languageService = languageService;
            SecurityFilters = new List<SecurityFilter>();
            Where = "WHERE MetadataId IS NOT NULL";
            OrderBy = "ORDER BY MetadataId";
        }
        #endregion >> Constructor

        #region >> Methods
        /// <summary>
        /// Génère la clause where à partir du filtre ou des métadonnées sélectionnées pour l'export
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="selectedMetadataInstancesForExport"></param>
        public string GenerateWhereClause(TelerikFilter filter, List<long> selectedMetadataInstancesForExport)
        {
            // An explicit selection wins and the filter is ignored entirely: ids 3 and 7 give
            // WHERE MetadataId IN (3,7). The list must not be null.
            if (selectedMetadataInstancesForExport.Any())
            {
                string metadataIdsCondition = string.Join(",", selectedMetadataInstancesForExport);
                return $@"WHERE MetadataId IN ({metadataIdsCondition})";
            }
            else if (filter == null || filter.Filters == null || !filter.Filters.Any())
            {
                return "WHERE MetadataId IS NOT NULL";
            }

            // Outer filters are groups whose inner filters are rewritten in place on the caller's
            // object. The same filter can't be fed through twice, because an already extracted
            // name no longer matches the bracket pattern and comes back empty.
            filter.Filters.ForEach(f =>
            {
                f.Filters.ForEach(f =>
                {
                    //On récupère le nom de la colonne
                    f.Field = ExtractFieldName(f.Field);

                    //On convertit les columns dates en timezone UTC avant de les intégrer dans la requête where.
                    if (f.Field == "CreationTime_Internal" || f.Field == "UpdateTime_Internal")
                    {
                        // The typed date is parsed, turned to UTC, passed through the
                        // user-timezone conversion and rewritten in a fixed format. An unparsable
                        // value makes DateTime.Parse throw.
                        DateTime userDateTime = DateTime.Parse(f.Value).ToUniversalTime();
                        userDateTime = DateTime.SpecifyKind(userDateTime, DateTimeKind.Utc);
                        DateTime utcDateTime = DataTypeConversionManager.ConvertFromTimezoneUserToUtc(userDateTime);
                        f.Value = $"{utcDateTime:yyyy-MM-dd HH:mm:ss}";
                        // The formatted date holds no quotes, so the quote doubling below is
                        // skipped.
                        return;
                    }

                    // The grid sends the domain label, and the first domain whose label matches in
                    // the request language supplies the id. Without a match, the label falls
                    // through and is kept as the value, with its quotes doubled.
                    if (f.Field == "DomainId")
                    {
                        var language = _languageService.GetById(LanguageId);
                        var filteredDomain = _domainService.GetByLabel(f.Value, language).FirstOrDefault();

                        if (filteredDomain != null)
                        {
                            f.Value = filteredDomain.Id.ToString();
                            return;
                        }
                    }

                    if (f.Value != null)
                    {
                        // Doubling single quotes keeps a value such as it's inside one SQL string
                        // literal as it''s.
                        f.Value = f.Value.Replace("'", "''");
                    }
                });
            });

            // The condition text comes from TelerikFilter.WhereClause, wrapped in parentheses
            // after WHERE.
            return $@"WHERE ({filter.WhereClause()})";
        }

        /// <summary>
        /// Génère la clause order by en fonction d'une liste de champs à trier
        /// </summary>
        /// <param name="sort"></param>
        public string GenerateOrderByClause(TelerikSort sort)
        {
            // A missing or empty sort falls back to ordering by MetadataId, matching the
            // constructor default.
            if (sort == null || sort.Sorts == null || !sort.Sorts.Any())
            {
                return "ORDER BY MetadataId";
            }

            // Names are extracted before deduplication, so headers naming the same field collapse
            // together. DistinctBy then keeps the first sort given for each field.
            sort.Sorts.ForEach(s => s.Field = ExtractFieldName(s.Field));
            //On enlève les doublons. Normalement cela n'est pas supposé arriver mais au cas où il y
            //en aurait on préfère les retirer pour que les colonnes et les données ne se décale pas pour l'utilisateur

            sort.Sorts = sort.Sorts.DistinctBy(s => s.Field).ToList();
            return $@"ORDER BY {sort.OrderByClause()}";
        }

        /// <summary>
        /// Génère la clause order by en fonction d'une liste de champs à trier
        /// </summary>
        /// <param name="orderByConditions"></param>
        public void GenerateOrderByClause(Dictionary<string, StoredProcedureRequestOrderByEnum> orderByConditions)
        {
            // Unlike the other overload, this one stores the clause in OrderBy instead of
            // returning it. Each pair becomes the column name, a space and the enum member name,
            // and the pairs are joined by " , ".
            var query = string.Join(" , ", orderByConditions.Select(x => x.Key + " " + x.Value.ToString()));
            OrderBy = $@"ORDER BY {query}";
        }

        /// <summary>
        /// Retourne le nom du champ à partir de la colonne
        /// </summary>
        private string ExtractFieldName(string columnHeader)
        {
            // StateId arrives as a plain name, not in the bracket form, and maps straight to
            // StateId_Internal.
            if (columnHeader == "StateId")
            {
                return "StateId_Internal";
            }

            // Captures the text between [" and "] or between [' and '], so a header like
            // dataItem["Title"] yields Title. With no match, the group value is an empty string.
            var regex = new Regex(@"\[(\""|')(?<FieldName>[^\\]+)(\""|')\]");

            return regex.Match(columnHeader).Groups["FieldName"].Value;
        }

        /// <summary>
        /// Chargement des valeurs des filtres et des pages récupérés dans la requête.
        /// </summary>
        public void LoadGridParameters(FilterDTO parameters)
        {
            // LanguageId must be set before this call, since the where clause uses it to resolve
            // domain labels.
            Take = parameters.Take;
            Skip = parameters.Skip;
            Where = GenerateWhereClause(parameters.Filter, parameters.MetadataInstanceIds);
            OrderBy = GenerateOrderByClause(parameters.Sort);
        }

        #endregion >> Methods

        #region >> ISerializableParameter implementation
        /// <summary>
        /// Renvoie les paramètres de la procédure stockée sous la forme d'une chaîne JSON
        /// </summary>
        public string GetSerializedParameters()
        {
            // Json.NET writes only public properties, so the service fields stay out, and Where
            // and OrderBy are sent as built.
            return JsonConvert.SerializeObject(this);
        }
        #endregion >> ISerializableParameter implementation

        public override string ToString()
        {
            return $"Parameters\r" +
                $"MetadataTypeId : {MetadataTypeId},\r" +
                $"SecurityFilters : {SecurityFilters},\r" +
                $"LanguageId : {LanguageId},\r" +
                $"Skip : {Skip},\r" +
                $"Take : {Take},\r" +
                $"Where : {Where},\r" +
                $"OrderBy : {OrderBy},\r" +
                $"RequestMode : {RequestMode}";
        }
    }
}
