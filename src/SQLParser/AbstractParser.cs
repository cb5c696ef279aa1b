#region Using directives
using System;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SQLParser.Model;
using gudusoft.gsqlparser;
using SQLParser.Exception;
#endregion

namespace SQLParser
{
	/// <summary>
	/// Description of AbstractParser.
	/// </summary>
	public abstract class AbstractParser : IDisposable
	{        


        /// <summary>
        /// Collection de Base de donées
        /// </summary>
        protected List<Base> lstBases;     
        
        /// <summary>
        /// Collection de tables.
        /// </summary>
        protected List<Table> lstTables;

        /// <summary>
        /// Collection de colonnes.
        /// </summary>
        protected List<Column> lstColumns;

        /// <summary>
        /// Collectino de relation sur les colonnes.
        /// </summary>
        protected List<Relation> lstRelations;

        /// <summary>
        /// flag to avoid dispose multi
        /// </summary>
        private bool disposed;

        protected AbstractParser()
		{
            lstBases = new List<Base>();
            lstTables = new List<Table>();
            lstColumns = new List<Column>();
            lstRelations = new List<Relation>();			
		}
        
		/// <summary>
		/// Requete fourni par l'utilisateur
		/// </summary>
		protected internal string SqlContent { get; set; }

        /// <summary>
        /// Requete retravaillée en interne
        /// </summary>
        internal string SqlAfterModif { get; set; }

        /// <summary>
        /// Vendor de la base de donnée
        /// </summary>
        protected EDbVendorEnum Vendor { get; set; }

        /// <summary>
        /// indique si on active les logs
        /// </summary>
        protected Boolean Log { get; set; }

        /// <summary>
        /// Stock une base de donnée en read only
        /// </summary>
        public IEnumerable<Base> Bases { get { return lstBases; } }

        /// <summary>
        /// Stock des table en read only
        /// </summary>
        public IEnumerable<Table> Tables { get { return lstTables; } }

        /// <summary>
        /// Stock des colonnes en read only
        /// </summary>
        public IEnumerable<Column> Columns { get { return lstColumns; } }

        /// <summary>
        /// Stock des relations en read only
        /// </summary>
        public IEnumerable<Relation> Relations { get { return lstRelations; } }

        /// <summary>
        /// Stock des relations entieres
        /// </summary>
        public IEnumerable<RelationTable> RelationTables { 
            get
            {
                List<RelationTable> lstRelationsTables = new List<RelationTable>();
                // Relations are cast to table level and kept once each by equality, so several
                // column links between the same two tables give one RelationTable, in first-seen
                // order.
                foreach (RelationTable r in Relations.Select(r => r.Cast()).ToList())
                {
                    if(!lstRelationsTables.Contains(r))
                        lstRelationsTables.Add(r);
                }
                return lstRelationsTables;
            } 
        }

        /// <summary>
        /// Nettoie la requete fournie ou interne 
        /// en fonction du type DB.
        /// </summary>
        /// <param name="sql">requete brut SQL</param>
        /// <param name="vendor">type de DB</param>
        /// <returns>requete nettoyé</returns>
        protected string CleanSql(string sql, EDbVendorEnum vendor)
        {
            return sql.Clean(vendor);
        }

        /// <summary>
        /// Nettoie la requete en cours en interne 
        /// </summary>
        /// <returns></returns>
        private string CleanSql()
        {
            return CleanSql(SqlContent, Vendor);
        }

        /// <summary>
        /// Generation d'une tabe par son nom
        /// </summary>
        /// <param name="name">nom de la table</param>
        /// <returns>Table génférée</returns>
        protected Table GenerateTableByName(String name)
        {
            return GenerateTableByName(name, String.Empty);
        }

        /// <summary>
        /// Generation d'une tabe par son nom et alias
        /// </summary>
        /// <param name="name">nom de la table</param>
        /// <param name="alias">alias de la table</param>
        /// <returns>Table génférée</returns>
        protected Table GenerateTableByName(String name, String alias)
        {
            // The name decides how much of the path becomes the base: one dot gives base.table,
            // two dots give the middle part as base except for Databricks and Snowflake, where the
            // first two parts form the base.
            Table tbl = null;
            if (name.Contains("."))
            {
                var nameParts = name.Split('.');
                if (nameParts.Length == 2)
                {
                    // An existing equal base is reused, so every table in the same base shares one
                    // Base instance in lstBases.
                    Base tableBase = new Base(nameParts[0]);
                    if (!lstBases.Contains(tableBase))
                        lstBases.Add(tableBase);
                    else
                        tableBase = lstBases.Where(b => b.Equals(tableBase)).FirstOrDefault();
                    tbl = new Table(nameParts[1], alias, tableBase);
                }
                else if (nameParts.Length == 3)
                {
                    // For Databricks and Snowflake, "cat.sch.tbl" gives base "cat.sch" and table
                    // "tbl"; the early return skips the Oracle link handling below.
                    if (Vendor == EDbVendorEnum.Databricks || Vendor == EDbVendorEnum.Snowflake)
                    {
                        Base tableBase = new Base(nameParts[0] + "." + nameParts[1]);
                        if (!lstBases.Contains(tableBase))
                            lstBases.Add(tableBase);
                        else
                            tableBase = lstBases.Where(b => b.Equals(tableBase)).FirstOrDefault();
                        tbl = new Table(nameParts[2], alias, tableBase);
                        return tbl;
                    }
                }
                // For other vendors, "db.owner.tbl" keeps only "owner" as the base, and so does
                // "srv.db.owner.tbl".
                if (nameParts.Length >= 3)
                {
                    Base tableBase = new Base(nameParts[nameParts.Length - 2]);
                    if (!lstBases.Contains(tableBase))
                        lstBases.Add(tableBase);
                    else
                        tableBase = lstBases.Where(b => b.Equals(tableBase)).FirstOrDefault();
                    tbl = new Table(nameParts[nameParts.Length - 1], alias, tableBase);
                }
            }
            else
            {
                // A name without a dot gets no base.
                tbl = new Table(name, alias);
            }

            
            if (Vendor == EDbVendorEnum.Oracle && tbl != null && tbl.Name.Contains("@"))
            {
                // The link is split from the raw name, so "sch.tbl@lnk" gives table "tbl" and link
                // "lnk" while keeping the base found above.
                string[] tmpLinked = name.Split('@');
                DbLink link = new DbLink(tmpLinked[1]);
                string tmpName = tmpLinked[0];
                if (tmpName.Contains('.'))
                    tmpName = tmpName.Split('.')[1];
                tbl = new TableLinked(tmpName, alias, tbl.Base, link);
            }

            return tbl;
        }

        /// <summary>
        /// Generation d'une tabe par son nom, ajoutée au parser si demandé
        /// </summary>
        /// <param name="name">nom de la table</param>
        /// <param name="addToParser">ajoute la table au parser</param>
        /// <returns>Table génférée</returns>
        protected Table GenerateTableByName(String name, bool addToParser)
        {
            // Called without an alias, so the table is added with an empty alias.
            Table tbl = GenerateTableByName(name);


            // The Contains check relies on Table equality, so an equal table already held is not
            // added twice and the new instance is still returned.
            if (addToParser)
                if (!lstTables.Contains(tbl))
                    lstTables.Add(tbl);

            return tbl;
            
        }

        /// <summary>
        /// Cherche une colonne par nom et nom de la table sur un parser
        /// </summary>
        /// <param name="name">nom de la colonne</param>
        /// <param name="tableName">nom de la table</param>
        /// <returns>colonne geréneré, vide si non trouvé</returns>
        protected Column FindColumn(String name, String tableName)
        {
            // The match depends on how Column and Table compare against a plain string.
            return Columns.Where(col => col.Equals(name) && col.Table.Equals(tableName)).FirstOrDefault();
        }

        /// <summary>
        /// Ajout de tous les tables correspondant aux relations
        /// </summary>
        protected void AppendTableForRelation()
        {
            // Distinct only removes duplicates inside each batch; an item already in a list is
            // added again, so repeated calls can duplicate entries.
            lstBases.AddRange(RelationTables.GetBases().Distinct());
            lstTables.AddRange(RelationTables.GetTables().Distinct());
            lstColumns.AddRange(RelationTables.GetColumns().Distinct());            
            // Run after all three lists are filled, because each table is pruned against the full
            // column list and each base against the full table list.
            lstTables.ForEach(lst => lst.RemoveAll(lstColumns));
            lstBases.ForEach(lst => lst.RemoveAll(lstTables));
        }

        /// <summary>
        /// Verification de la syntaxe SQL
        /// </summary>
        /// <returns>retourne true si il n'y a pas d'erreur, sinon une exception</returns>
        protected bool CheckForSyntaxeError()
        {
            
            // A fresh parser on SqlAfterModif, so that text must be set before this call; a
            // failing parse throws instead of returning false.
            TGSqlParser sqlParser = new TGSqlParser(DbVendorExtension.GetEDbVendor(Vendor));
            sqlParser.sqltext = SqlAfterModif;
            int ret = sqlParser.parse();

            if (ret != 0)
            {
                throw new ParserExceptionSyntaxError(this, sqlParser.getErrormessage());
            }
            return true;
        }

        /// <summary>
        /// Trouve l'alias d'une colonne à l'aide du Regex
        /// </summary>
        /// <param name="column">colonne cherché l'alias</param>
        /// <returns>Alias trouvé</returns>
        public string FindAlias(SQLParser.Model.Column column)
        {
            // Constants, star columns and unnamed columns have no alias, so an empty string is
            // returned for them.
            if (column == null || String.IsNullOrEmpty(column.Name) || column.IsConstant || column.IsSqlStar)
                return String.Empty;

            // The column name goes into the pattern escaped, and only the first "prefix.column"
            // match is used; "t1.id" gives "t1".
            var regular = new Regex(String.Format(@"(?i)(?<columnWithAlias>(?<alias>[\w]*)\.(?<column>{0})(?!\w))",Regex.Escape(column.Name)));
            Match lst = regular.Match(SqlAfterModif);

            var title = String.Empty;
            if (lst != null && lst.Success)
            {
                if (lst.Success)
                {
                    if (String.IsNullOrEmpty(title) || title.Equals(lst.Groups["alias"].Value, StringComparison.CurrentCultureIgnoreCase))
                    {
                        title = lst.Groups["alias"].Value;
                    }else
                        return String.Empty;
                }
            }

            return title;
        }

        /// <summary>
        /// Free any ressources 
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Later calls do nothing; after disposal the lists are null and the list properties
            // return null.
            if (!disposed)
            {
                if (disposing)
                {
                    // delete all managed role here
                    lstRelations = null;
                    lstBases = null;
                    lstTables = null;
                    lstColumns = null;
                    SqlContent = null;
                    SqlAfterModif = null;
                }

                disposed = true;
            }
        }

        /// <summary>
        /// dispose ressources function
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }




    }
}
