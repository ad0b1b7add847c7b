using System;
using System.Text;

namespace BRAVETIX.Common
{
    /// <summary>
    /// 配置文件中数据库信息的编码
    /// </summary>
    public class EnDnHelper
    {
        /// <summary>
        /// 编码：UTF-8 字节的 Base64
        /// </summary>
        public static string Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
    }
}
