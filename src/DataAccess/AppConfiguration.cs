/*
 * Exposes one static connection-string getter that looks the entry up on every access; a missing
 * RfaStore entry makes it throw NullReferenceException.
 */
using System.Configuration;

namespace BRAVETIX.DataAccess
{
    /// <summary>
    /// 程序配置
    /// </summary>
    public class AppConfiguration
    {
        /// <summary>
        /// 主库连接串，取自宿主程序配置文件中的 RfaStore
        /// </summary>
        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["RfaStore"].ConnectionString; }
        }
    }
}
