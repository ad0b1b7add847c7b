/*
 * Manages Rfa_Tb_User records through an Entity Framework context that the constructor takes from
 * EFFactory and all methods share. Adds and deletes save immediately. UpdateUserInfo and
 * SaveChanges write whatever the context is tracking, so entities must be loaded through this
 * instance. Lookups built on FirstOrDefault return null on no match, while those built on First
 * throw. Login checks credentials against an in-memory dictionary rather than the database.
 */
using BRAVETIX.RfaStore.DAC;
using RFASTORE.EF;
using System.Collections.Generic;
using System.Linq;

namespace BRAVETIX.RfaStore.Biz
{
    public class Rfa_UserBiz
    {
        private BRAVETIX_RFASTORECONTEXT DataContext = null;

        public Rfa_UserBiz()
        {
            DataContext = EFFactory.GetBRAVETIXRfaStoreContext();
        }

        //新增用户
        public void AddUserInfo(Rfa_Tb_User entity)
        {
            try
            {
                // A null entity is ignored, and nothing is saved.
                if (entity != null)
                {
                    this.DataContext.Rfa_Tb_User.AddObject(entity);
                    this.DataContext.SaveChanges();
                }
            }
            catch
            {
                throw;
            }
        }

        //删除用户
        public void DeleteUserInof(int id)
        {
            try
            {
                // First throws when no user has this Id, and the catch rethrows it, so a missing
                // Id reaches the caller as an exception.
                Rfa_Tb_User item = this.DataContext.Rfa_Tb_User.First(c => c.Id == id);
                if (item != null)
                {
                    this.DataContext.Rfa_Tb_User.DeleteObject(item);
                }
                this.DataContext.SaveChanges();
            }
            catch
            {
                throw;
            }
        }

        //验证用户是否存在
        public Rfa_Tb_User GetUserInfo(string strUserName, string strPwd)
        {
            Rfa_Tb_User result = null;
            // An empty user name or password skips the query and returns null. A null argument is
            // not equal to "" and still reaches the query.
            if (strUserName != "" && strPwd != "")
            {
                result = this.DataContext.Rfa_Tb_User.FirstOrDefault(o => o.UserName == strUserName && o.UserPwd == strPwd);
            }

            return result;
        }

        //除当前用户外得到所有用户信息
        public List<Rfa_Tb_User> GetAllUserInfo(string str_UserName)
        {
            return this.DataContext.Rfa_Tb_User.Where(o => o.UserName != str_UserName).ToList();
        }

        /// <summary>
        /// 根据用户角色来得到用户列表
        /// </summary>
        public List<Rfa_Tb_User> GetUserListByUserType(int userType)
        {
            return this.DataContext.Rfa_Tb_User.Where(o => o.UserType == userType).ToList<Rfa_Tb_User>();
        }

        /// <summary>
        /// 根据组织及角色类型取得用户列表
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="departmentId"></param>
        /// <param name="userType"></param>
        /// <returns></returns>
        public List<Rfa_Tb_User> GetUserListInfoByCompanyAndDepartment(int companyId, int departmentId, int userType)
        {
            List<Rfa_Tb_User> users = null;
            // A companyId of -1 means no company filter. For example, (5, 0, 2) returns company 5
            // users whose UserType is 2 or higher, and (-1, 8, 2) returns all of department 8
            // regardless of type. (-1, 0, 2) returns null rather than an empty list.
            if (companyId != -1)
                users = this.DataContext.Rfa_Tb_User.Where(o => o.CompanyId == companyId && o.UserType>=userType).ToList();
            else if (departmentId != 0)
                users = this.DataContext.Rfa_Tb_User.Where(o => o.DepartmentId == departmentId).ToList();
            return users;
        }

        /// <summary>
        /// 找到匹配用户
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public Rfa_Tb_User GetUserInfo(int userId)
        {
            // Unlike the name and email lookups, First throws when no user has this Id instead of
            // returning null.
            return this.DataContext.Rfa_Tb_User.First(o => o.Id == userId);
        }

        /// <summary>
        /// 通过用户名查询用户信息
        /// </summary>
        /// <param name="_name"></param>
        /// <returns></returns>
        public Rfa_Tb_User GetUserInfoByName(string _name)
        {
            return this.DataContext.Rfa_Tb_User.FirstOrDefault(o => o.UserName == _name);
        }

        /// <summary>
        /// 用email地址查找用户
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public Rfa_Tb_User GetUserInfoByEmail(string email)
        {
            return this.DataContext.Rfa_Tb_User.FirstOrDefault(o => o.Email == email);
        }

        //更新用户信息
        public void UpdateUserInfo(Rfa_Tb_User entity)
        {
            try
            {
                if (entity != null)
                {
                    // Only saves the context; the entity is not attached here, so its changes are
                    // written only if it was read through this instance's context.
                    this.DataContext.SaveChanges();
                }
            }
            catch
            {
                throw;
            }
        }

        public void SaveChanges()
        {
            this.DataContext.SaveChanges();
        }

        public int Login(Dictionary<string, Rfa_Tb_User> users, string strUserName, string strPwd)
        {
            int result = 0;
            if (users != null)
            {
                // Scans every entry and returns 1 if any user matches both name and password,
                // otherwise 0. A null dictionary also yields 0.
                foreach (Rfa_Tb_User u in users.Values)
                {
                    if (u.UserName == strUserName && u.UserPwd == strPwd)
                    {
                        result = 1;
                    }
                }
            }
            return result;
        }
    }
}
