/*
 * Tests SetDatabaseBiz through three outputs. The database settings file is written and read back
 * through the settings methods. The URL check runs against a small local HttpListener that answers
 * with whatever status code the request path names. The connection check shows message boxes,
 * which are captured and closed by a timer that reads each open form's caption and text by
 * reflection.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace BRAVETIX.RfaStore.Biz.Tests
{
    [Collection("store")]
    public class SettingsTests
    {
        [Fact]
        public void DbSettingsFileKeepsEachItemEncoded()
        {
            // Removing the file first means the read below starts with no file and is expected to
            // return an empty string.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DbInfo.xml"));
            SetDatabaseBiz biz = new SetDatabaseBiz();
            Assert.Equal("", biz.GetXmlDbInfo("Main"));
            biz.SetXmlDbInfo("Main", "db-old", "RfaStore", "sa", "secret");
            biz.SetXmlDbInfo("Sub", "db-host", "Sub_RfaStore", "reader", "pw2");
            // Writing Main a second time replaces the first Main entry instead of adding another.
            biz.SetXmlDbInfo("Main", "db-main", "RfaStore", "sa", "secret2");

            XmlDocument main = new XmlDocument();
            main.LoadXml(new SetDatabaseBiz().GetXmlDbInfo("Main"));
            // Each of the four child elements holds the Base64 of the UTF-8 text, so decoding
            // gives back the values written last.
            Assert.Equal(new[] { "db-main", "RfaStore", "sa", "secret2" },
                new[] { "Server", "DbName", "DbUser", "DbPwd" }.Select(n => Encoding.UTF8.GetString(Convert.FromBase64String(main.DocumentElement[n].InnerText))));
            Assert.DoesNotContain("secret", new SetDatabaseBiz().GetXmlDbInfo("Main"));
            // The Sub entry written in between survives the second Main write.
            Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("reader")), new SetDatabaseBiz().GetXmlDbInfo("Sub"));
            Assert.Equal("", new SetDatabaseBiz().GetXmlDbInfo("Other"));
        }

        [Fact]
        public void UrlCheckAnswersByStatus()
        {
            HttpListener listener = new HttpListener();
            // The port is fixed, so the test fails if another process already listens on it.
            int port = 14390;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Thread server = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        // The path names the reply: a request for /404 gets status 404.
                        context.Response.StatusCode = int.Parse(context.Request.Url.AbsolutePath.Trim('/'));
                        // Closing sends the reply; the loop then waits for the next request.
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
            });
            server.IsBackground = true;
            server.Start();
            try
            {
                SetDatabaseBiz biz = new SetDatabaseBiz();
                string url = "http://127.0.0.1:" + port + "/";
                // Only 404 reads as missing: 200 and 500 both count as existing.
                Assert.True(biz.UrlExistsUsingHttpWebRequest(url + "200"));
                Assert.False(biz.UrlExistsUsingHttpWebRequest(url + "404"));
                Assert.True(biz.UrlExistsUsingHttpWebRequest(url + "500"));
                // Text that is not a URL and a non-HTTP scheme both give false instead of
                // throwing.
                Assert.False(biz.UrlExistsUsingHttpWebRequest("not a url"));
                Assert.False(biz.UrlExistsUsingHttpWebRequest("ftp://127.0.0.1/file.rfa"));
            }
            finally
            {
                listener.Close();
            }
        }

        /// <summary>Runs the action, closes the message box it shows from a timer, and returns its caption and text.</summary>
        private static string[] MessageOf(Action action)
        {
            string[] shown = null;
            // Reads a non-public field of the nested message box form by name, so this helper
            // depends on that form's private members.
            FieldInfo text = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic).GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            // The modal message box runs a message loop, so the timer ticks every 100 ms while
            // action() is blocked, and the tick closes the box to let it return.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToArray copies the list first, because closing a form changes
                    // Application.OpenForms during the loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        shown = new[] { form.Text, (string)text.GetValue(form) };
                        form.Close();
                    }
                };
                timer.Start();
                action();
            }
            // Stays null if the action showed no form.
            return shown;
        }

        [Fact]
        public void CheckDbInfoReportsEachOutcome()
        {
            SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(StandInFixture.ConnectionString("RfaStore"));
            SetDatabaseBiz biz = new SetDatabaseBiz();
            Assert.Equal(new[] { "系统提示", "连接成功！" }, MessageOf(() => biz.CheckDbInfo(cs.DataSource, cs.UserID, cs.Password, "RfaStore")));
            Assert.Equal(new[] { "系统提示", "连接失败，可能是数据库服务器地址或者用户、密码不正确！" }, MessageOf(() => biz.CheckDbInfo(cs.DataSource, cs.UserID, "wrong", "RfaStore")));
            // For a missing database the caption is empty, unlike the two cases above.
            Assert.Equal(new[] { "", "当前数据库不存在,请通知系统管理员。" }, MessageOf(() => biz.CheckDbInfo(cs.DataSource, cs.UserID, cs.Password, "NoSuchStore")));
        }
    }
}
