using System;
using System.Collections.Generic;
using System.Linq;
using RFASTORE.EF;

namespace BRAVETIX.RfaStore.Biz
{
    /// <summary>
    /// 用戶權限指派類
    /// </summary>
    public class Rfa_RoleAssignmentBiz
    {
        /// <summary>
        /// The context is shared by every method. A failed SaveChanges drops its pending adds
        /// and deletes, keeps its pending edits for the next save, and is thrown on to the caller.
        /// </summary>
        private BRAVETIX_RFASTORECONTEXT _dataContext;


        public Rfa_RoleAssignmentBiz()
        {
            _dataContext = EFFactory.GetBRAVETIXRfaStoreContext();
        }

        /// <summary>
        /// 建立用戶權限指派
        /// </summary>
        /// <param name="ra">用戶權限指派實體類</param>
        public void AddRoleAssignment(Rfa_Tb_RoleAssignment ra)
        {
            // A failed insert is thrown on to the caller.
            try
            {
                _dataContext.AddToRfa_Tb_RoleAssignment(ra);
                _dataContext.SaveChanges();
            }
            catch//產生異常代表數據庫出現問題
            {
                throw;
            }

        }

        /// <summary>
        /// 建立多個用戶權限指派
        /// </summary>
        /// <param name="listRa">用戶權限指派實體類集</param>
        public void AddRoleAssignment(List<Rfa_Tb_RoleAssignment> listRa)
        {
            try
            {
                // All items are saved in one SaveChanges call, so they are written together or not
                // at all. A null list throws too.
                foreach (Rfa_Tb_RoleAssignment ra in listRa)
                {
                    _dataContext.AddToRfa_Tb_RoleAssignment(ra);
                }
                _dataContext.SaveChanges();
            }
            catch//產生異常代表數據庫出現問題
            {
                throw;
            }

        }


        /// <summary>
        /// 刪除用戶權限指派
        /// </summary>
        /// <param name="ra">用戶權限指派實體類</param>
        public void DeleteRoleAssignment(Rfa_Tb_RoleAssignment ra)
        {

            try
            {
                // ra must belong to this class's context; a null or foreign entity throws, and the
                // exception goes on to the caller.
                this._dataContext.DeleteObject(ra);
                _dataContext.SaveChanges();
            }
            catch//產生異常代表數據庫出現問題
            {
                throw;
            }


        }


        public void DeleteRole(Rfa_Tb_Role role)
        {

            try
            {
                // Deletes a role despite the class being about assignments; any database failure,
                // such as existing references, goes on to the caller.
                this._dataContext.DeleteObject(role);
                _dataContext.SaveChanges();
            }
            catch//產生異常代表數據庫出現問題
            {
                throw;
            }


        }

        /// <summary>
        /// 刪除用戶權限指派列表
        /// </summary>
        /// <param name="ListRa">用戶權限指派實體類</param>
        public void DeleteRoleAssignment(List<Rfa_Tb_RoleAssignment> ListRa)
        {

            try
            {
                foreach (Rfa_Tb_RoleAssignment ra in ListRa)
                {
                    this._dataContext.DeleteObject(ra);
                }
                _dataContext.SaveChanges();
            }
            catch//產生異常代表數據庫出現問題
            {
                throw;
            }


        }




        /// <summary>
        /// 修改用戶權限指派
        /// </summary>
        /// <param name="ra">用戶權限指派實體類</param>
        public void UpdateRoleAssignment(Rfa_Tb_RoleAssignment ra)
        {

            try
            {
                // ra is only a null check; SaveChanges writes every change tracked by the context,
                // not just this entity's.
                if (ra != null)
                {
                    _dataContext.SaveChanges();
                }
            }
            catch//產生異常代表數據庫出現問題
            {
                throw;
            }

            


        }



        /// <summary>
        /// 更新用戶權限指派
        /// </summary>
        public void SaveRoleAssignment()
        {

            try
            {
                _dataContext.SaveChanges();
            }
            catch//產生異常代表數據庫出現問題
            {
                throw;
            }


        }

        /// <summary>
        /// 得到所有的用戶權限指派
        /// </summary>
        /// <returns>用戶權限指派實體類集</returns>
        public List<Rfa_Tb_RoleAssignment> GetAllRoleAssignment()
        {
            try
            {
                var roleAssiRet = _dataContext.Rfa_Tb_RoleAssignment.ToList();
                return roleAssiRet;
            }
            catch//產生異常代表數據庫出現問題
            {
                // Returns null on failure and an empty list when there are no rows, so callers
                // must check for both.
                return null;
            }

        }



        /// <summary>
        /// 得到所有的角色
        /// </summary>
        /// <returns>角色實體類集</returns>
        public List<Rfa_Tb_Role> GetAllRoles()
        {
            var roles = _dataContext.Rfa_Tb_Role.ToList();
            return roles;
        }



        /// <summary>
        /// 根據角色ID得到用戶權限指派
        /// </summary>
        /// <param name="id">角色ID</param>
        /// <returns>用戶權限指派實體類集</returns>
        public List<Rfa_Tb_RoleAssignment> GetAllRoleAssignmentByRoleID(int id)
        {
            try
            {
                var ra = _dataContext.Rfa_Tb_RoleAssignment.Where(x => x.RoleId == id).ToList();
                return ra;
            }
            catch//產生異常代表數據庫出現問題
            {
                return null;
            }



        }
        /// <summary>
        /// 根據ID得到用戶權限指派
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>用戶權限指派實體類</returns>
        public Rfa_Tb_RoleAssignment GetRoleAssignmentByID(int id)
        {
            try
            {
                var ra = _dataContext.Rfa_Tb_RoleAssignment.FirstOrDefault(x => x.Id == id);
                return ra;
            }
            catch//產生異常代表數據庫出現問題
            {
                return null;
            }



        }
        /// <summary>
        /// 根據用戶ID得到用戶權限指派
        /// </summary>
        /// <param name="id">用戶ID</param>
        /// <returns>用戶權限指派實體類集</returns>
        public List<Rfa_Tb_RoleAssignment> GetAllRoleAssignmentByUserID(int id)
        {
            try
            {
                var ra = _dataContext.Rfa_Tb_RoleAssignment.Where(x => x.UserId == id).ToList();
                return ra;
            }
            catch//產生異常代表數據庫出現問題
            {
                return null;
            }


        }





        /// <summary>
        /// 獲取用戶資料
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public Rfa_Tb_User GetUserInfoById(int userId)
        {
            var userFirst = _dataContext.Rfa_Tb_User.FirstOrDefault(x => x.Id == userId);
            return userFirst;
        }


        /// <summary>
        /// 獲取用戶資料
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public Rfa_Tb_User GetUserInfoByName(string userName)
        {
            var userFirst = _dataContext.Rfa_Tb_User.FirstOrDefault(x => x.UserName == userName);
            return userFirst;
        }




        /// <summary>
        /// 獲取用戶列表
        /// </summary>
        /// <param name="comId"></param>
        /// <returns></returns>
        public List<Rfa_Tb_User> GetUserListByCompanyId(int comId)
        {

            //根據公司ID獲取用戶列表
            var userList = _dataContext.Rfa_Tb_User.Where(x => x.CompanyId == comId && x.UserType != 0).ToList();
            return userList;


        }

        /// <summary>
        /// 根據用戶類型獲取用戶列表
        /// </summary>
        /// <param name="userType"></param>
        /// <returns></returns>
        public List<Rfa_Tb_User> GetUserListByUserType(int userType)
        {

            var userList = _dataContext.Rfa_Tb_User.Where(x => x.UserType == userType).ToList();
            return userList;


        }



        /// <summary>
        /// 根據用戶類型獲取角色列表
        /// </summary>
        /// <param name="userType"></param>
        /// <returns></returns>
        public IList<Rfa_Tb_Role> GetRoleListByUserType(int userType)
        {

            // Roles are matched on JurisdictionId against the user type, so the two value sets
            // must line up.
            var roleList = _dataContext.Rfa_Tb_Role.Where(x => x.JurisdictionId == userType).ToList();
            return roleList;


        }



        /// <summary>
        /// 獲取角色資料
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public Rfa_Tb_Role GetRoleInfoByRoleId(int roleId)
        {

            var role = _dataContext.Rfa_Tb_Role.FirstOrDefault(x => x.Id == roleId);
            return role;


        }




        /// <summary>
        /// 獲取權限
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public List<Rfa_Tb_Jurisdiction> GetJurisdictionListByRoleValues(List<int> values)
        {
            // values.Contains is translated to SQL IN; an empty list returns no rows, and a null
            // list throws.
            var retJur = _dataContext.Rfa_Tb_Jurisdiction.Where(x => values.Contains(x.Id)).ToList();

            return retJur;

        }

        /// <summary>
        /// 獲取權限
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Rfa_Tb_Jurisdiction GetJurisdictionInfoById(int id)
        {
            var retJur = _dataContext.Rfa_Tb_Jurisdiction.FirstOrDefault(x => x.Id == id);

            return retJur;

        }


    }
}
