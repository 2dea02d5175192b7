/*
 * Drives the running site over HTTP. A cookie container keeps the session set by SignIn.ashx for
 * later requests, and results are checked both in the HTML and in the site's own database file.
 * The static constructor grants user 1 a right on the test menu. Each test uses its own working
 * year and Open deletes that year's row first, so the tests don't see each other's rows.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace norreVel.Tests
{
    /// <summary>The settings page over HTTP, on the site that start.sh serves, and on its database.</summary>
    public class PageTests
    {
        private const string Menu = "TestMenu";
        private const string Page = "FrmnorreVel_cysalinOpenEstimateSetting/Default.aspx?MenuID=" + Menu;
        /// <summary>
        /// The path climbs from the test output folder to the web project's App_Data file, which
        /// the site and the tests share.
        /// </summary>
        private static readonly string Database = "Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../norreVel.Web/App_Data/norreVel.db");
        private readonly HttpClient _client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
        {
            // Uses the port in PORT, or 8080 when it is unset.
            BaseAddress = new Uri("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8080") + "/")
        };

        static PageTests()
        {
            // Deleting first stops reruns from adding duplicate rights. User 2 gets none, which
            // the refusal test relies on.
            Db.Execute(Database, "DELETE FROM sysMenuBase WHERE MenuID = @p0", Menu);
            Db.Execute(Database, "INSERT INTO sysMenuBase (MenuID, UserSysNo, Mod) VALUES (@p0, 1, 'E')", Menu);
        }

        /// <summary>Signs in as user for the working year, which has no row yet, and opens the page.</summary>
        private string Open(int user, int year)
        {
            Db.Execute(Database, "DELETE FROM cysalinOpenEstimateSetting WHERE cysalinYear = @p0", year);
            // The handler stores user and year in the session and redirects to ReturnUrl.
            // HttpClient follows the redirect, so the result is the page's HTML.
            return _client.GetStringAsync($"SignIn.ashx?UserSysNo={user}&Year={year}&ReturnUrl=" + Uri.EscapeDataString(Page)).Result;
        }

        private string Save(string page, string midYStart)
        {
            // Collects the page's hidden ASP.NET fields, those named "__…" such as view state, so
            // the post is taken as the page's own postback. The regex expects the attribute order
            // name, id, value.
            var form = Regex.Matches(page, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"").Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            form["FormView1$ddlIsOpenEstimate"] = "N";
            form["FormView1$ddlIsMidOrLast"] = "L";
            form["FormView1$txttsbMidYStart"] = midYStart;
            form["FormView1$txttsbMidYEnd"] = "190/7/2";
            form["FormView1$txttsbLastYStart"] = "190/12/1";
            form["FormView1$txttsbLastYEnd"] = "190/12/30";
            // The button's caption as its value makes ASP.NET raise its click.
            form["btnSave"] = "儲存";
            return _client.PostAsync(Page, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }

        private static object Row(int year)
        {
            // Returns one string of the row count, the two stored dates and both flags joined. For
            // example: "1 2101-07-01 00:00:00 2101-12-30 00:00:00 NL".
            return Db.Execute(Database, "SELECT COUNT(*) || ' ' || MAX(cysalinMidYStart) || ' ' || MAX(cysalinLastYEnd) || ' ' || MAX(IsOpenEstimate) || MAX(IsMidOrLast) FROM cysalinOpenEstimateSetting WHERE cysalinYear = @p0", year);
        }

        [Fact]
        public void UserWithoutAMenuRightIsRefused()
        {
            string page = Open(2, 190);

            Assert.Contains("您沒有權限進入此單元。", page);
            Assert.DoesNotContain("form1", page);
        }

        [Fact]
        public void YearWithNoRowShowsDefaultDates()
        {
            string page = Open(1, 191);

            // A year with no row shows default dates in that same year, written in the Taiwanese
            // calendar.
            Assert.Contains("value=\"191/6/15\"", page);
            Assert.Contains("value=\"191/6/25\"", page);
            Assert.Contains("value=\"191/12/10\"", page);
            Assert.Contains("value=\"191/12/31\"", page);
        }

        [Fact]
        public void SaveStoresDatesPlus1911AndShowsThemBack()
        {
            Assert.Contains("資料更新成功", Save(Open(1, 192), "190/7/1"));

            // The date 190/7/1 is stored as 2101-07-01, because 190 + 1911 = 2101.
            Assert.Equal("1 2101-07-01 00:00:00 2101-12-30 00:00:00 NL", Row(192));
            string page = _client.GetStringAsync(Page).Result;
            Assert.Contains("value=\"190/7/1\"", page);
            Assert.Contains("value=\"190/12/30\"", page);
            Assert.Contains("selected=\"selected\" value=\"N\"", page);
            Assert.Contains("selected=\"selected\" value=\"L\"", page);
        }

        [Fact]
        public void SecondSaveUpdatesTheSameRow()
        {
            Save(Open(1, 193), "190/7/1");

            // A fresh GET gives the form as it was after the first save. The second save must
            // update that row, so the count stays 1.
            Assert.Contains("資料更新成功", Save(_client.GetStringAsync(Page).Result, "190/8/8"));
            Assert.Equal("1 2101-08-08 00:00:00 2101-12-30 00:00:00 NL", Row(193));
        }

        [Fact]
        public void BlankDateShowsTheSaveErrorAndStoresNothing()
        {
            Assert.Contains("儲存失敗", Save(Open(1, 194), ""));

            // The count comes back as a long, hence 0L.
            Assert.Equal(0L, Db.Execute(Database, "SELECT COUNT(*) FROM cysalinOpenEstimateSetting WHERE cysalinYear = @p0", 194));
        }
    }
}
