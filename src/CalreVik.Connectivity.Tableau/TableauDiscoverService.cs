/*
 * Builds the discovery tree from TableauService data. Top-level projects become RepositoryElement
 * nodes, child projects are nested under their parent by ParentProjectId, and each workbook
 * becomes a DocumentElement under the node whose Uid matches its project id.
 * GenerateCartographyElement calls ExtractWorkBooks and ExtractRepositories first, then sorts and
 * reads TableauService's Projects and WorkBooks lists.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using Tableau.XmlEntity.Api;
using Tableau.XmlEntity.Signin;
using NLog;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Tableau.XmlEntity.Api;

namespace CalreVik.Connectivity.Tableau
{
    public class TableauDiscoverService
    {
        private TableauConnectionProvider _provider;
        private SignIn? _signIn;
        private TableauService _tableauService;

        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        public TableauDiscoverService(TableauConnectionProvider provider, SignIn signIn)
        {
            _provider = provider;
            _signIn = signIn;
            _tableauService = new TableauService(provider, signIn);
        }

        /// <summary>
        /// Returns one root element per project without a parent. Each root contains its
        /// sub-project subtree and the workbooks of that project.
        /// </summary>
        public CartographyResult GenerateCartographyElement()
        {
            _tableauService.ExtractWorkBooks();
            _tableauService.ExtractRepositories();
            var cartographyResult = new CartographyResult();
            // Both lists are sorted by Name with nulls first, so names b, null, a come out as
            // null, a, b. Because the sort works in place on TableauService's lists, every later
            // lookup sees this order.
            _tableauService.Projects.Sort((x, y) => x.Name == null && y.Name == null ? 0 : (x.Name == null ? -1 : (y.Name == null ? 1 : x.Name.CompareTo(y.Name))));
            _tableauService.WorkBooks.Sort((x, y) => x.Name == null && y.Name == null ? 0 : (x.Name == null ? -1 : (y.Name == null ? 1 : x.Name.CompareTo(y.Name))));
            // A project counts as top level only when ParentProjectId is null.
            foreach (var project in _tableauService.Projects.Where(p => p.ParentProjectId == null))
            {
                // For a project with Repository "R" and Name "Sales", InternalIdentifiant is
                // "R.Sales".
                var repository = new RepositoryElement
                {
                    Name = project.Name,
                    Uid = project.Id,
                    InternalIdentifiant = project.Repository + "." + project.Name
                };
                var subRepository = _tableauService.Projects.Where(p => p.ParentProjectId != null && p.ParentProjectId == project.Id);
                if (subRepository.Any())
                {
                    CreateRepositoriesElement(subRepository, repository);
                }
                // DateTime.Parse in CreateDocumentElement throws on a null or unparsable date. The
                // exception is written to the console, workbooks already added stay, the remaining
                // ones in that project are skipped, and the repository is still added.
                try
                {
                    var projectWorkbooks = _tableauService.WorkBooks.Where(w => w.Project != null && w.Project.Id == project.Id);
                    if (projectWorkbooks.Any())
                    {
                        CreateDocumentElement(projectWorkbooks, repository);
                    }
                } catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
                

                cartographyResult.CartographyElements.Add(repository);
            }

            return cartographyResult;
        }



        /// <summary>
        /// Adds one DocumentElement per workbook. Its InternalIdentifiant is ContentUrl plus "."
        /// plus Name, so ContentUrl "sales" and Name "Q1" give "sales.Q1".
        /// </summary>
        private void CreateDocumentElement(IEnumerable<WorkBook> workbooks, RepositoryElement repository)
        {
            foreach (var w in workbooks)
            {
                var d = new DocumentElement
                {
                    Name = w.Name,
                    Uid = w.Id,
                    CreatedAt = DateTime.Parse(w.CreatedAt),
                    UpdatedAt = DateTime.Parse(w.UpdatedAt),
                    Path = w.ContentUrl,
                    InternalIdentifiant = w.ContentUrl + "." + w.Name
                };

                repository.AddElement(d);
            }
        }


        /// <summary>
        /// Recurses depth-first over child projects. Each child's InternalIdentifiant extends its
        /// parent's, so "R.Sales" with child "Q1" gives "R.Sales.Q1". Grandchildren and workbooks
        /// are attached before the child is added to its parent.
        /// </summary>
        private void CreateRepositoriesElement(IEnumerable<Project> subRepository, RepositoryElement repository)
        {
            foreach (var subRepositoryXml in subRepository)
            {
                var subRepositoryElement = new RepositoryElement
                {
                    Name = subRepositoryXml.Name,
                    Uid = subRepositoryXml.Id,
                    InternalIdentifiant = repository.InternalIdentifiant + "." + subRepositoryXml.Name
                };
                // The recursion stops at projects that have no children.
                var nextSubRepository = _tableauService.Projects.Where(p => p.ParentProjectId != null && p.ParentProjectId == subRepositoryXml.Id);
                if (nextSubRepository.Any())
                {
                    CreateRepositoriesElement(nextSubRepository, subRepositoryElement);
                }

                try
                {
                    var subRepositoryWorkbooks = _tableauService.WorkBooks.Where(w => w.Project != null && w.Project.Id == subRepositoryXml.Id);
                    if (subRepositoryWorkbooks.Any())
                    {
                        CreateDocumentElement(subRepositoryWorkbooks, subRepositoryElement);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }

                repository.AddElement(subRepositoryElement);
            }
        }
    }
}
