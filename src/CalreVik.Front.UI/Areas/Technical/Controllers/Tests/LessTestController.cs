/*
 * Development-only page for recolouring a LESS stylesheet. Index offers four named colours.
 * SwitchColor reads wwwroot/less/lessTest.less, rewrites the value of the chosen @ variable and
 * saves the file over itself.
 */
using CalreVik.Framework.FileSystem;
using CalreVik.Front.UI.Areas.Technical.Models.Tests.LessTest;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.Front.BLL.MVC.RightManagement;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace CalreVik.Front.UI.Areas.Technical.Controllers.Tests
{
    [Area("Technical")]
    [FeatureRequirement("Development")]
    public class LessTestController : Controller
    {
        private IFileManager _fileManager;
        public LessTestController(IFileManager fileManager)
        {
            _fileManager = fileManager;
        }

        [HttpGet]
        public IActionResult Index()
        {
            var model = new LessTestViewModel();
            model.Colors = GetData();
            return View(model);
        }

        [HttpPost]
        public IActionResult SwitchColor(string color, string variableName)
        {
            // Values holding a semicolon, brace or line break are refused with 400 before the file
            // is read, since they could end the declaration early.
            if (color != null && color.IndexOfAny(new[] { ';', '{', '}', '\r', '\n' }) >= 0)
            {
                return BadRequest();
            }

            var lessFolder = "wwwroot/less";
            var lessFile = "lessTest.less";
            var lessFilename = Path.Combine(lessFolder, lessFile);
            var colorName = "@" + variableName;
            var content = _fileManager.ReadContent(lessFilename);
            var newContent = ReplaceLessVariableValue(content, colorName, color);
            // append: false truncates the file, so the whole of it is replaced by the rewritten
            // text in UTF-8.
            using (var fileStream = new StreamWriter(lessFilename, append: false, encoding: Encoding.UTF8))
            {
                fileStream.Write(newContent);
            }

            return Ok();
        }

        private string ReplaceLessVariableValue(string lessContent, string variableName, string variableValue)
        {
            // The lazy match stops at the first semicolon, and the name must be followed directly
            // by the colon. Every occurrence is replaced, so "@main:#000;" with "#FF0000" becomes
            // "@main:#FF0000;".
            string variableValuePattern = Regex.Escape(variableName) + @":(.+?);";
            var variableLine = variableName + ":" + variableValue + ";";
            // The evaluator inserts variableLine literally, so a "$" in it is not read as a group
            // substitution.
            var newContent = Regex.Replace(lessContent, variableValuePattern, m => variableLine);
            return newContent;
        }

        /// <summary>
        /// Text holds the colour name and Value holds its hex code.
        /// </summary>
        private List<SelectListItem> GetData()
        => new()
            {
                new SelectListItem("red", "#FF0000"),
                new SelectListItem("green", "#00FF00"),
                new SelectListItem("blue", "#0000FF"),
                new SelectListItem("black", "#000000"),
            };
    }
}
