/*
 * Parses Oracle PL/SQL text with the General SQL Parser library once, at construction, and
 * collects what it finds into four public lists. Only when parsing returns 0 does the top-level
 * walk run. Packages are split into their variables, functions and procedures. Each procedure or
 * function gets its parameters, its declared variables and the text of its SELECT, UPDATE, INSERT
 * and DELETE statements. Procedure and function analysis appends to the shared Functions and
 * Procedures lists itself, so routines found inside packages also appear there.
 */
using System.Collections.Generic;
using System.Linq;
using gudusoft.gsqlparser;
using gudusoft.gsqlparser.nodes;
using gudusoft.gsqlparser.stmt;
using gudusoft.gsqlparser.stmt.oracle;

namespace SQLParser.CalreVik
{
    public class PLSQLParser
    {
        public string SqlContent { get; private set; }
        /// <summary>
        /// Packages holds only top-level packages. Functions and Procedures hold both standalone
        /// routines and those nested in packages. Variables holds only package-level declarations,
        /// never a routine's locals.
        /// </summary>
        public List<Package> Packages;
        public List<Variable> Variables;
        public List<Function> Functions;
        public List<Procedure> Procedures;

        public PLSQLParser(string sql)
        {
            Packages = new List<Package>();
            Variables = new List<Variable>();
            Functions = new List<Function>();
            Procedures = new List<Procedure>();
            SqlContent = sql;
            TGSqlParser parser = new TGSqlParser(EDbVendor.dbvoracle);
            parser.sqltext = SqlContent;
            var iRet = parser.parse();
            // On any nonzero parse result no analysis runs and every list stays empty rather than
            // an exception being raised.
            if (iRet == 0)
                Analyze(parser);
        }
        /// <summary>
        /// ToString returns Name, so these objects display by name, or as null when Name is unset.
        /// </summary>
        public abstract class AbstractWithName
        {
            public string Name { get; set; }
            public override string ToString() { return Name; }
        }

        public class Variable : AbstractWithName
        {
            public string DataType { get; set; }
        }

        public class Parameter : Variable
        {

        }

        /// <summary>
        /// Deriving from Procedure gives a Function the same content, parameter, variable and
        /// statement members, and a Function also passes an `is Procedure` test.
        /// </summary>
        public class Function : Procedure
        {
            public Variable ReturnVariable { get; set; }

        }
        public class Procedure : AbstractWithName
        {
            public string SqlContent { get; set; }
            public IEnumerable<Variable> Variables { get; set; }
            public IEnumerable<Parameter> Parameters { get; set; }
            public IEnumerable<string> Statements { get; set; }
        }

        public class Package : AbstractWithName
        {
            public string SqlContent { get; set; }
            public IEnumerable<Variable> Variables { get; set; }
            public IEnumerable<Function> Functions { get; set; }
            public IEnumerable<Procedure> Procedures { get; set; }

        }

        /// <summary>
        /// Statements keeps only DML statements that sit directly in the body's statement list, as
        /// text. The ToList calls force the lazy iterators to run now instead of on later reads.
        /// </summary>
        private Function Analyze(TPlsqlCreateFunction function)
        {
            var ret = new Function
            {
                SqlContent = function.ToString(),
                Name = function.getFunctionName().ToString(),
                Parameters = Analyze(function.getParameterDeclarations()).ToList(),
                Variables = Analyze(Cast(function.getStatements()).Where(e => e is TVarDeclStmt).Select(e => (TVarDeclStmt)e)).ToList(),
                Statements = Analyze(Cast(function.getStatements()).Where(e => e is TSelectSqlStatement
                || e is TUpdateSqlStatement
                || e is TInsertSqlStatement
                || e is TDeleteSqlStatement).Select(e => e)).ToList()

            };

            // Registering here means functions reached through a package are recorded even though
            // the package also keeps its own copy.
            this.Functions.Add(ret);
            return ret;
        }

        /// <summary>
        /// Adapts TStatementList to IEnumerable so LINQ filtering works, casting each element to
        /// TCustomSqlStatement.
        /// </summary>
        private IEnumerable<TCustomSqlStatement> Cast(TStatementList lst)
        {
            foreach (TCustomSqlStatement stmt in lst)
                yield return stmt;

        }

        /// <summary>
        /// Lazily yields one Variable per declaration. A null or empty input gives an empty
        /// sequence. Unlike the single-declaration overload, it does not add to this.Variables, so
        /// routine locals stay out of the parser-wide list.
        /// </summary>
        private IEnumerable<Variable> Analyze(IEnumerable<TVarDeclStmt> stmt)
        {
            if (stmt != null && stmt.Any())
            {
                foreach (var sql in stmt)
                {
                    Variable ret = new Variable
                    {
                        Name = sql.getElementName().ToString(),
                        DataType = sql.getDataType().ToString()
                    };
                    yield return ret;
                }
            }
        }

        /// <summary>
        /// Yields each statement's full text, lazily, in source order.
        /// </summary>
        private IEnumerable<string> Analyze(IEnumerable<TCustomSqlStatement> stmt)
        {
            foreach (var sql in stmt)
                yield return sql.ToString();
        }

        /// <summary>
        /// Used for package-level declarations. A null input returns null, and the result is also
        /// appended to this.Variables.
        /// </summary>
        private Variable Analyze(TVarDeclStmt variable)
        {
            if (variable == null)
                return null;

            Variable ret = new Variable
            {
                Name = variable.getElementName().ToString(),
                DataType = variable.getDataType().ToString()
            };
            this.Variables.Add(ret);
            return ret;
        }

        private Procedure Analyze(TPlsqlCreateProcedure procedure)
        {
            Procedure ret = new Procedure
            {
                Name = procedure.getProcedureName().ToString(),
                SqlContent = procedure.ToString(),
                Parameters = Analyze(procedure.getParameterDeclarations()).ToList(),
                Variables = Analyze(Cast(procedure.getStatements()).Where(e => e is TVarDeclStmt).Select(e => (TVarDeclStmt)e)).ToList(),
                Statements = Analyze(Cast(procedure.getStatements())
                .Where(e => e is TSelectSqlStatement
                || e is TUpdateSqlStatement
                || e is TInsertSqlStatement
                || e is TDeleteSqlStatement)
                .Select(e => e)).ToList()
            };
            this.Procedures.Add(ret);
            return ret;
        }

        /// <summary>
        /// A null list yields nothing. Each declaration becomes a Parameter holding the name and
        /// data type as text.
        /// </summary>
        private IEnumerable<Parameter> Analyze(TParameterDeclarationList lst)
        {
            if (lst != null)
                foreach (TParameterDeclaration p in lst)
                {
                    var ret = new Parameter()
                    {
                        Name = p.getParameterName().ToString(),
                        DataType = p.getDataType().ToString()
                    };
                    yield return ret;
                }

        }

        /// <summary>
        /// Dispatches each package statement by type. Statements that are not variable, function or
        /// procedure declarations are ignored.
        /// </summary>
        private Package Analyze(TPlsqlCreatePackage package)
        {
            if (package == null)
                return null;

            List<Variable> variables = new List<Variable>();
            List<Function> functions = new List<Function>();
            List<Procedure> procedures = new List<Procedure>();

            // A package with no statements still yields a Package with three empty lists.
            if (package.getStatements() != null)
                foreach (var st in package.getStatements())
                    if (st is TVarDeclStmt)
                        variables.Add(Analyze((TVarDeclStmt)st));
                    else if (st is TPlsqlCreateFunction)
                        functions.Add(Analyze((TPlsqlCreateFunction)st));
                    else if (st is TPlsqlCreateProcedure)
                        procedures.Add(Analyze((TPlsqlCreateProcedure)st));

            // The Package is returned, not registered; the caller adds it to Packages.
            return new Package
            {
                Name = package.getPackageName().ToString(),
                SqlContent = package.ToString(),
                Variables = variables,
                Functions = functions,
                Procedures = procedures
            };
        }

        /// <summary>
        /// Only top-level statements are examined, and other statement kinds are skipped.
        /// </summary>
        private void Analyze(TGSqlParser sqlparser)
        {
            foreach (TCustomSqlStatement stmt in sqlparser.sqlstatements)
            {
                if (stmt is TPlsqlCreatePackage)
                {
                    this.Packages.Add(Analyze((TPlsqlCreatePackage)stmt));
                }
                else if (stmt is TPlsqlCreateProcedure)
                {
                    // The return value is discarded because the procedure overload has already
                    // appended to Procedures.
                    Analyze((TPlsqlCreateProcedure)stmt);
                }
                else if (stmt is TPlsqlCreateFunction)
                {
                    Analyze((TPlsqlCreateFunction)stmt);
                }
            }
        }
    }
}
