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
            for (int i = 0; i < 180 && !process.HasExited; i++)
            {
                try
                {
                    if (Http.GetAsync("").Result.IsSuccessStatusCode)
                        return;
                }
                catch (AggregateException) { }
                Thread.Sleep(1000);
            }
            Dispose();
            throw new Exception("the page did not start");
        }

        public void Dispose() => process.Kill(true);
    }

    public class PageTests : IClassFixture<Server>
    {
        readonly HttpClient http;

        public PageTests(Server server) => http = server.Http;

        string Open() => http.GetStringAsync("").Result;

        /// <summary>
        /// Posts the form as a browser does: its hidden fields, each list's selected (or first) option and the
        /// checked radio button, with __EVENTTARGET naming the control and the visitor's choice on top.
        /// </summary>
        string PostBack(string page, string target, string name, string value)
        {
            var form = Regex.Matches(page, "<input type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"")
                .Concat(Regex.Matches(page, "<input [^>]*name=\"(\\w+)\" value=\"(\\w+)\" checked=\"checked\""))
                .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            foreach (Match list in Regex.Matches(page, "<select name=\"(\\w+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                var option = Regex.Match(list.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!option.Success)
                    option = Regex.Match(list.Groups[2].Value, "<option value=\"([^\"]*)\"");
                if (option.Success)
                    form[list.Groups[1].Value] = option.Groups[1].Value;
            }
            form["__EVENTTARGET"] = target;
            form[name] = value;
            var response = http.PostAsync("index.aspx", new FormUrlEncodedContent(form)).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        static IEnumerable<string> Options(string page, string list) =>
            Regex.Matches(Regex.Match(page, "<select name=\"" + list + "\".*?</select>", RegexOptions.Singleline).Value, ">([^<]*)</option>")
                .Select(m => m.Groups[1].Value);

        static string Info(string page) => Regex.Match(page, "water</label>\\s*<br />\\s*([^<]*?)\\s*<").Groups[1].Value;

        [Fact]
        public void OpeningListsTheMakersAndNoModels()
        {
            var page = Open();
            Assert.Equal(new[] { "ford", "BMW", "Lada" }, Options(page, "DropDownListProducer"));
            Assert.Empty(Options(page, "DropDownListModel"));
        }

        [Fact]
        public void ChoosingAMakerListsItsModels()
        {
            var page = PostBack(Open(), "DropDownListProducer", "DropDownListProducer", "BMW");
            Assert.Equal(new[] { "Z3", "Z4", "Z3.14" }, Options(page, "DropDownListModel"));
            Assert.Equal("BMW>Z3>Engine water", Info(page));
        }

        [Fact]
        public void ChoosingAModelTicksItsExtrasWithOneBreakAfterTheFourth()
        {
            var bmw = PostBack(Open(), "DropDownListProducer", "DropDownListProducer", "BMW");
            var page = PostBack(bmw, "DropDownListModel", "DropDownListModel", "Z3.14");
            var boxes = Regex.Matches(page, "<input [^>]*type=\"checkbox\"[^>]*disabled=\"disabled\" checked=\"checked\" /><label [^>]*>([^<]*)</label></span>(<br/>)?")
                .Select(m => m.Groups[1].Value + m.Groups[2].Value);
            Assert.Equal(new[] { "AirBags", "Manivela", "Dvigatel", "Sedalki<br/>", "Pedali", "Aromatizator borche" }, boxes);
            Assert.Equal("BMW>Z3.14>Engine water", Info(page));
        }

        [Fact]
        public void ChoosingTheEngineIsReportedAndKeptOnLaterChoices()
        {
            var disel = PostBack(Open(), "RadioButton1", "Engine", "RadioButton1");
            Assert.Equal("ford>>Engine disel", Info(disel));
            var bmw = PostBack(disel, "DropDownListProducer", "DropDownListProducer", "BMW");
            Assert.Equal("BMW>Z3>Engine disel", Info(bmw));
            Assert.Equal("BMW>Z3>Engine water", Info(PostBack(bmw, "RadioButton2", "Engine", "RadioButton2")));
        }
    }
}
