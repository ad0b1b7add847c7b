/*
 * Holds one department row as plain properties named like the Rfa_Tb_Department entity; its dates
 * are strings where the entity uses DateTime?, so they must be converted when values are copied
 * across.
 */
using System;

namespace BRAVETIX.RfaStore.DAC
{
    /// <summary>
    /// 数据类:Rfa_Tb_Department
    /// </summary>
    public class Rfa_Tb_DepartmentData
    {
        public int Id { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentValue { get; set; }
        public string Remark { get; set; }
        public int DeleteFlag { get; set; }
        public int CompanyId { get; set; }
        public string CreateBy { get; set; }
        public string CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public string UpdateDate { get; set; }
    }
}
