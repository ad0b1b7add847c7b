/*
 * Holds one family row as plain properties: the file and three pictures are byte arrays that stay
 * null until set, and the dates are strings.
 */
using System;

namespace BRAVETIX.RfaStore.DAC
{
    /// <summary>
    /// 数据类:Rfa_Tb_Family
    /// </summary>
    public class Rfa_Tb_FamilyData
    {
        public Guid ID { get; set; }
        public string FamilyName { get; set; }
        public string FileName { get; set; }
        public byte[] FamilyFile { get; set; }
        public string UniqueId { get; set; }
        public byte[] Pic3d { get; set; }
        public byte[] Pic2d { get; set; }
        public byte[] Pic2dv { get; set; }
        public int CanAddFamType { get; set; }
        public string CustomName { get; set; }
        public string Manufacturer { get; set; }
        public string Voltage { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// A plain int here but int? on the Rfa_Tb_Family entity, which also has DownloadTimes and
        /// IsRevitFamily, so a null category from the entity has no direct value in this class.
        /// </summary>
        public int CategoryId { get; set; }
        public int DeleteFlag { get; set; }
        public int TreeNodeId { get; set; }
        public string Remark { get; set; }
        public string CreateBy { get; set; }
        public string CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public string UpdateDate { get; set; }
    }
}
