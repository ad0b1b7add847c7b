using System;
using System.Collections.Generic;
using System.Linq;

using RFASTORE.EF;

namespace BRAVETIX.RfaStore.Biz
{
    /// <summary>
    /// 部门库库（单薄层）
    /// </summary>
    public class Rfa_DepartmentBiz
    {
        /// <summary>
        /// Created on the first DataContext access and reused for every later call on this
        /// instance, so entities it tracks stay attached between calls.
        /// </summary>
        private BRAVETIX_RFASTORECONTEXT _DataContext;

        public BRAVETIX_RFASTORECONTEXT DataContext
        {
            get
            {
                if (_DataContext == null)
                {
                    _DataContext = EFFactory.GetBRAVETIXRfaStoreContext();
                }
                return _DataContext;
            }
        }

        /// <summary>
        /// 添加部门信息
        /// </summary>
        /// <param name="entity"></param>
        public void AddDepartmentInfo(Rfa_Tb_Department entity)
        {
            try
            {
                if (entity != null)
                {
                    // A null entity does nothing. Otherwise the entity is added and saved at once,
                    // and any failure is thrown on to the caller.
                    DataContext.AddToRfa_Tb_Department(entity);
                    DataContext.SaveChanges();
                }
            }
            catch
            { throw; }
        }

        /// <summary>
        /// 根据条件查询部门信息
        /// </summary>
        /// <param name="_where"></param>
        /// <returns></returns>
        public List<Rfa_Tb_Department> GetDepartmentList(string _where)
        {
            if (string.IsNullOrEmpty(_where)) _where = " 1=1 ";
            return DataContext.Rfa_Tb_Department.Where(_where).ToList();
        }

        /// <summary>
        /// 根据部门主键获取部门信息
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        public Rfa_Tb_Department GetDepartmentInfo(int cid)
        {
            // First throws when no department has this Id, so callers must pass an existing key.
            return DataContext.Rfa_Tb_Department.First(c => c.Id == cid);
        }

        public Rfa_Tb_Department GetDepartmentInfoByName(string _name)
        {
            // Returns null when no department has this name. If several share the name, the first
            // row the query yields is returned.
            return DataContext.Rfa_Tb_Department.FirstOrDefault(c => c.DepartmentName == _name);
        }

        /// <summary>
        /// 根据部门主键删除部门信息
        /// </summary>
        /// <param name="cid"></param>
        public void DeleteDepartmentInof(int cid)
        {
            try
            {
                // When no row matches, First throws and the catch hands the exception on without
                // saving anything.
                Rfa_Tb_Department entity = DataContext.Rfa_Tb_Department.First(c => c.Id == cid);
                if (entity != null)
                {
                    DataContext.DeleteObject(entity);
                }
                DataContext.SaveChanges();
            }
            catch
            { throw; }
        }

        /// <summary>
        /// 根据相应条件 修改部门信息
        /// </summary>
        /// <param name="entity"></param>
        public void UpdateDepartmentInfo(Rfa_Tb_Department entity)
        {
            try
            {
                if (entity != null)
                {
                    // DepartmentName, Remark and UpdateBy come from the argument. UpdateDate is
                    // set here, and every other field keeps its stored value.
                    var model = DataContext.Rfa_Tb_Department.FirstOrDefault(o => o.Id == entity.Id);
                    model.DepartmentName = entity.DepartmentName;
                    model.Remark = entity.Remark;
                    model.UpdateBy = entity.UpdateBy;
                    model.UpdateDate = DateTime.Now;
                    DataContext.SaveChanges();
                }
            }
            catch
            { throw; }
        }

    }
}
