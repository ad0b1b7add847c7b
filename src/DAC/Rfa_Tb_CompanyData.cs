/*
 * Holds one company row as plain properties, with its dates kept as strings. It has the same
 * columns as the Rfa_Tb_Company entity except DbIpAddress, and the entity types CreateDate and
 * UpdateDate as DateTime?.
 */
using System;

namespace BRAVETIX.RfaStore.DAC
{
    /// <summary>
    /// 数据类:Rfa_Tb_Company
    /// </summary>
    public class Rfa_Tb_CompanyData
    {
        public int Id { get; set; }
        public string CompanyName { get; set; }
        public string CompanyDb { get; set; }
        public string DbAccount { get; set; }
        public string DbPwd { get; set; }
        public int ISLimited { get; set; }
        public int MaxNumber { get; set; }
        public int Status { get; set; }
        public int DeleteFlag { get; set; }
        public string Remark { get; set; }
        public string CreateBy { get; set; }
        public string CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public string UpdateDate { get; set; }
    }
}
