/*
 * Holds one role assignment row with UserId and RoleId as plain ints; EFFactory configures no
 * relationship for them on the entity, and dates are kept as strings.
 */
using System;

namespace BRAVETIX.RfaStore.DAC
{
    /// <summary>
    /// 数据类:Rfa_Tb_RoleAssignment
    /// </summary>
    public class Rfa_Tb_RoleAssignmentData
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int RoleId { get; set; }
        public string Remark { get; set; }
        public int DeleteFlag { get; set; }
        public string CreateBy { get; set; }
        public string CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public string UpdateDate { get; set; }
    }
}
