using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using Mono.Data.Sqlite;
using Xunit;

// The Core tests share the AppDomain's DataDirectory, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Radiology.Tests
{
    public static class SiteCopy
    {
        public static readonly string Repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));

        // A new folder under run/tests, which test.sh empties before each run.
        public static string NewFolder()
        {
            return Path.Combine(Repo, "run/tests", Guid.NewGuid().ToString("N"));
        }

        // A copy of the site in a folder of its own: the page, its web.config (changed by editWebConfig when given),
        // the schema, and in bin/ the site's assemblies as this test build holds them.
        public static string Make(Func<string, string> editWebConfig = null)
        {
            string site = NewFolder();
            Directory.CreateDirectory(Path.Combine(site, "App_Data"));
            Directory.CreateDirectory(Path.Combine(site, "bin"));
            File.Copy(Path.Combine(Repo, "src/radiologyhome.aspx"), Path.Combine(site, "radiologyhome.aspx"));
            File.Copy(Path.Combine(Repo, "src/App_Data/schema.sql"), Path.Combine(site, "App_Data/schema.sql"));
            string webConfig = File.ReadAllText(Path.Combine(Repo, "src/web.config"));
            File.WriteAllText(Path.Combine(site, "web.config"), editWebConfig == null ? webConfig : editWebConfig(webConfig));
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                File.Copy(file, Path.Combine(site, "bin", Path.GetFileName(file)));
            return site;
        }
    }

    // A database made from the site's schema file: in a site's App_Data, or in a folder of its own that
    // becomes this AppDomain's DataDirectory (the connection string names |DataDirectory|radiology.db).
    public sealed class TestDatabase
    {
        public readonly string Folder;

        public TestDatabase(string folder = null)
        {
            Folder = folder ?? SiteCopy.NewFolder();
            Directory.CreateDirectory(Folder);
            if (folder == null)
                AppDomain.CurrentDomain.SetData("DataDirectory", Folder);
            Execute(File.ReadAllText(Path.Combine(SiteCopy.Repo, "src/App_Data/schema.sql")));
        }

        public void Execute(string sql)
        {
            using (SqliteConnection con = new SqliteConnection("Data Source=" + Path.Combine(Folder, "radiology.db")))
            {
                con.Open();
                using (SqliteCommand cmd = new SqliteCommand(sql, con))
                    cmd.ExecuteNonQuery();
            }
        }
    }

    // The site's ASP.NET application, in an AppDomain of its own with the site's web.config, where the page
    // methods are called as a request with a session would call them.
    public class SiteDomain : MarshalByRefObject
    {
        public static SiteDomain Open(string site)
        {
            return (SiteDomain)ApplicationHost.CreateApplicationHost(typeof(SiteDomain), "/", site);
        }

        static void OpenSession(string userCode, string hoCode)
        {
            HttpContext context = new HttpContext(new HttpRequest("radiologyhome.aspx", "http://127.0.0.1/radiologyhome.aspx", ""), new HttpResponse(TextWriter.Null));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            context.Session["UserCode"] = userCode;
            context.Session["UserName"] = userCode;
            context.Session["HoCode"] = hoCode;
            HttpContext.Current = context;
        }

        public Dictionary<string, string> FillMachineSchedule_New(Dictionary<string, string> paramData, string userCode, string hoCode)
        {
            OpenSession(userCode, hoCode);
            return RD_RadiologyHome.FillMachineSchedule_New(paramData);
        }

        // Not signed in.
        public Dictionary<string, string> FillMachineSchedule(Dictionary<string, string> paramData)
        {
            OpenSession(null, null);
            return RD_RadiologyHome.FillMachineSchedule(paramData);
        }
    }

    public static class Schedule
    {
        public static Dictionary<string, string> Params(string date, string machines = ",CT01,MR01", string page = "0", string displayCount = "7")
        {
            return new Dictionary<string, string> { { "Date", date }, { "Machines", machines }, { "Page", page }, { "DisplayCount", displayCount } };
        }

        // Each machine's column of MainData, by its heading: its slots in order, as "09:00 F, 09:15 AS, 09:30 B, 09:45 Break".
        public static Dictionary<string, string> Columns(string mainData)
        {
            return mainData.Split(new[] { "class='divDocOuter'" }, StringSplitOptions.None).Skip(1).ToDictionary(
                column => Regex.Match(column, "class='DoctorHead'>([^<]*)<").Groups[1].Value,
                column => string.Join(", ", Regex.Matches(column, @"data-mode='(\w+)'[^>]*data-slot='([\d:]+)-|>([\d:]+) - Break<").Cast<Match>()
                    .Select(m => m.Groups[1].Success ? m.Groups[2].Value + " " + m.Groups[1].Value : m.Groups[3].Value + " Break")));
        }

        // The counts of RightData's summary, as "Appointments 2, New Patients 1, Confirmed 1, Cancelled 1".
        public static string Summary(string rightData)
        {
            return string.Join(", ", Regex.Matches(rightData, @"class='Label'>([\w ]+)</h1>\s*<h1 class='Values'[^>]*>(\d+)<").Cast<Match>()
                .Select(m => m.Groups[1].Value + " " + m.Groups[2].Value));
        }
    }
}
