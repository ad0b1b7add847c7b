/*
 * Holds one user row as plain properties named like the Rfa_Tb_User entity, with dates as strings
 * where the entity uses DateTime?.
 */
using System;

namespace BRAVETIX.RfaStore.DAC
{
    /// <summary>
    /// 数据类:Rfa_Tb_User
    /// </summary>
    public class Rfa_Tb_UserData
    {
        /// <summary>
        /// The matching entity's Id is not store-generated, per EFFactory, so the caller chooses
        /// it, as the example program does with 1.
        /// </summary>
        public int Id { get; set; }
        public string UserName { get; set; }
        public string RealName { get; set; }
        public string UserPwd { get; set; }
        public int Sexs { get; set; }
        public string Address { get; set; }
        public string Telephone { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public int Status { get; set; }
        public int UserType { get; set; }
        public int DeleteFlag { get; set; }
        public int CompanyId { get; set; }
        public int DepartmentId { get; set; }
        public string Remark { get; set; }
        public string CreateBy { get; set; }
        public string CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public string UpdateDate { get; set; }
    }
}
