/*
 * Reads and writes role records and the full permission list through one Entity Framework context,
 * which the constructor gets from EFFactory and every method then shares. Queries return
 * materialized lists or a single entity. AddNewRole and DeleteRole save at once. Edits made to
 * returned entities reach the database only when SaveChanges is called on this same instance.
 */
using BRAVETIX.RfaStore.DAC;
using RFASTORE.EF;
using System.Collections.Generic;
using System.Linq;
namespace BRAVETIX.RfaStore.Biz
{
    public class Rfa_RoleBiz
    {
        /// <summary>
        /// 数据上下文
        /// </summary>
        private BRAVETIX_RFASTORECONTEXT _dataContext;

        /// <summary>
        /// Rfa_RoleBiz构造函数
        /// </summary>
        public Rfa_RoleBiz()
        {
            // Every query and save in this class goes through this one context, so entities read
            // here stay tracked by it and later edits to them are picked up by SaveChanges.
            _dataContext = EFFactory.GetBRAVETIXRfaStoreContext();
        }

        /// <summary>
        /// 返回所有角色
        /// </summary>
        public List<Rfa_Tb_Role> GetRoleListAll()
        {
            List<Rfa_Tb_Role> roles =
                _dataContext.Rfa_Tb_Role.ToList<Rfa_Tb_Role>();
            return roles;
        }

        /// <summary>
        /// 返回指定ID角色信息
        /// </summary>
        public Rfa_Tb_Role GetRoleById(int roleId)
        {
            // FirstOrDefault yields null when no role has this Id, so callers must check the
            // result before using it.
            Rfa_Tb_Role role =
                _dataContext.Rfa_Tb_Role.FirstOrDefault(x => x.Id == roleId);
            return role;
        }

        /// <summary>
        /// 查询指定角色之外的，其它同名角色
        /// </summary>
        /// <param name="name">角色名称</param>
        /// <param name="roleId">角色Id</param>
        public List<Rfa_Tb_Role> GetRoleListByNotIdAndName(string name, int roleId)
        {
            // Matches roles with the given name but a different Id. For example, name "Admin" with
            // roleId 3 returns an Admin role with Id 5 but not role 3 itself, and an empty list
            // means no other role uses that name.
            List<Rfa_Tb_Role> roles =
                _dataContext.Rfa_Tb_Role.Where(x => x.Id != roleId && x.RoleName == name).ToList<Rfa_Tb_Role>();
            return roles;
        }

        public List<Rfa_Tb_Role> GetRoleListByRoleName(string name)
        {
            List<Rfa_Tb_Role> roles =
                _dataContext.Rfa_Tb_Role.Where(x => x.RoleName == name).ToList<Rfa_Tb_Role>();
            return roles;
        }

        /// <summary>
        /// 返回所有功能菜单权限
        /// </summary>
        public List<Rfa_Tb_Jurisdiction> GetJurisdictionListAll()
        {
            List<Rfa_Tb_Jurisdiction> jurisdictions =
                _dataContext.Rfa_Tb_Jurisdiction.ToList<Rfa_Tb_Jurisdiction>();
            return jurisdictions;
        }

        /// <summary>
        /// 添加一个角色
        /// </summary>
        /// <param name="role">角色实体</param>
        public void AddNewRole(Rfa_Tb_Role role)
        {
            _dataContext.Rfa_Tb_Role.AddObject(role);
            _dataContext.SaveChanges();
        }

        /// <summary>
        /// 删除角色
        /// </summary>
        /// <param name="role">角色实体</param>
        public void DeleteRole(Rfa_Tb_Role role)
        {
            _dataContext.Rfa_Tb_Role.DeleteObject(role);
            _dataContext.SaveChanges();
        }

        /// <summary>
        /// 持久化数据到数据库
        /// </summary>
        public void SaveChanges()
        {
            _dataContext.SaveChanges();
        }
    }
}
