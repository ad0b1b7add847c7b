/*
 * Reads and changes families, family types, parameter definitions and parameter values through one
 * Entity Framework context picked at construction. Lookups return single entities or lists by id,
 * and the context tracks what they return. A caller can edit those entities, queue new ones with
 * the Add methods or removals with DeleteObject, then write all of it with one SaveChanges call.
 * The context lives as long as the instance, so every query and change made through one instance
 * shares the same tracked state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRAVETIX.RfaStore.DAC;
using RFASTORE.EF;
using System.Data;
using System.Windows.Forms;
using BRAVETIX.DataAccess;
using System.Data.SqlClient;


namespace BRAVETIX.RfaStore.Biz
{
    public class Rfa_Tb_ParameterBiz
    {
        private RFASTORE.EF.BRAVETIX_RFASTORECONTEXT _DataContext;

            /// <summary>
            /// A userType of 0 selects the main store context; any other value, negative ones
            /// included, selects the sub context, and that choice holds for the life of the
            /// instance.
            /// </summary>
            public Rfa_Tb_ParameterBiz(int userType) {

            if (userType == 0) { _DataContext = EFFactory.GetBRAVETIXRfaStoreContext(); }
            else { _DataContext = EFFactory.GetSub_RfaStoreContext();}
              
        }
        public Rfa_Tb_FamilyType_Content GetFamilyType_ContentByFamilyTypeId(Guid _familySymbolId)
        {
            Rfa_Tb_FamilyType_Content result = _DataContext.Rfa_Tb_FamilyType_Content.FirstOrDefault<Rfa_Tb_FamilyType_Content>(x=>x.FamilyTypeId==_familySymbolId);
            return result;
        }
        public Rfa_Tb_Family GetFamilyByFamilyId(Guid familyId)
        {
            Rfa_Tb_Family result = _DataContext.Rfa_Tb_Family.FirstOrDefault<Rfa_Tb_Family>(x => x.ID == familyId);
            return result;
        }
        public Rfa_Tb_FamilyTypes GetFamilyTypesByFamilyTypeId(Guid familyTypeId)
         {
             Rfa_Tb_FamilyTypes result = _DataContext.Rfa_Tb_FamilyTypes.FirstOrDefault<Rfa_Tb_FamilyTypes>(x => x.ID == familyTypeId);
            return result;
        }

        #region 是否绑定了参数值

        /// <summary>
        /// Returns null when no value exists for this definition and family type pair, where
        /// GetParameterValueByWhere throws instead.
        /// </summary>
        public Rfa_Tb_ParameterValue BindParameterVaule(Guid paramDefId, Guid familyTypeId) {
            Rfa_Tb_ParameterValue result = _DataContext.Rfa_Tb_ParameterValue.FirstOrDefault<Rfa_Tb_ParameterValue>(x => x.ParamDefId == paramDefId && x.FamilyTypeId == familyTypeId);
            return result;
        }
        #endregion
        /// <summary>
        /// Writes every pending add, delete and edit on this instance's context at once;
        /// AddNewParameterDef, AddNewParameterValue and DeleteObject only queue work.
        /// </summary>
        public void SaveChanges() {
            _DataContext.SaveChanges();
        }

        public void DeleteObject(object deleteObject) {

            _DataContext.DeleteObject(deleteObject);

        }
        #region 获取参数定义

        /// <summary>
        /// Sorted by GroupId, then by Name within each group, so the definitions of one group come
        /// back next to each other.
        /// </summary>
        public List<Rfa_Tb_ParameterDef> GetParameterDefByFamilyId(Guid familyId) {

            List<Rfa_Tb_ParameterDef> list = _DataContext.Rfa_Tb_ParameterDef.Where(x => x.FamilyId == familyId).OrderBy(x => x.GroupId).ThenBy(x => x.Name).ToList<Rfa_Tb_ParameterDef>();

            return list;
        }

        #endregion
        #region 实时获取参数定义

        /// <summary>
        /// Same filter as GetParameterDefByFamilyId but without sorting, so rows come back in
        /// whatever order the store yields them.
        /// </summary>
        public List<Rfa_Tb_ParameterDef> GetParameterDefByFamilyId1(Guid familyId)
        {
            List<Rfa_Tb_ParameterDef> list = _DataContext.Rfa_Tb_ParameterDef.Where(x => x.FamilyId == familyId).ToList<Rfa_Tb_ParameterDef>();
            return list;
        }

        #endregion
        #region 根据参数id获取参数值

        public List<Rfa_Tb_ParameterValue> GetParameterValueByParamDefId(Guid paramDefId) {

            List<Rfa_Tb_ParameterValue> list = _DataContext.Rfa_Tb_ParameterValue.Where(x => x.ParamDefId == paramDefId).ToList<Rfa_Tb_ParameterValue>();

            return list;
        }

        #endregion
        #region 主键获取参数

        public Rfa_Tb_ParameterDef GetParameterDefByParamDefId( Guid paramDefId) {

            Rfa_Tb_ParameterDef entity = _DataContext.Rfa_Tb_ParameterDef.FirstOrDefault<Rfa_Tb_ParameterDef>(x=>x.ID==paramDefId);

            return entity;

        }

        #endregion

        #region  去参数值

        /// <summary>
        /// Single throws when no row or more than one row matches the pair; BindParameterVaule runs
        /// the same filter and gives null for a missing row.
        /// </summary>
        public Rfa_Tb_ParameterValue GetParameterValueByWhere(Guid paramDefId, Guid familyTypeId)
        {
            //                 Single:获取查询结果中唯一的记录值，返回一个Record，如果Record数大于1，将触发异常:
 
            //                 　　First:返回第一个Record，如果没有，返回NULL 

           Rfa_Tb_ParameterValue entityValue = _DataContext.Rfa_Tb_ParameterValue.Where(x => x.ParamDefId == paramDefId && x.FamilyTypeId == familyTypeId).Single();
            return entityValue;
        
        }   
        
        #endregion

        #region 根据版族id获取类型

        public List<Rfa_Tb_FamilyTypes> GetFamilyTypesByFamilyId(Guid fmId)
        {

            List<Rfa_Tb_FamilyTypes> list = _DataContext.Rfa_Tb_FamilyTypes.Where(x=>x.FamilyId==fmId).ToList<Rfa_Tb_FamilyTypes>();
            return list;
        
        }



        #endregion

        #region  增加参数定义
        /// <summary>
        /// Only queues the insert; the row reaches the database at the next SaveChanges.
        /// </summary>
        public void AddNewParameterDef(Rfa_Tb_ParameterDef newParamDef)
        {
            this._DataContext.AddToRfa_Tb_ParameterDef(newParamDef);
        }
        #endregion

        #region  增加参数值
        public void AddNewParameterValue(Rfa_Tb_ParameterValue newParamValue) {

            this._DataContext.AddToRfa_Tb_ParameterValue(newParamValue);
        }
        #endregion
    }
}
