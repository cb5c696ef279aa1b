/*
 * Scans every .cshtml file under the front project's Views and Areas folders for label lookups
 * whose group and key are string literals. Each lookup is resolved in English through the UI
 * translation provider of the seeded back end, and the test fails listing every lookup whose text
 * comes back as the missing-translation placeholder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Autofac;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Tests.Database;
using Xunit;

namespace CalreVik.Tests.FrontUI.Views
{
    /// <summary>
    /// The views written since the first commit (src/CalreVik.Front.UI/Views and Areas) ask their labels by keys that the
    /// seeded database holds, so no page of the app shows "Missing translation".
    /// </summary>
    [Collection("BackEnd")]
    public class ViewTranslationKeysTests
    {
        private readonly BackEndFixture _backEnd;

        public ViewTranslationKeysTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        // GetLabel(Format)("group", "key"), Html.Translation(String)("group", "key"), <translation groupKey itemKey>
        // and Html.PageTitle("key"), whose group is UI.PagesTitles.
        private static readonly Regex Call = new Regex(
            @"(?:GetLabel|GetLabelFormat|Html\.Translation|Html\.TranslationString)\(\s*""(?<group>[^""]+)""\s*,\s*""(?<key>[^""]+)""" +
            @"|<translation\s+groupKey=""(?<group>[^""]+)""\s+itemKey=""(?<key>[^""]+)""" +
            @"|Html\.PageTitle\(\s*""(?<key>[^""]+)""", RegexOptions.IgnoreCase);

        [Fact]
        public void The_written_views_ask_only_keys_the_seeding_holds()
        {
            // Climbs from the test output folder until a parent holds src/CalreVik.Front.UI/Views,
            // which marks the repository root; both scanned folders and the reported relative
            // paths hang from it.
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(root.FullName, "src/CalreVik.Front.UI", "Views")))
                root = root.Parent;
            // Single throws unless the seeded languages hold exactly one with ISO name en.
            var english = _backEnd.Container.Resolve<ILanguageService>().GetAll().Single(l => l.ISOName == "en");
            var translations = _backEnd.Container.Resolve<IUITranslationProvider>();

            // A match of the page-title form captures no group, so it falls back to
            // UI.PagesTitles; lookups whose arguments are not string literals never match the
            // pattern and are not checked.
            var missing = new[] { "Views", "Areas" }
                .SelectMany(folder => Directory.EnumerateFiles(Path.Combine(root.FullName, "src/CalreVik.Front.UI", folder), "*.cshtml", SearchOption.AllDirectories))
                .SelectMany(file => Call.Matches(File.ReadAllText(file)).Select(call => (
                    file: Path.GetRelativePath(root.FullName, file),
                    group: call.Groups["group"].Success ? call.Groups["group"].Value : "UI.PagesTitles",
                    key: call.Groups["key"].Value)))
                .Where(call => translations.GetLabel(call.group, call.key, english).StartsWith("Missing translation"))
                .Select(call => $"{call.file}: {call.group}/{call.key}")
                .ToList();

            // The failure message puts one "file: group/key" entry per line.
            Assert.True(missing.Count == 0, string.Join(Environment.NewLine, missing));
        }
    }
}
