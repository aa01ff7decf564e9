// Stand-in for the JDSSservices.asmx web service (ASMX HttpPost) and its SQL Server database, kept in one SQLite file.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace JdssService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            JdssHost.Start("http://localhost:5080", args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("JDSS_DB") ?? "jdss.db").WaitForShutdown();
        }
    }

    public static class JdssHost
    {
        // Creates the database from schema.sql + seed.sql when missing, then serves on url until StopAsync.
        public static WebApplication Start(string url, string dbPath)
        {
            string file = Path.GetFullPath(dbPath);
            if (!File.Exists(file))
            {
                string sql = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")) + File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.sql"));
                Run("Data Source=" + file, sql, new string[0], c => c.ExecuteNonQuery().ToString());
            }
            string cnnStr = "Data Source=" + file + ";Mode=ReadWrite";
            WebApplicationBuilder builder = WebApplication.CreateBuilder();
            builder.WebHost.UseUrls(url);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            WebApplication app = builder.Build();
            app.MapPost("/JDSSservices.asmx/{method}", (HttpContext ctx, string method) => Handle(ctx, method, cnnStr));
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        private static async Task<IResult> Handle(HttpContext ctx, string method, string cnnStr)
        {
            string body = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
            Dictionary<string, string> f = new Dictionary<string, string>();
            foreach (string pair in body.Split('&'))
            {
                int i = pair.IndexOf('=');
                if (i >= 0)
                    f[WebUtility.UrlDecode(pair.Substring(0, i))] = WebUtility.UrlDecode(pair.Substring(i + 1)).Trim();
            }
            string answer;
            try
            {
                switch (method)
                {
                    case "Create_Conexion_String":
                        answer = cnnStr;
                        break;
                    case "DisconnectedSelect":
                        string[] fields = f["WhereFields"].Split('|');
                        string where = f["WhereFields"] == "" ? "" : " where " + string.Join(" and ", fields.Select((x, n) => x + "=@p" + (n + 1)));
                        answer = Run(f["ConexionStr"], f["Select_var"] + where, f["Wherevalues"].Split('|'), ToJson);
                        break;
                    case "DisconnectedInsert":
                        string[] cols = f["FieldsToBeInserted"].Split('|');
                        answer = Run(f["ConexionStr"], "insert into " + f["table_Var"] + "(" + string.Join(",", cols) + ") values(" + string.Join(",", cols.Select((x, n) => "@p" + (n + 1))) + ")",
                            f["ValiuesToBeInserted"].Split('|'), c => c.ExecuteNonQuery().ToString());
                        break;
                    case "Create_Account":
                        answer = Run(f["ConexionStr"], "insert into UserInApp(user_cd,password,email) values(@p1,@p2,@p3)",
                            new[] { f["user_cd"], f["password"], f["email"] }, c => c.ExecuteNonQuery().ToString());
                        break;
                    default:
                        throw new ArgumentException("metodo desconocido");
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("JDSS " + method + ": " + ex.Message);
                return Results.StatusCode(500);
            }
            return Results.Text("<?xml version=\"1.0\" encoding=\"utf-8\"?><string xmlns=\"http://tempuri.org/\">" + SecurityElement.Escape(answer) + "</string>", "text/xml; charset=utf-8");
        }

        // Opens the file named by cnnStr, attaches it again as dbo (so [dbo].[X] resolves) and runs sql with @p1.. = values.
        private static string Run(string cnnStr, string sql, string[] values, Func<SqliteCommand, string> exec)
        {
            SqliteConnectionStringBuilder csb = new SqliteConnectionStringBuilder(cnnStr) { Pooling = false };
            using (SqliteConnection cn = new SqliteConnection(csb.ToString()))
            {
                cn.Open();
                SqliteCommand cmd = cn.CreateCommand();
                cmd.CommandText = "attach database @db as dbo";
                cmd.Parameters.AddWithValue("@db", csb.DataSource);
                cmd.ExecuteNonQuery();
                cmd = cn.CreateCommand();
                cmd.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + (i + 1), values[i]);
                return exec(cmd);
            }
        }

        private static string ToJson(SqliteCommand cmd)
        {
            DataTable dt = new DataTable();
            using (SqliteDataReader rd = cmd.ExecuteReader())
            {
                for (int i = 0; i < rd.FieldCount; i++)
                    dt.Columns.Add(dt.Columns.Contains(rd.GetName(i)) ? rd.GetName(i) + "1" : rd.GetName(i), typeof(object));
                while (rd.Read())
                {
                    object[] row = new object[rd.FieldCount];
                    rd.GetValues(row);
                    dt.Rows.Add(row);
                }
            }
            return JsonConvert.SerializeObject(dt);
        }
    }
}
