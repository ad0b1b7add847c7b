/*
 * Stores database settings in an XML file with each value encoded, checks whether an HTTP URL
 * responds, and tests a SQL Server login in two steps. CheckDbInfo first calls CheckDbIsExist,
 * which logs in to master and looks up the database name. Only when that returns 1 does
 * CheckDbInfo open a connection to the database itself. Both steps report their outcome to the
 * user through message boxes rather than through return values.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using BRAVETIX.Common;
using BRAVETIX.RfaStore.DAC;

namespace BRAVETIX.RfaStore.Biz
{
    /// <summary>
    /// 数据库设置的业务逻辑层
    /// </summary>
    public class SetDatabaseBiz
    {
        /// <summary>
        /// Connection string that CheckDbInfo builds from the server, database, user and password
        /// passed in; it is rebuilt on each call that passes the existence check.
        /// </summary>
        private string strConn;

        /// <summary>
        /// 返回XML文件中保存的数据库配置信息
        /// </summary>
        /// <param name="strName">配置项名称</param>
        /// <returns>配置项中各节点存储的数据库信息</returns>
        public string GetXmlDbInfo(string strName)
        {
            // Returns whatever SetDbInfoXml gives for the named entry. No decoding happens in this
            // method, even though SetXmlDbInfo encodes each value before storing it.
            SetDbInfoXml objSetDBXml = new SetDbInfoXml();
            return objSetDBXml.GetDbXml(strName);
        }

        /// <summary>
        /// 设置XML文件中保存的数据库配置信息
        /// </summary>
        /// <param name="strName">配置项名称</param>
        /// <param name="strServer">数据库服务器地址</param>
        /// <param name="strDbName">数据库名</param>
        /// <param name="strDbUser">数据库用户名</param>
        /// <param name="strDbPwd">数据库密码</param>
        public void SetXmlDbInfo(string strName, string strServer, string strDbName, string strDbUser,
                                 string strDbPwd)
        {
            SetDbInfoXml objSetDBXml = new SetDbInfoXml();
            // Each of the four values goes through EnDnHelper.Encode before SetDbInfoXml writes it
            // under strName; the entry name itself is passed as given.
            objSetDBXml.SetDbXml(strName, EnDnHelper.Encode(strServer), EnDnHelper.Encode(strDbName),
                                 EnDnHelper.Encode(strDbUser), EnDnHelper.Encode(strDbPwd));
        }

        /// <summary>
        /// 测试文件是否存在
        /// </summary>
        /// <param name="url">路径</param>
        /// <returns>存在为true,不存在为False</returns>
        public bool UrlExistsUsingHttpWebRequest(string url)
        {
            Uri uri = null;
            try
            {
                uri = new Uri(url);
            }
            catch
            {
                // A malformed URL returns false here instead of throwing.
                return false;
            }

            bool result = false;
            var req = System.Net.WebRequest.Create(uri) as System.Net.HttpWebRequest;
            // A URL whose scheme WebRequest does not map to HttpWebRequest gives null from the
            // cast and counts as not found.
            if (req == null)
                return false;
            // HEAD asks only for the status line and headers, so the body is not downloaded.
            req.Method = "HEAD";
            try
            {
                var resp = req.GetResponse() as System.Net.HttpWebResponse;
                // On a successful response only status 200 counts as found; other success codes
                // leave result false.
                if (resp.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    result = true;
                }
                // Closing the response frees its pooled connection for the next check.
                resp.Close();
            }
            catch (System.Net.WebException ex)
            {
                try
                {
                    // An HTTP error response counts as found unless it is 404, so 403 or 500
                    // return true.
                    result = (ex.Response as System.Net.HttpWebResponse).StatusCode != System.Net.HttpStatusCode.NotFound;
                    ex.Response.Close();
                }
                catch
                {
                    // This is reached when the exception has no response, as on a name-resolution
                    // failure or timeout: the cast gives null and the member access throws. The
                    // exception status then decides, and it is not Success in those cases, so
                    // result is false.
                    result = ex.Status == System.Net.WebExceptionStatus.Success;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns 1 when the login to master succeeds and dbo.sysdatabases lists a database with
        /// this name. Otherwise it shows the user a message and returns 0. A null name is looked up
        /// as an empty string and so reports not found.
        /// </summary>
        private int CheckDbIsExist(string _server, string _username, string _password, string _database)
        {
            string strConnMaster = "Data Source=" + _server +
                                   ";Initial Catalog=Master;Persist Security Info=True;User ID=" + _username +
                                   ";Password=" + _password;
            bool isExist = false;
            int returnResult = 1;
            try
            {
                using (var conn = new SqlConnection(strConnMaster))
                {
                    conn.Open();
                    string querystring = "select * from dbo.sysdatabases where name=@name";
                    var cmd = new SqlCommand(querystring, conn);
                    cmd.Parameters.AddWithValue("@name", _database ?? string.Empty);
                    SqlDataReader dr = cmd.ExecuteReader();
                    isExist = dr.HasRows;
                    dr.Close();
                    cmd.Dispose();
                }
            }
            catch
            {
                MessageBox.Show("连接失败，可能是数据库服务器地址或者用户、密码不正确！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                returnResult = 0;
                return returnResult;
            }
            if (!isExist)
            {
                MessageBox.Show("当前数据库不存在,请通知系统管理员。");
                returnResult = 0;
            }
            return returnResult;
        }


        public void CheckDbInfo(string _server, string _username, string _password, string _database)
        {
            // The second step runs only when the database exists. It then connects to that
            // database directly, which also tests whether the login can reach it.
            if (CheckDbIsExist(_server, _username, _password, _database) == 0)
                return;
            strConn = "";
            strConn = strConn + "server=" + _server + ";";
            strConn = strConn + "database=" + _database + ";";
            strConn = strConn + "uid=" + _username + ";";
            strConn = strConn + "pwd=" + _password + ";";
            //创建SQLConnection对象链接字符串
            var conn = new SqlConnection(strConn);
            try
            {
                // Opening and immediately closing the connection is the whole test. Only
                // SqlException is caught, and the outcome is shown in a message box rather than
                // returned.
                conn.Open();
                conn.Close();
                MessageBox.Show("连接成功！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (SqlException)
            {
                MessageBox.Show("错误原因可能是数据库服务器实例或者数据库用户及密码不正确，\n\r如果是远程数据库服务器也可能是不允许远程访问引起！", "系统数据库不能访问，请重新配置", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }
}
