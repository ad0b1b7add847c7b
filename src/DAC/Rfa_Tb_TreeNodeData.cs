/*
 * Holds one tree node row as plain properties with string dates. ParentId and OrderIndex are plain
 * ints here but int? on the Rfa_Tb_TreeNode entity, so a null from the entity has to become some
 * int when copied.
 */
using System;

namespace BRAVETIX.RfaStore.DAC
{
    /// <summary>
    /// 数据类:Rfa_Tb_TreeNode
    /// </summary>
    public class Rfa_Tb_TreeNodeData
    {
        public int Id { get; set; }
        public int RootId { get; set; }
        public string Name { get; set; }
        public int ParentId { get; set; }
        public string RoadPath { get; set; }
        public int OrderIndex { get; set; }
        public int DeleteFlag { get; set; }
        public string Remark { get; set; }
        public string CreateBy { get; set; }
        public string CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public string UpdateDate { get; set; }
    }
}
