/*
 * Holds one family content row: an int Id, the FamilyId Guid, the file bytes and three picture
 * byte arrays, all null until set.
 */
using System;

namespace BRAVETIX.RfaStore.DAC
{
    /// <summary>
    /// 数据类:Rfa_Tb_Family_Content
    /// </summary>
    public class Rfa_Tb_Family_ContentData
    {
        public int Id { get; set; }
        public Guid FamilyId { get; set; }
        public byte[] FileContent { get; set; }
        public byte[] Pic2d { get; set; }
        public byte[] Pic3d { get; set; }
        public byte[] Pic2dv { get; set; }
    }
}
