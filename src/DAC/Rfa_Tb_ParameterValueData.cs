/*
 * Holds one parameter value row, with ParamDefId and FamilyTypeId as Guids; StorageType is an int
 * here, unlike the byte in the parameter definition class, and dates are strings.
 */
using System;

namespace BRAVETIX.RfaStore.DAC
{
    /// <summary>
    /// 数据类:Rfa_Tb_ParameterValue
    /// </summary>
    public class Rfa_Tb_ParameterValueData
    {
        public Guid ID { get; set; }
        public Guid ParamDefId { get; set; }
        public Guid FamilyTypeId { get; set; }
        public int StorageType { get; set; }
        public string StorageValue { get; set; }
        public string Remark { get; set; }
        public int DeleteFlag { get; set; }
        public string CreateBy { get; set; }
        public string CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public string UpdateDate { get; set; }
    }
}
