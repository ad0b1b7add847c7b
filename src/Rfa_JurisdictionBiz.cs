/*
 * Reads jurisdictions and roles and adds or deletes jurisdictions through one Entity Framework
 * context, created when the object is constructed. Queries run at once through ToList or
 * FirstOrDefault, and lookups by id return null when no row matches. Adding and deleting save
 * straight away. Edits made to loaded entities are written only when SaveChanges is called, and
 * any change already pending goes out with whichever save comes next.
 */
using System.Collections.Generic;
using System.Linq;
using RFASTORE.EF;

namespace BRAVETIX.RfaStore.Biz
{
   public class Rfa_JurisdictionBiz
    {

        /// <summary>
        /// Every method uses this one context, so entities loaded here stay tracked by it and later
        /// edits to them are picked up by SaveChanges.
        /// </summary>
        private BRAVETIX_RFASTORECONTEXT _dataContext;


        public Rfa_JurisdictionBiz()
        {
            _dataContext = EFFactory.GetBRAVETIXRfaStoreContext();
        }


        /// <summary>
        /// 获取所有权限
        /// </summary>
        /// <returns></returns>
        public List<Rfa_Tb_Jurisdiction> GetJurisdictionListAll()
        {
            var jurisdictions = _dataContext.Rfa_Tb_Jurisdiction.ToList();
            return jurisdictions;

        }

        /// <summary>
        /// 获取权限信息
        /// </summary>
        /// <returns></returns>
        public Rfa_Tb_Jurisdiction GetJurisdictionById(int jurId)
        {
            var jurisdiction = _dataContext.Rfa_Tb_Jurisdiction.FirstOrDefault(x => x.Id == jurId);
            return jurisdiction;

        }

        /// <summary>
        /// Returns every jurisdiction except the given id. An id with no matching row gives the
        /// whole table.
        /// </summary>
        public List<Rfa_Tb_Jurisdiction> GetJurisdictionListByIdNot(int jurId)
        {
            var jurisdictions = _dataContext.Rfa_Tb_Jurisdiction.Where(x => x.Id != jurId).ToList();
            return jurisdictions;

        }


        /// <summary>
        /// 获取角色列表
        /// </summary>
        /// <returns></returns>
        public List<Rfa_Tb_Role> GetRoleListAll()
        {
            var roleRet = _dataContext.Rfa_Tb_Role.ToList();
            return roleRet;


        }

        public Rfa_Tb_Role GetRoleByRoleId(int roleId)
        {
            var roleRet = _dataContext.Rfa_Tb_Role.FirstOrDefault(x => x.Id == roleId);
            return roleRet;
        }


        /// <summary>
        /// 保存修改
        /// </summary>
        public void SaveChanges()
        {
            _dataContext.SaveChanges();
        }

        public void DeleteJurisdiction(Rfa_Tb_Jurisdiction jur)
        {

            // The entity is marked for deletion and saved in one step, so the row is gone when
            // this returns.
            _dataContext.DeleteObject(jur);
            _dataContext.SaveChanges();
        }


        public void AddNewJurisdiction(Rfa_Tb_Jurisdiction jur)
        {

            _dataContext.AddToRfa_Tb_Jurisdiction(jur);
            _dataContext.SaveChanges();
        }



    }
}
