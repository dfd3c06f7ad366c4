using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;
using Xunit;

namespace Radiology.Tests
{
    // The site as start.sh serves it, on port 8090, from a copy of the site with a database of its own.
    public sealed class RunningSite : IDisposable
    {
        public const string Url = "http://127.0.0.1:8090/";
        readonly string run = SiteCopy.NewFolder();
        readonly Process start;

        public RunningSite()
        {
            string site = SiteCopy.Make();
            ProcessStartInfo info = new ProcessStartInfo("bash", Path.Combine(SiteCopy.Repo, "start.sh")) { UseShellExecute = false };
            info.EnvironmentVariables["SITE"] = site;
            info.EnvironmentVariables["RUN"] = run;
            info.EnvironmentVariables["PORT"] = "8090";
            start = Process.Start(info);
            for (int i = 0; i < 120 && Get(new CookieContainer(), "SignIn.aspx") == null; i++)
                Thread.Sleep(1000);

            using (SqliteConnection con = new SqliteConnection("Data Source=" + Path.Combine(site, "App_Data/radiology.db")))
            {
                con.Open();
                new SqliteCommand("INSERT INTO Machines VALUES ('CT01', 'CT SCANNER', 'R', 'H1'), ('MR01', 'MRI ROOM', 'R', 'H1'), ('LB01', 'LAB ANALYSER', 'L', 'H1')", con).ExecuteNonQuery();
            }
        }

        // The page's text, after redirects, and the address it came from; null when the site does not answer.
        public static string Get(CookieContainer cookies, string path, string contentType = null, string body = null)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url + path);
            request.CookieContainer = cookies;
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = contentType;
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                using (Stream stream = request.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
            }
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    return response.ResponseUri.AbsolutePath + "\n" + reader.ReadToEnd();
            }
            catch (WebException)
            {
                return null;
            }
        }

        public void Dispose()
        {
            Process.Start("kill", "-TERM " + start.Id).WaitForExit();
            start.WaitForExit(30000);
        }
    }

    public class SiteTests : IClassFixture<RunningSite>
    {
        [Fact]
        public void SignedIn_ThePageListsTheRadiologyMachines_AllChecked_OnToday()
        {
            CookieContainer cookies = new CookieContainer();
            string page = RunningSite.Get(cookies, "SignIn.aspx", "application/x-www-form-urlencoded", "UserCode=U1&UserName=Ann&HoCode=H1");

            Assert.StartsWith("/radiologyhome.aspx\n", page);
            Assert.Contains("value='CT01'", page);
            Assert.Contains("<td>MRI ROOM</td>", page);
            Assert.DoesNotContain("LB01", page);
            Assert.Contains("id=\"chkSelectAllMachines\" type=\"checkbox\" name=\"chkSelectAllMachines\" checked=\"checked\"", page);
            Assert.Contains("id=\"hidCurDay\" name=\"hidCurDay\" value=\"" + DateTime.Today.ToString("dd/MM/yyyy") + "\"", page);
        }

        [Fact]
        public void WithoutSignIn_ThePageAndItsScheduleGoToTheSignInPage()
        {
            Assert.StartsWith("/SignIn.aspx\n", RunningSite.Get(new CookieContainer(), "radiologyhome.aspx"));

            string schedule = RunningSite.Get(new CookieContainer(), "radiologyhome.aspx/FillMachineSchedule_New", "application/json; charset=utf-8",
                "{\"paramData\": {\"Date\": \"\", \"Machines\": \",CT01,MR01\", \"Page\": \"0\", \"DisplayCount\": \"7\"}}");
            Assert.StartsWith("/SignIn.aspx\n", schedule);
            Assert.DoesNotContain("MainData", schedule);
        }
    }
}
