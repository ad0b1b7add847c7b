/*
 * Holds one parameter definition row with dates as strings; StorageType is a byte as on the
 * entity, while the entity also has GroupId and a Rfa_Tb_Family reference that this class does
 * not.
 */
using System;

namespace BRAVETIX.RfaStore.DAC
{
    /// <summary>
    /// 数据类:Rfa_Tb_ParameterDef
    /// </summary>
    public class Rfa_Tb_ParameterDefData
    {
        public Guid ID { get; set; }
        public Guid FamilyId { get; set; }
        public string Name { get; set; }
        public byte StorageType { get; set; }
        public string Formula { get; set; }
        public int ParameterType { get; set; }
        public string Remark { get; set; }
        public int DeleteFlag { get; set; }
        public string CreateBy { get; set; }
        public string CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public string UpdateDate { get; set; }
    }
}
