using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using Mono.Data.Sqlite;

namespace Cylaza.Mediware.CAS.Core
{
    // Runs the BLL classes' queries against the SQLite database named by the connection string "CAS".
    internal static class DataAccess
    {
        // Fills a table from the query. "@codes" in the SQL stands for the items of a comma-separated
        // code list (",CT01,MR02": empty items are skipped), each passed as a parameter. The columns
        // named in dateColumns, read as 'YYYY-MM-DD HH:MM' text, come back as DateTime.
        public static DataTable GetDataTable(string sql, string codes, string[] dateColumns, params object[] namesAndValues)
        {
            DataTable dt = new DataTable();
            foreach (string column in dateColumns)
                dt.Columns.Add(column, typeof(DateTime));

            using (SqliteConnection con = new SqliteConnection(ConfigurationManager.ConnectionStrings["CAS"].ConnectionString))
            using (SqliteCommand cmd = new SqliteCommand(con))
            {
                List<string> codeList = (codes ?? "").Split(',').Where(c => c != "").ToList();
                for (int i = 0; i < codeList.Count; i++)
                    cmd.Parameters.AddWithValue("@code" + i, codeList[i]);
                cmd.CommandText = sql.Replace("@codes", string.Join(",", codeList.Select((c, i) => "@code" + i)));
                for (int i = 0; i < namesAndValues.Length; i += 2)
                    cmd.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1]);
                new SqliteDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }

        public static string DateText(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
