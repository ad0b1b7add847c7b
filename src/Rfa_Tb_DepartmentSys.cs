/*
 * Reads, inserts, updates and deletes rows of the Rfa_Tb_Department table with hand-written SQL,
 * run through a new DataService built from AppConfiguration.ConnectionString on each call. The
 * shared state is the single record held in the Rfa_Tb_DepartmentData property. Callers set it
 * before InsertData, UpdateData or a keyed GetRfa_Tb_DepartmentData, and that lookup fills or
 * replaces it. MulId likewise must be set before DeleteMulData, which turns it into an Id list,
 * while DeleteData takes its key as an argument.
 */
using System;
using System.Linq;
using System.Data;
using BRAVETIX.RfaStore.DAC;
using System.Data.SqlClient;

using BRAVETIX.DataAccess;

namespace BRAVETIX.RfaStore.Biz
{
    /// <summary>
    /// 部门
    /// </summary>
    public class Rfa_Tb_DepartmentSys
    {
        /// <summary>
        /// Comma-separated Id text written through MulId; DeleteMulData is its only reader and
        /// keeps just the parts that parse as integers.
        /// </summary>
        private string mulId;

         /// <summary>
        /// 多个主键,用,號隔開
        /// </summary>
        public string MulId
        {
          set { mulId = value; }
       }

        private int recordCount;
        /// <summary>
        /// 记录总数
        /// </summary>
        public int RecordCount
        {
            get { return recordCount; }
        }
        private int pageCount;
        /// <summary>
        /// 总页码
        /// </summary>
        public int PageCount
        {
            get { return pageCount; }
        }
        private int pageIndex = 1;
        /// <summary>
        /// 当前页码，页码从1开始编起
        /// </summary>
        public int PageIndex
        {
            set { pageIndex = value; }
        }




        /// <summary>
        /// Record read by InsertData and UpdateData and used as both key and output by
        /// GetRfa_Tb_DepartmentData. The insert and update read it without a null check, so it must
        /// be set first.
        /// </summary>
        private Rfa_Tb_DepartmentData rfa_Tb_DepartmentData;
        /// <summary>
        /// Rfa_Tb_Department
        /// </summary>
        public Rfa_Tb_DepartmentData Rfa_Tb_DepartmentData
        {
            get { return rfa_Tb_DepartmentData; }
            set { rfa_Tb_DepartmentData = value; }
        }


        #region "查询方法区"




        /// <summary>
        /// 取得 Rfa_Tb_Department信息
        /// </summary>
        public System.Data.DataSet GetRfa_Tb_DepartmentDs()
        {
            string sql = "";
            // Returns every department row as a DataSet straight from DataService, with no filter
            // on DeleteFlag.
            sql = "SELECT Rfa_Tb_Department.Id,Rfa_Tb_Department.DepartmentName,Rfa_Tb_Department.DepartmentValue,Rfa_Tb_Department.Remark,Rfa_Tb_Department.DeleteFlag,Rfa_Tb_Department.CompanyId,Rfa_Tb_Department.CreateBy,Rfa_Tb_Department.CreateDate,Rfa_Tb_Department.UpdateBy,Rfa_Tb_Department.UpdateDate FROM [Rfa_Tb_Department]";

            DataService ds = new DataService(AppConfiguration.ConnectionString);
            return ds.oDataSet(sql);
        }

        /// <summary>
        /// 取得Rfa_Tb_Department Data信息
        /// </summary>
        public Rfa_Tb_DepartmentData GetRfa_Tb_DepartmentData()
        {
            string sql = "";

            sql = "SELECT Rfa_Tb_Department.Id,Rfa_Tb_Department.DepartmentName,Rfa_Tb_Department.DepartmentValue,Rfa_Tb_Department.Remark,Rfa_Tb_Department.DeleteFlag,Rfa_Tb_Department.CompanyId,Rfa_Tb_Department.CreateBy,Rfa_Tb_Department.CreateDate,Rfa_Tb_Department.UpdateBy,Rfa_Tb_Department.UpdateDate FROM [Rfa_Tb_Department]";
            SqlParameter[] keys = new SqlParameter[0];
            // With no record set, the unfiltered query runs and only the first row returned is
            // kept. Since there is no ORDER BY, which row that is depends on the database.
            if (rfa_Tb_DepartmentData != null)
            {
                // 已设置记录时按其主键取这一条
                sql += " WHERE Id=@Id";
                keys = new SqlParameter[] { new SqlParameter("@Id", rfa_Tb_DepartmentData.Id) };
            }

            DataService ds = new DataService(AppConfiguration.ConnectionString);
            using (DataSet dataSet = ds.oDataSet(sql, keys))
            {
                // A new holder is created only in the unfiltered case. In the keyed case the
                // existing object is overwritten field by field, so any reference the caller holds
                // to it sees the new values.
                if (rfa_Tb_DepartmentData == null)
                {
                    rfa_Tb_DepartmentData = new Rfa_Tb_DepartmentData();
                }
                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    // int.Parse on the column's ToString needs Id, DeleteFlag and CompanyId to
                    // hold numbers, because a NULL would give an empty string and a
                    // FormatException. The dates are kept as the strings DateTime.ToString
                    // produces under the current culture.
                    rfa_Tb_DepartmentData.Id = int.Parse(dataSet.Tables[0].Rows[0]["Id"].ToString());
                    rfa_Tb_DepartmentData.DepartmentName = dataSet.Tables[0].Rows[0]["DepartmentName"].ToString();
                    rfa_Tb_DepartmentData.DepartmentValue = dataSet.Tables[0].Rows[0]["DepartmentValue"].ToString();
                    rfa_Tb_DepartmentData.Remark = dataSet.Tables[0].Rows[0]["Remark"].ToString();
                    rfa_Tb_DepartmentData.DeleteFlag = int.Parse(dataSet.Tables[0].Rows[0]["DeleteFlag"].ToString());
                    rfa_Tb_DepartmentData.CompanyId = int.Parse(dataSet.Tables[0].Rows[0]["CompanyId"].ToString());
                    rfa_Tb_DepartmentData.CreateBy = dataSet.Tables[0].Rows[0]["CreateBy"].ToString();
                    rfa_Tb_DepartmentData.CreateDate = dataSet.Tables[0].Rows[0]["CreateDate"].ToString();
                    rfa_Tb_DepartmentData.UpdateBy = dataSet.Tables[0].Rows[0]["UpdateBy"].ToString();
                    rfa_Tb_DepartmentData.UpdateDate = dataSet.Tables[0].Rows[0]["UpdateDate"].ToString();
                }
                else
                {
                    // When no row matches, the stored record is cleared. The method then returns
                    // null, and a later call made without setting the property again queries the
                    // whole table.
                    rfa_Tb_DepartmentData = null;
                }
            }
            return rfa_Tb_DepartmentData;
        }

        /// <summary>
        /// 添加 Rfa_Tb_Department信息
        /// </summary>
        public bool InsertData()
        {
            bool bo = false;
            string sql = "";
            DataService ds = new DataService(AppConfiguration.ConnectionString);


            // Id is not among the inserted columns, so the Id on the record does not reach the new
            // row.
            sql = "INSERT INTO [Rfa_Tb_Department](DepartmentName,DepartmentValue,Remark,DeleteFlag,CompanyId,CreateBy,CreateDate,UpdateBy,UpdateDate) VALUES(@DepartmentName,@DepartmentValue,@Remark,@DeleteFlag,@CompanyId,@CreateBy,@CreateDate,@UpdateBy,@UpdateDate)";
            SqlParameter[] paramList = { 
                                        new SqlParameter("@Id",System.Data.SqlDbType.Int),
	 new SqlParameter("@DepartmentName",System.Data.SqlDbType.NVarChar,50),
	 new SqlParameter("@DepartmentValue",System.Data.SqlDbType.NVarChar,50),
	 new SqlParameter("@Remark",System.Data.SqlDbType.NVarChar,200),
	 new SqlParameter("@DeleteFlag",System.Data.SqlDbType.Int),
	 new SqlParameter("@CompanyId",System.Data.SqlDbType.Int),
	 new SqlParameter("@CreateBy",System.Data.SqlDbType.NVarChar,50),
	 new SqlParameter("@CreateDate",System.Data.SqlDbType.DateTime),
	 new SqlParameter("@UpdateBy",System.Data.SqlDbType.NVarChar,50),
	 new SqlParameter("@UpdateDate",System.Data.SqlDbType.DateTime)}; 


            // Values are bound by array position, so this order must match the parameters declared
            // above. CreateDate and UpdateDate go in as the record's strings for DateTime
            // parameters, so they must be text convertible to a date.
            paramList[0].Value = rfa_Tb_DepartmentData.Id;
            paramList[1].Value = rfa_Tb_DepartmentData.DepartmentName;
            paramList[2].Value = rfa_Tb_DepartmentData.DepartmentValue;
            paramList[3].Value = rfa_Tb_DepartmentData.Remark;
            paramList[4].Value = rfa_Tb_DepartmentData.DeleteFlag;
            paramList[5].Value = rfa_Tb_DepartmentData.CompanyId;
            paramList[6].Value = rfa_Tb_DepartmentData.CreateBy;
            paramList[7].Value = rfa_Tb_DepartmentData.CreateDate;
            paramList[8].Value = rfa_Tb_DepartmentData.UpdateBy;
            paramList[9].Value = rfa_Tb_DepartmentData.UpdateDate;
            bo = ds.DataSave(sql, paramList);
            return bo;
        }

        /// <summary>
        /// 修改 Rfa_Tb_Department信息
        /// </summary>
        public bool UpdateData()
        {
            bool bo = false;
            string sql = "";
            DataService ds = new DataService(AppConfiguration.ConnectionString);
            // The row is chosen by @Id, and every other column, including CreateBy and CreateDate,
            // is overwritten from the stored record. The record should therefore be fully loaded
            // first, for example through GetRfa_Tb_DepartmentData.
            sql = "UPDATE [Rfa_Tb_Department] SET DepartmentName=@DepartmentName,DepartmentValue=@DepartmentValue,Remark=@Remark,DeleteFlag=@DeleteFlag,CompanyId=@CompanyId,CreateBy=@CreateBy,CreateDate=@CreateDate,UpdateBy=@UpdateBy,UpdateDate=@UpdateDate WHERE Id=@Id";
            SqlParameter[] paramList = { 
                
	 new SqlParameter("@Id",System.Data.SqlDbType.Int),
	 new SqlParameter("@DepartmentName",System.Data.SqlDbType.NVarChar,50),
	 new SqlParameter("@DepartmentValue",System.Data.SqlDbType.NVarChar,50),
	 new SqlParameter("@Remark",System.Data.SqlDbType.NVarChar,200),
	 new SqlParameter("@DeleteFlag",System.Data.SqlDbType.Int),
	 new SqlParameter("@CompanyId",System.Data.SqlDbType.Int),
	 new SqlParameter("@CreateBy",System.Data.SqlDbType.NVarChar,50),
	 new SqlParameter("@CreateDate",System.Data.SqlDbType.DateTime),
	 new SqlParameter("@UpdateBy",System.Data.SqlDbType.NVarChar,50),
	 new SqlParameter("@UpdateDate",System.Data.SqlDbType.DateTime)}; 


            // Same positional binding as InsertData; here index 0 supplies the WHERE key.
            paramList[0].Value = rfa_Tb_DepartmentData.Id;
            paramList[1].Value = rfa_Tb_DepartmentData.DepartmentName;
            paramList[2].Value = rfa_Tb_DepartmentData.DepartmentValue;
            paramList[3].Value = rfa_Tb_DepartmentData.Remark;
            paramList[4].Value = rfa_Tb_DepartmentData.DeleteFlag;
            paramList[5].Value = rfa_Tb_DepartmentData.CompanyId;
            paramList[6].Value = rfa_Tb_DepartmentData.CreateBy;
            paramList[7].Value = rfa_Tb_DepartmentData.CreateDate;
            paramList[8].Value = rfa_Tb_DepartmentData.UpdateBy;
            paramList[9].Value = rfa_Tb_DepartmentData.UpdateDate;
            bo = ds.DataSave(sql, paramList);
            return bo;
        }


        /// <summary>
        /// 删除 Rfa_Tb_Department信息
        /// </summary>
        /// <param name="id">主键值</param>
        /// <returns></returns>
        public bool DeleteData(int id)
        {
            bool bo = false;
            string sql = "";
            DataService ds = new DataService(AppConfiguration.ConnectionString);

            // Because id is an int, the appended text is only its digits and sign; for example, 12
            // gives WHERE Id=12.
            sql = "DELETE FROM [Rfa_Tb_Department] WHERE Id=" + id;
            bo = ds.DataSave(sql);
            return bo;
        }

        /// <summary>
        /// 删除Rfa_Tb_Department信息
        ///
        /// 参数说明:
        ///     mulId 多个主键值
        /// </summary>
        public bool DeleteMulData()
        {
            bool bo = false;
            string sql = "";
            DataService ds = new DataService(AppConfiguration.ConnectionString);
            // Splits MulId on commas, trims each part and keeps only the parts that parse as int,
            // re-rendered by ToString. For example, " 3, x,7,," becomes "3,7", and a null MulId is
            // read as empty.
            string safeIds = string.Join(",", (mulId ?? "").Split(',')
                .Select(s => { int n; return int.TryParse(s.Trim(), out n) ? n.ToString() : null; })
                .Where(s => s != null).ToArray());
            // With nothing left to delete, returns false without touching the database, which also
            // keeps the IN list from being empty.
            if (safeIds == "") return bo;
            sql = "DELETE FROM [Rfa_Tb_Department] WHERE Id in (" + safeIds + ")";
            bo = ds.DataSave(sql);
            return bo;
        }

        #endregion
    }
}
