/*
 * Runs the web page under test through its start script and checks its maker, model, extras and
 * engine output by scraping the returned HTML with regular expressions. Server launches the
 * script, polls the address until it answers, and kills the process tree when disposed. xUnit
 * makes one Server for PageTests and shares it across all of its tests. Each test opens the page
 * with a GET, and every postback reuses the hidden fields of the page it is handed, so a later
 * step must be given the previous response.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Ex._01.Tests
{
    /// <summary>
    /// Starts the page with the README's start command, waits until it answers, and ends it by process id.
    /// </summary>
    public class Server : IDisposable
    {
        public readonly HttpClient Http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };
        readonly Process process;

        public Server()
        {
            process = Process.Start(new ProcessStartInfo("bash", "start.sh")
            {
                WorkingDirectory = Path.Combine(AppContext.BaseDirectory, "../../../..")
            });
            // Polls once a second for at most 180 tries, about three minutes, and stops early if
            // the script exits.
            for (int i = 0; i < 180 && !process.HasExited; i++)
            {
                // A refused connection surfaces through .Result as an AggregateException and only
                // means the server is not up yet.
                try
                {
                    if (Http.GetAsync("").Result.IsSuccessStatusCode)
                        return;
                }
                catch (AggregateException) { }
                Thread.Sleep(1000);
            }
            // Kills whatever was started before failing, so a half-started server is not left
            // running.
            Dispose();
            throw new Exception("the page did not start");
        }

        /// <summary>
        /// Kill(true) ends bash together with all its descendants, so a server started by the
        /// script stops too.
        /// </summary>
        public void Dispose() => process.Kill(true);
    }

    public class PageTests : IClassFixture<Server>
    {
        readonly HttpClient http;

        public PageTests(Server server) => http = server.Http;

        string Open() => http.GetStringAsync("").Result;

        /// <summary>
        /// Posts back as a browser does: the hidden fields of the previous response, __EVENTTARGET naming the
        /// control, and the selected values given as name, value pairs.
        /// </summary>
        string PostBack(string page, string target, params string[] values)
        {
            // Hidden inputs are picked up only when name, id and value appear in that order; a
            // repeated name makes ToDictionary throw.
            var form = Regex.Matches(page, "<input type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"")
                .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            form["__EVENTTARGET"] = target;
            // Values come as name, value pairs and override hidden fields of the same name; an odd
            // count throws.
            for (int i = 0; i < values.Length; i += 2)
                form[values[i]] = values[i + 1];
            var response = http.PostAsync("index.aspx", new FormUrlEncodedContent(form)).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Takes the first select with that name up to its closing tag and returns the option texts
        /// in order; with no such select the result is empty.
        /// </summary>
        static IEnumerable<string> Options(string page, string list) =>
            Regex.Matches(Regex.Match(page, "<select name=\"" + list + "\".*?</select>", RegexOptions.Singleline).Value, ">([^<]*)</option>")
                .Select(m => m.Groups[1].Value);

        /// <summary>
        /// Only boxes that are both checked and disabled count; a br right after the label stays on
        /// the name, so "Manivela&lt;br/&gt;" marks a break after the fourth box.
        /// </summary>
        static IEnumerable<string> Boxes(string page) =>
            Regex.Matches(page, "<input [^>]*type=\"checkbox\"[^>]*disabled=\"disabled\" checked=\"checked\" /><label [^>]*>([^<]*)</label></span>(<br/>)?")
                .Select(m => m.Groups[1].Value + m.Groups[2].Value);

        /// <summary>
        /// Returns the trimmed text after the "water" radio label and its br, such as
        /// "BMW&gt;Z3&gt;Engine water", or an empty string if it is absent.
        /// </summary>
        static string Info(string page) => Regex.Match(page, "water</label>\\s*<br />\\s*([^<]*?)\\s*<").Groups[1].Value;

        [Fact]
        public void OpeningListsTheMakersAndTheFirstMakersModels()
        {
            var page = Open();
            Assert.Equal(new[] { "ford", "BMW", "Lada" }, Options(page, "DropDownListProducer"));
            Assert.Equal(new[] { "focus", "fiesta", "Raketa" }, Options(page, "DropDownListModel"));
            Assert.Equal(new[] { "AirBags", "RusSmukach", "Klimatik", "Manivela<br/>", "Dvigatel", "Sedalki" }, Boxes(page));
        }

        [Fact]
        public void ChoosingAMakerListsItsModels()
        {
            var page = PostBack(Open(), "DropDownListProducer", "DropDownListProducer", "BMW");
            Assert.Equal(new[] { "Z3", "Z4", "Z3.14" }, Options(page, "DropDownListModel"));
            Assert.Equal(new[] { "AirBags", "Klimatik", "Manivela", "Dvigatel<br/>", "Djanti ot karuca", "remarke" }, Boxes(page));
            Assert.Equal("BMW>Z3>Engine water", Info(page));
        }

        [Fact]
        public void ChoosingAModelTicksItsExtrasWithOneBreakAfterTheFourth()
        {
            var bmw = PostBack(Open(), "DropDownListProducer", "DropDownListProducer", "BMW");
            var page = PostBack(bmw, "DropDownListModel", "DropDownListProducer", "BMW", "DropDownListModel", "Z3.14");
            Assert.Equal(new[] { "AirBags", "Manivela", "Dvigatel", "Sedalki<br/>", "Pedali", "Aromatizator borche" }, Boxes(page));
            Assert.Equal("BMW>Z3.14>Engine water", Info(page));
        }

        [Fact]
        public void ChoosingTheEngineIsReported()
        {
            // The radio group is posted under the name Engine, with the chosen button's id as its
            // value.
            var disel = PostBack(Open(), "RadioButton1", "DropDownListProducer", "ford", "DropDownListModel", "focus", "Engine", "RadioButton1");
            Assert.Equal("ford>focus>Engine disel", Info(disel));
            var water = PostBack(disel, "RadioButton2", "DropDownListProducer", "ford", "DropDownListModel", "focus", "Engine", "RadioButton2");
            Assert.Equal("ford>focus>Engine water", Info(water));
            Assert.Equal(new[] { "AirBags", "RusSmukach", "Klimatik", "Manivela<br/>", "Dvigatel", "Sedalki" }, Boxes(water));
        }
    }
}
