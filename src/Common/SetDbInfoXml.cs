/*
 * Keeps named database settings in DbInfo.xml beside the program, each name being a child element
 * of the DbInfo root with Server, DbName, DbUser and DbPwd inside. SetDbXml writes or replaces one
 * entry and saves the whole file, and GetDbXml reads one entry back as raw XML.
 */
using System;
using System.IO;
using System.Xml;

namespace BRAVETIX.Common
{
    /// <summary>
    /// 读写程序目录下的 DbInfo.xml：每个配置项一个元素，含 Server、DbName、DbUser、DbPwd 节点
    /// </summary>
    public class SetDbInfoXml
    {
        private string xmlPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DbInfo.xml");

        /// <summary>
        /// 保存配置项，已有同名项时覆盖
        /// </summary>
        public void SetDbXml(string strName, string strServer, string strDbName, string strDbUser, string strDbPwd)
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(xmlPath))
            {
                doc.Load(xmlPath);
            }
            else
            {
                doc.AppendChild(doc.CreateElement("DbInfo"));
            }

            // The indexer finds the first child element with that name, so removing it and
            // appending a fresh one moves a replaced entry to the end of the file. strName must be
            // a valid XML element name or CreateElement throws.
            XmlElement item = doc.DocumentElement[strName];
            if (item != null)
            {
                doc.DocumentElement.RemoveChild(item);
            }
            item = doc.CreateElement(strName);
            item.AppendChild(doc.CreateElement("Server")).InnerText = strServer;
            item.AppendChild(doc.CreateElement("DbName")).InnerText = strDbName;
            item.AppendChild(doc.CreateElement("DbUser")).InnerText = strDbUser;
            item.AppendChild(doc.CreateElement("DbPwd")).InnerText = strDbPwd;
            doc.DocumentElement.AppendChild(item);
            doc.Save(xmlPath);
        }

        /// <summary>
        /// 返回配置项的 XML，没有该项时返回空串
        /// </summary>
        public string GetDbXml(string strName)
        {
            if (!File.Exists(xmlPath))
            {
                return "";
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlPath);
            XmlElement item = doc.DocumentElement[strName];
            return item == null ? "" : item.OuterXml;
        }
    }
}
