/*
 * Calls the JDSS web methods over HTTP with form-encoded bodies, as the app does, and checks the
 * status code and the text the response wraps in an XML element. Each call starts with
 * Servers.Start and posts to Global_Variables.Global_Services_Host. The expected results depend on
 * what the database holds: UserTest01 exists, two players sit at table 1, and the account Nuevo01
 * must not exist before the account test runs.
 */
using System.Net;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace DaldeLia.Tests
{
    public class JdssServiceTests
    {
        /// <summary>
        /// One client is shared by every call in these tests.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient();

        // Posts the raw body as WebMethods does; answers the status and the text inside <string>.
        private static (HttpStatusCode, string) Call(string Method, string Body)
        {
            // Runs before each request, so every test gets its servers through Call alone.
            Servers.Start();
            // The body goes out verbatim, so callers encode it themselves, as with %40 for '@' and
            // %26 for '&' in the account test; '+' in a value decodes to a space.
            HttpResponseMessage Resp = Http.PostAsync("http://" + Global_Variables.Global_Services_Host + "/JDSSservices.asmx/" + Method, new StringContent(Body, Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
            string Text = Resp.Content.ReadAsStringAsync().Result;
            // A failed status gives empty text, so an error page is never parsed as XML.
            return (Resp.StatusCode, Resp.IsSuccessStatusCode ? XElement.Parse(Text).Value : "");
        }

        private static string Conexion()
        {
            // The connection string the service builds from the server, database, user and
            // password fields; Item2 drops the status.
            return Call("Create_Conexion_String", "sever=localhost&DataBaseName= poker_db&User= poker_sa&Password=YOUR_DB_PASSWORD").Item2;
        }

        [Fact]
        public void Select_Reads_The_Raw_Form_Body()
        {
            string Cnn = Conexion();
            // Only its shape is checked: key=value pairs separated by semicolons.
            Assert.Contains("=", Cnn);
            Assert.Contains(";", Cnn);

            // The select, its field names and its values all go as form fields, along with the
            // connection string just obtained.
            var (Status, Json) = Call("DisconnectedSelect", "ConexionStr=" + Cnn + "&Select_var=select+user_cd+from+UserInApp&WhereFields= user_cd&Wherevalues= UserTest01");

            Assert.Equal(HttpStatusCode.OK, Status);
            // Rows come back as a JSON array of objects keyed by column name.
            Assert.Equal("[{\"user_cd\":\"UserTest01\"}]", Json);
        }

        [Fact]
        public void Select_Appends_Where_Only_For_Given_Fields()
        {
            string Cnn = Conexion();

            // Empty WhereFields and Wherevalues add no condition, so only the query's own where
            // clause applies and the count is 2.
            Assert.Equal("[{\"PlayerCount\":2}]", Call("DisconnectedSelect", "ConexionStr=" + Cnn + "&Select_var=select count([tablesits_id]) PlayerCount from [dbo].[TableSit] where tables_cd=1 and playerind>0&WhereFields=&Wherevalues=").Item2);
            // Fields and values are '|'-separated and paired in order; UserTest01 with the
            // password UserTest01 matches no row, so the result is an empty array.
            Assert.Equal("[]", Call("DisconnectedSelect", "ConexionStr=" + Cnn + "&Select_var=select user_cd from UserInApp&WhereFields=user_cd|password&Wherevalues=UserTest01|UserTest01").Item2);
        }

        [Fact]
        public void Create_Account_Fails_For_An_Existing_User()
        {
            string Body = "ConexionStr=" + Conexion() + "&email=nuevo%40example.com&user_cd=Nuevo01&password=clave%2601";

            // The first create answers "1" and the same user a second time gives HTTP 500, so the
            // test passes only while Nuevo01 is absent beforehand.
            Assert.Equal((HttpStatusCode.OK, "1"), Call("Create_Account", Body));
            Assert.Equal(HttpStatusCode.InternalServerError, Call("Create_Account", Body).Item1);
        }
    }
}
