/*
 * Holds one family type row as plain properties: a Guid ID, descriptive strings, three picture
 * byte arrays, a FamilyId Guid, and dates as strings.
 */
using System;

namespace BRAVETIX.RfaStore.DAC
{
    /// <summary>
    /// 数据类:Rfa_Tb_FamilyTypes
    /// </summary>
    public class Rfa_Tb_FamilyTypesData
    {
        /// <summary>
        /// EFFactory makes the matching entity's ID caller-supplied, so the value given here is the
        /// one that identifies the row.
        /// </summary>
        public Guid ID { get; set; }
        public string Name { get; set; }
        public string Material { get; set; }
        public string Discretion { get; set; }
        public string Attributes { get; set; }
        public string TypeCode { get; set; }
        public byte[] Picture3d { get; set; }
        public byte[] Picture2d { get; set; }
        public byte[] Picture2dv { get; set; }
        public Guid FamilyId { get; set; }
        public string Remark { get; set; }
        public int DeleteFlag { get; set; }
        public string CreateBy { get; set; }
        public string CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public string UpdateDate { get; set; }
    }
}
