/*
 * Runs the AI search end to end against a separate services program, started as a child process on
 * a free local port, so the indexer and the search controller call real HTTP endpoints. The second
 * test points the fixture's AI search settings and two seeded types at that process, builds the
 * index and synonym map, and runs the indexer. It then searches through AiSearchController as the
 * signed-in admin. A finally block restores the types and settings and kills the process whatever
 * fails. The first test needs no services and checks only how the result page escapes quotes in
 * the search text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.AISearch;
using CalreVik.Contracts.Constants.AISearch;
using CalreVik.Framework.DAL.AISearch;
using CalreVik.Front.UI.Controllers.AISearch;
using CalreVik.Front.UI.Models.Result;
using CalreVik.Tests.Database;
using CalreVik.Tests.FrontUI.Views;
using Microsoft.AspNetCore.Mvc;
using Xunit;

namespace CalreVik.Tests.FrontUI
{
    /// <summary>
    /// The AI search over the stand-in of its search and embedding services (stubs/AiSearchServices), started on a free
    /// port: the seeded example items of two types marked for AI search, indexed by the indexer, searched as the
    /// signed-in admin.
    /// </summary>
    [Collection("BackEnd")]
    public class AiSearchTests
    {
        private readonly BackEndFixture _backEnd;

        public AiSearchTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        // The stand-in's program, built beside this project (the project references it), started in its own folder: the
        // settings of this folder would bind it to the web app's endpoints.
        private static Process StartServices(int port, string key)
        {
            // The DLL's folder is the test output folder with tests/CalreVik.Tests swapped for
            // stubs/AiSearchServices, so the build configuration and target folders carry over.
            var dll = Path.Combine(AppContext.BaseDirectory.Replace(Path.Combine("tests", "CalreVik.Tests"), Path.Combine("stubs", "AiSearchServices")), "AiSearchServices.dll");
            // The key and URL are passed on the command line; standard output is redirected so the
            // start-up message can be awaited.
            var process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --ApiKey {key} --urls https://localhost:{port}") { RedirectStandardOutput = true, WorkingDirectory = Path.GetDirectoryName(dll) });
            // Blocks until the host writes "Now listening on"; ReadLine returns null when the
            // output closes, which also ends the loop if the process exits first.
            while (process.StandardOutput.ReadLine() is { } line && !line.Contains("Now listening on"))
            {
            }
            // Drains the rest of the output in the background so a full pipe never stalls the
            // child process.
            _ = process.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
            return process;
        }

        /// <summary>
        /// Checks that a search answers with the results tab partial, and returns its model.
        /// </summary>
        private static ElementResultViewModel Results(IActionResult result)
        {
            var view = Assert.IsType<PartialViewResult>(result);
            Assert.Equal("~/Views/Result/_TabElementResultView.cshtml", view.ViewName);
            return Assert.IsType<ElementResultViewModel>(view.Model);
        }

        [Fact]
        public void The_search_text_of_the_result_page_keeps_its_quotes_escaped()
        {
            var controller = SearchResultViewsTests.NewController<AiSearchController>(_backEnd, out _, out _);

            var model = Assert.IsType<ElementResultViewModel>(Assert.IsType<ViewResult>(controller.MetadataSearchByContent("the \"nightly\" load")).Model);

            // Each double quote gets a backslash: the "nightly" load becomes the \"nightly\" load.
            Assert.Equal("the \\\"nightly\\\" load", model.MetadataSearchTextProtected);
        }

        [Fact]
        public void Items_indexed_by_the_indexer_are_found_by_a_word_or_its_synonym_and_narrowed_by_their_type()
        {
            var container = _backEnd.Container;
            // The fixture's AI search settings, filled below and cleared in finally.
            var settings = _backEnd.Database.Configuration.AiSearch;
            var port = Reporting.TableauConnectionTests.FreePort();
            using var services = StartServices(port, "test-key");
            var types = container.Resolve<IMetadataTypeService>();
            var servers = types.GetByName("Servers");
            var bases = types.GetByName("Bases");
            try
            {
                // Both endpoints point at the one child process, which expects the same key it was
                // started with.
                foreach (var (name, value) in new[] { ("EndPoint", $"https://localhost:{port}"), ("APIKey", "test-key"), ("Index", "values"), ("SynonymMap", "synonyms"), ("OpenAIEndPoint", $"https://localhost:{port}"), ("OpenAIAPIKey", "test-key") })
                {
                    settings[name] = value;
                }
                // Only types marked for AI search are indexed; both are unmarked again in finally.
                servers.UsedForAiSearch = bases.UsedForAiSearch = true;
                types.Save(servers);
                types.Save(bases);
                // The index and the synonym map as the administration page makes them, the synonyms as their save pushes them.
                var aiSearch = container.Resolve<IAiSearchService>();
                aiSearch.SetSynonymsMap(" ", false);
                aiSearch.SetIndex();
                // The two words are pushed as synonyms, so a search for one also matches the
                // other.
                aiSearch.SetSynonymsMap("amorçage,seeding");

                // The indexer must report success before any search runs.
                Assert.Equal(AiSearchIndexerResultEnum.OperationSuccess, container.Resolve<IAiSearchIndexerService>().RunIndexer().Result);

                // "Serveur 1" and "2", "Base 1" and "2": "... créé par le seeding".
                var controller = SearchResultViewsTests.NewController<AiSearchController>(_backEnd, out _, out _);
                var found = Results(controller.MetadataSearchResults("seeding"));
                // At least the four seeded items; more may exist.
                Assert.True(found.TotalResultCount >= 4);
                // The type filter offered must hold exactly the two marked types.
                Assert.Equal(new[] { bases.Id.Value, servers.Id.Value }.OrderBy(id => id), found.MetadataTypesFilter.Select(t => t.ItemId).OrderBy(id => id));
                // The synonym must find the same number of results as the word itself.
                Assert.Equal(found.TotalResultCount, Results(controller.MetadataSearchResults("amorçage")).TotalResultCount);

                // Repeats the search before the filter request, as the page does.
                controller.MetadataSearchResults("seeding");
                var text = Assert.IsType<ElementResultViewModel>(Assert.IsType<ViewResult>(controller.MetadataSearchByContent("seeding")).Model).MetadataSearchTextProtected;
                // Narrows the same search to the servers type, with no domain or tag filter.
                var narrowed = Results(controller.GetFilteredSearchResult(new FilterResultViewModel
                {
                    Text = text, GroupByFilterEnumId = found.GroupByFilterEnumId, MetadataTypesFilter = new[] { servers.Id.Value }, DomainsFilter = new long[0], TagsFilter = new long[0]
                }));
                // At least the two servers remain; at least the two bases are filtered out.
                Assert.InRange(narrowed.TotalResultDisplayedCount, 2, found.TotalResultCount - 2);

                // A word that no item holds finds nothing.
                Assert.Equal(0, Results(controller.MetadataSearchResults("introuvable")).TotalResultCount);
            }
            finally
            {
                // Both types are unmarked and saved again so later tests see them as seeded.
                servers.UsedForAiSearch = bases.UsedForAiSearch = false;
                types.Save(servers);
                types.Save(bases);
                settings.Clear();
                // Kills the whole process tree, since the using only disposes the Process object.
                services.Kill(true);
            }
        }
    }
}
