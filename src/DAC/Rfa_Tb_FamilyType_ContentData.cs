/*
 * Holds one family type content row: an int Id, FamilyId and FamilyTypeId as Guids, three picture
 * byte arrays that stay null until set, and string dates where the entity uses DateTime?.
 */
using System;

namespace BRAVETIX.RfaStore.DAC
{
    /// <summary>
    /// 数据类:Rfa_Tb_FamilyType_Content
    /// </summary>
    public class Rfa_Tb_FamilyType_ContentData
    {
        public int Id { get; set; }
        public Guid FamilyId { get; set; }
        public Guid FamilyTypeId { get; set; }
        public byte[] Pic2d { get; set; }
        public byte[] Pic3d { get; set; }
        public byte[] Pic2dv { get; set; }
        public string Remark { get; set; }
        public string CreateBy { get; set; }
        public string CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public string UpdateDate { get; set; }
    }
}
