using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Web;

namespace Cylaza.Mediware.CAS.Core
{
    public class GenFunction
    {
        static readonly object LogLock = new object();

        // Sends a browser that has not signed in to the sign-in page, and ends the request.
        public void CheckSession()
        {
            HttpContext context = HttpContext.Current;
            if (context.Session == null || string.IsNullOrEmpty(Convert.ToString(context.Session["UserCode"])))
                context.Response.Redirect("~/SignIn.aspx", true);
        }

        public string GetDateString(DateTime date, string format)
        {
            return date.ToString(format, CultureInfo.InvariantCulture);
        }

        // True, with the date, when the text matches the format exactly; false, with the date untouched, otherwise.
        public bool ConvertToDate(string text, ref DateTime date, string format)
        {
            DateTime parsed;
            if (!DateTime.TryParseExact(text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
                return false;
            date = parsed;
            return true;
        }

        // Appends a line with the time, the message and the exception to the log file named by the
        // appSetting "LogFile" (relative to the site's folder).
        public void AddToLogFile(string message, Exception exception, string source, string userCode)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["LogFile"]);
            string line = string.Join("\t", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), message,
                exception == null ? "" : exception.GetType().FullName + ": " + exception.Message, source, userCode);
            lock (LogLock)
                File.AppendAllText(path, line.Replace("\r", " ").Replace("\n", " ") + Environment.NewLine);
        }
    }
}
