/*
 * Holds one role row: an int Id, name and value strings, an int JurisdictionId, an int DeleteFlag
 * that stays 0 unless set, and dates as strings.
 */
using System;

namespace BRAVETIX.RfaStore.DAC
{
    /// <summary>
    /// 数据类:Rfa_Tb_Role
    /// </summary>
    public class Rfa_Tb_RoleData
    {
        public int Id { get; set; }
        public string RoleName { get; set; }
        public string RoleValue { get; set; }
        public int JurisdictionId { get; set; }
        public string Remark { get; set; }
        public int DeleteFlag { get; set; }
        public string CreateBy { get; set; }
        public string CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public string UpdateDate { get; set; }
    }
}
