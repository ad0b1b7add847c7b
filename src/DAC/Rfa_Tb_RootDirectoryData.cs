/*
 * Holds one root directory row; the example program fills every field but DeleteFlag, which stays
 * 0, and passes its dates as DateTime.Now.ToString() strings, whose format follows the current
 * culture.
 */
using System;

namespace BRAVETIX.RfaStore.DAC
{
    /// <summary>
    /// 数据类:Rfa_Tb_RootDirectory
    /// </summary>
    public class Rfa_Tb_RootDirectoryData
    {
        public int ID { get; set; }
        public string RootName { get; set; }
        public int DeleteFlag { get; set; }
        public string Remark { get; set; }
        public string CreateBy { get; set; }
        public string CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public string UpdateDate { get; set; }
    }
}
