/*
 * Parses Oracle PL/SQL text with the General SQL Parser and builds a simple model of packages,
 * procedures and functions, with their parameters, local variables and DML statement text. The
 * constructor runs the parse and walks the top-level statements only if it succeeds. Packages
 * recurse into their own members. Procedures, functions and package variables found inside
 * packages are also added to the parser-level lists, so those lists hold both top-level and
 * packaged items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using gudusoft.gsqlparser;
using gudusoft.gsqlparser.stmt.oracle;

namespace SQLParser.CalreVik
{
    public class PLSQLParser
    {

        /// <summary>
        /// Holds only top-level package statements; packages are not collected from anywhere else.
        /// </summary>
        public List<Package> Packages;
        /// <summary>
        /// Filled only with package-level variable declarations; local variables of procedures and
        /// functions are kept only on their owning object.
        /// </summary>
        public List<Variable> Variables;
        public List<Function> Functions;
        public List<Procedure> Procedures;

        public string SqlContent { get; private set; }
        public PLSQLParser(string sql)
        {
            this.Packages = new List<Package>();
            this.Variables = new List<Variable>();
            this.Functions = new List<Function>();
            this.Procedures = new List<Procedure>();
            this.SqlContent = sql;
            // Uses the Oracle vendor setting so PL/SQL constructs such as packages and procedure
            // bodies are recognised.
            TGSqlParser parser = new TGSqlParser(gudusoft.gsqlparser.EDbVendor.dbvoracle);
            parser.sqltext = this.SqlContent;
            // A nonzero parse result skips analysis entirely, leaving all four lists empty instead
            // of throwing.
            if (parser.parse() == 0)
            {
                this.Analyze(parser);
            }
        }

        Function Analyze(TPlsqlCreateFunction function)
        {
            // Built the same way as a procedure. Statements keeps only select, update, insert and
            // delete entries that sit directly in the body's statement list; DML nested inside
            // other statements is not reached, because Cast enumerates only that list.
            var _function = new Function
            {
                SqlContent = function.String,
                Name = function.FunctionName.ToString(),
                Parameters = Analyze(function.ParameterDeclarations).ToList(),
                Variables = Analyze(Cast(function.Statements).Where(e => e is gudusoft.gsqlparser.nodes.TVarDeclStmt).Select(e => (gudusoft.gsqlparser.nodes.TVarDeclStmt)e)).ToList(),
                Statements = Analyze(
                    Cast(function.Statements)
                    .Where(e => e is gudusoft.gsqlparser.stmt.TSelectSqlStatement || e is gudusoft.gsqlparser.stmt.TUpdateSqlStatement || e is gudusoft.gsqlparser.stmt.TInsertSqlStatement || e is gudusoft.gsqlparser.stmt.TDeleteSqlStatement)
                    .Select(e => e)
                ).ToList()
            };
            // Registering here means packaged functions appear both in their package and in the
            // parser-level list.
            this.Functions.Add(_function);
            return _function;
        }

        /// <summary>
        /// Turns the statement list into a typed sequence so it can be filtered with LINQ; the
        /// foreach casts each element to TCustomSqlStatement.
        /// </summary>
        IEnumerable<gudusoft.gsqlparser.TCustomSqlStatement> Cast(TStatementList lst)
        {
            foreach (TCustomSqlStatement sql in lst)
            {
                yield return sql;
            }
        }

        /// <summary>
        /// Lazy sequence: a null or empty input yields nothing. The Any check enumerates the source
        /// once before the main loop does.
        /// </summary>
        IEnumerable<Variable> Analyze(IEnumerable<gudusoft.gsqlparser.nodes.TVarDeclStmt> stmt)
        {
            if (stmt == null) yield break;
            if (!stmt.Any()) yield break;
            foreach (var item in stmt)
            {
                // Local variables built here are not added to the parser-level Variables list,
                // unlike those from the single-declaration overload.
                yield return new Variable
                {
                    Name = item.ElementName.ToString(),
                    DataType = item.DataType.ToString()
                };
            }
        }

        /// <summary>
        /// Yields the source text of each statement rather than the statement objects, so callers
        /// lose the parse tree.
        /// </summary>
        IEnumerable<string> Analyze(IEnumerable<TCustomSqlStatement> stmt)
        {
            foreach (var item in stmt)
            {
                yield return item.String;
            }
        }

        /// <summary>
        /// A null declaration returns null without registering anything; otherwise the variable is
        /// recorded globally and returned for the caller's own list.
        /// </summary>
        Variable Analyze(gudusoft.gsqlparser.nodes.TVarDeclStmt variable)
        {
            if (variable == null)
            {
                return null;
            }
            else
            {
                var _variable = new Variable { Name = variable.ElementName.ToString(), DataType = variable.DataType.ToString() };
                this.Variables.Add(_variable);
                return _variable;
            }
        }

        Procedure Analyze(TPlsqlCreateProcedure procedure)
        {
            var _procedure = new Procedure
            {
                Name = procedure.ProcedureName.ToString(),
                SqlContent = procedure.String,
                Parameters = Analyze(procedure.ParameterDeclarations).ToList(),
                Variables = Analyze(Cast(procedure.Statements).Where(e => e is gudusoft.gsqlparser.nodes.TVarDeclStmt).Select(e => (gudusoft.gsqlparser.nodes.TVarDeclStmt)e)).ToList(),
                Statements= Analyze(
                    Cast(procedure.Statements)
                    .Where(e=> e is gudusoft.gsqlparser.stmt.TSelectSqlStatement || e is gudusoft.gsqlparser.stmt.TUpdateSqlStatement || e is gudusoft.gsqlparser.stmt.TInsertSqlStatement || e is gudusoft.gsqlparser.stmt.TDeleteSqlStatement )
                    .Select(e=>e)
                ).ToList()
            };
            // As with functions, a packaged procedure ends up in both its package and this list.
            this.Procedures.Add(_procedure);
            return _procedure;
        }

        /// <summary>
        /// A null parameter list produces an empty sequence, so ToList on the result is an empty
        /// list rather than null.
        /// </summary>
        IEnumerable<Parameter> Analyze(gudusoft.gsqlparser.nodes.TParameterDeclarationList lst)
        {
            if (lst != null)
            {
                foreach (gudusoft.gsqlparser.nodes.TParameterDeclaration param in lst)
                {
                    yield return new Parameter
                    {
                        Name = param.ParameterName.ToString(),
                        DataType = param.DataType.ToString()
                    };
                }
            }
        }

        /// <summary>
        /// Returns null for a null package. Members are dispatched by runtime type, and any
        /// statement that is not a variable, function or procedure declaration is ignored.
        /// </summary>
        Package Analyze(TPlsqlCreatePackage package)
        {
            if (package == null) return null;
            var variables = new List<Variable>();
            var functions = new List<Function>();
            var procedures = new List<Procedure>();
            if (package.Statements != null)
            {
                // Each member goes through the same Analyze overloads used at top level, which
                // also register it on the parser.
                foreach (object statement in package.Statements)
                {
                    if (statement is gudusoft.gsqlparser.nodes.TVarDeclStmt)
                    {
                        variables.Add(this.Analyze((gudusoft.gsqlparser.nodes.TVarDeclStmt)statement));
                    }
                    else if (statement is TPlsqlCreateFunction)
                    {
                        functions.Add(this.Analyze((TPlsqlCreateFunction)statement));
                    }
                    else if (statement is TPlsqlCreateProcedure)
                    {
                        procedures.Add(this.Analyze((TPlsqlCreateProcedure)statement));
                    }
                }
            }
            return new Package
            {
                Name = package.PackageName.ToString(),
                SqlContent = package.String,
                Variables = variables,
                Functions = functions,
                Procedures = procedures
            };
        }

        /// <summary>
        /// Dispatches only packages, procedures and functions; all other top-level statements are
        /// skipped.
        /// </summary>
        void Analyze(TGSqlParser sqlparser)
        {
            foreach (object statement in sqlparser.sqlstatements)
            {
                if (statement is TPlsqlCreatePackage)
                {
                    this.Packages.Add(this.Analyze((TPlsqlCreatePackage)statement));
                }
                else if (statement is TPlsqlCreateProcedure)
                {
                    // The returned object is discarded because the overload has already added it
                    // to Procedures.
                    this.Analyze((TPlsqlCreateProcedure)statement);
                }
                else if (statement is TPlsqlCreateFunction)
                {
                    this.Analyze((TPlsqlCreateFunction)statement);
                }
            }
        }

        public abstract class AbstractWithName
        {
            public string Name { get; set; }
            /// <summary>
            /// Lets instances print as their name, for example in lists or debugging output.
            /// </summary>
            public override string ToString()
            {
                return this.Name;
            }
        }

        public class Variable : AbstractWithName
        {
            public string DataType { get; set; }
        }
        /// <summary>
        /// Has the same shape as Variable; it is a separate type so parameters can be told apart
        /// from local variables.
        /// </summary>
        public class Parameter : Variable { }

        /// <summary>
        /// Inherits SqlContent, Variables, Parameters and Statements from Procedure, so code that
        /// handles procedures also accepts functions.
        /// </summary>
        public class Function : Procedure
        {
            public Variable ReturnVariable { get; set; }
        }

        public class Procedure: AbstractWithName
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
    }
}
