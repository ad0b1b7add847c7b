using System;
using System.Collections.Generic;
using System.Linq;
using RFASTORE.EF;
using System.Data.Entity.Core.Objects;

namespace BRAVETIX.RfaStore.Biz
{
    /// <summary>
    /// Company records, with each company's database connection settings; the context is created
    /// lazily and always uses the main store.
    /// </summary>
    public class Rfa_CompanyBiz
    {
        private RFASTORE.EF.BRAVETIX_RFASTORECONTEXT _DataContext;
        /// <summary>
        /// 公共上下文
        /// </summary>
        public RFASTORE.EF.BRAVETIX_RFASTORECONTEXT DataContext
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

        #region 添加企业信息
        /// <summary>
        /// 添加
        /// </summary>
        public void AddCompanyInfo(Rfa_Tb_Company entity)
        {
            // A failed save is thrown on to the caller.
            try
            {
                if (entity != null)
                {
                    this.DataContext.AddToRfa_Tb_Company(entity);
                    this.DataContext.SaveChanges();
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion 


        #region 获取企业信息列表
        /// <summary>
        /// 获取列表
        /// </summary>
        public List<Rfa_Tb_Company> GetCompanyList(string _where)
        {
            // An empty condition returns all companies.
            if (string.IsNullOrEmpty(_where)) _where = " 1=1 ";

            // Dynamic string predicate on an ObjectQuery, which needs System.Data.Entity.Core.Objects.
            return this.DataContext.Rfa_Tb_Company.Where(_where).ToList<Rfa_Tb_Company>();
        }
        #endregion 


        #region  获取企业信息
        /// <summary>
        /// 获取信息
        /// </summary>
        public Rfa_Tb_Company GetCompanyInfo(int cid)
        {
            return this.DataContext.Rfa_Tb_Company.FirstOrDefault(c => c.Id == cid);
        }

        public Rfa_Tb_Company GetCompanyInfoByName(string _name)
        {
            return this.DataContext.Rfa_Tb_Company.FirstOrDefault(c => c.CompanyName == _name);
        }
        #endregion 


        #region 删除企业信息
        /// <summary>
        /// 删除企业信息
        /// </summary>
        public void DeleteCompanyInof(int cid)
        {
            try
            {
                // First throws when the id is missing, and the catch hands that exception on, so
                // the null check never sees a null value.
                Rfa_Tb_Company entity = this.DataContext.Rfa_Tb_Company.First(c => c.Id == cid);
                if (entity != null)
                {
                    this.DataContext.DeleteObject(entity);
                }

                  this.DataContext.SaveChanges();
            }
            catch
            {
                throw;
            }
        }
        #endregion 


        #region 修改企业信息
        /// <summary>
        /// 修改企业信息
        /// </summary>
        public void UpdateCompanyInfo(Rfa_Tb_Company entity)
        {
            try
            {
                if (entity != null)
                {
                    // A missing id makes _info null, and the exception thrown on the next line goes
                    // on to the caller.
                    Rfa_Tb_Company _info = this.DataContext.Rfa_Tb_Company.FirstOrDefault(o => o.Id == entity.Id);
                    _info.CompanyName = entity.CompanyName;
                    _info.CompanyDb = entity.CompanyDb;
                    _info.DbAccount = entity.DbAccount;
                    _info.DbPwd = entity.DbPwd;
                    _info.DbIpAddress = entity.DbIpAddress;
                    _info.Status = entity.Status;
                    _info.Remark = entity.Remark;
                    _info.UpdateBy = entity.UpdateBy;
                    // The update time is set on the server side here, so entity.UpdateDate is
                    // ignored.
                    _info.UpdateDate = DateTime.Now;
                    this.DataContext.SaveChanges();
                }
            }
            catch
            {
                throw;
            }

        }
        #endregion
    }
}
