/*
 * Reads and writes the Rfa_Tb_Company table with hand-written SQL through DataService, built from
 * AppConfiguration.ConnectionString on each call. The Rfa_Tb_CompanyData property is the shared
 * row object. InsertData and UpdateData read their values from it. GetRfa_Tb_CompanyData uses its
 * Id as the key and then fills it in, or sets it to null when nothing is found. DeleteMulData
 * works from the comma-separated text set through MulId, while DeleteData takes its id as an
 * argument.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BRAVETIX.RfaStore.DAC;
using BRAVETIX.DataAccess;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace BRAVETIX.RfaStore.Biz
{
    /// <summary>
    /// 业务类:Rfa_Tb_Company
    ///</summary>
    public class Rfa_Tb_CompanySys
    {
        #region

        /// <summary>
        /// Write-only raw text of comma-separated ids, parsed by DeleteMulData. Null is treated as
        /// an empty string.
        /// </summary>
        private string mulId;
        public string MulId
        {
            set { mulId = value; }
        }
        
        private int pageIndex = 1;
        public int PageIndex
        {
            set { pageIndex = value; }
        }
        
        private int recordCount ;
        public int RecordCount
        {
            get { return recordCount; }
        }
        
        private int pageCount;
        public int PageCount
        {
            get { return pageCount; }
        }

        /// <summary>
        /// Serves as input and output: it is the lookup key for GetRfa_Tb_CompanyData and the value
        /// source for InsertData and UpdateData, which read its members directly, so it must be set
        /// before either is called.
        /// </summary>
        private Rfa_Tb_CompanyData rfa_Tb_CompanyData;
        public Rfa_Tb_CompanyData Rfa_Tb_CompanyData
        {
            get { return rfa_Tb_CompanyData; }
            set { rfa_Tb_CompanyData = value; }
        }

        #endregion

        #region

        /// <summary>
        /// 创建一个数据集
        /// </summary>
        public DataSet GetRfa_Tb_CompanyDs()
        {
            string strSql = "";

            // No WHERE clause, so the DataSet holds every row of the table with all of its
            // columns.
            strSql = "SELECT Rfa_Tb_Company.Id,Rfa_Tb_Company.CompanyName,Rfa_Tb_Company.CompanyDb,Rfa_Tb_Company.DbAccount,Rfa_Tb_Company.DbPwd,Rfa_Tb_Company.ISLimited,Rfa_Tb_Company.MaxNumber,Rfa_Tb_Company.Status,Rfa_Tb_Company.DeleteFlag,Rfa_Tb_Company.Remark,Rfa_Tb_Company.CreateBy,Rfa_Tb_Company.CreateDate,Rfa_Tb_Company.UpdateBy,Rfa_Tb_Company.UpdateDate FROM [Rfa_Tb_Company]";

            DataService ds = new DataService(AppConfiguration.ConnectionString);
            return ds.oDataSet(strSql);
        }

        /// <summary>
        /// 获取一条纪录
        /// </summary>
        public Rfa_Tb_CompanyData GetRfa_Tb_CompanyData()
        {
            string strSql = "";

            strSql = "SELECT Rfa_Tb_Company.Id,Rfa_Tb_Company.CompanyName,Rfa_Tb_Company.CompanyDb,Rfa_Tb_Company.DbAccount,Rfa_Tb_Company.DbPwd,Rfa_Tb_Company.ISLimited,Rfa_Tb_Company.MaxNumber,Rfa_Tb_Company.Status,Rfa_Tb_Company.DeleteFlag,Rfa_Tb_Company.Remark,Rfa_Tb_Company.CreateBy,Rfa_Tb_Company.CreateDate,Rfa_Tb_Company.UpdateBy,Rfa_Tb_Company.UpdateDate FROM [Rfa_Tb_Company]";
            // An empty array lets the same oDataSet call run the plain SELECT when no object has
            // been set.
            SqlParameter[] keys = new SqlParameter[0];
            if (rfa_Tb_CompanyData != null)
            {
                // The Id goes in as a parameter, not as text in the statement.
                strSql += " WHERE Id=@Id";
                keys = new SqlParameter[] { new SqlParameter("@Id", rfa_Tb_CompanyData.Id) };
            }

            DataService ds = new DataService(AppConfiguration.ConnectionString);
            // The DataSet is disposed after mapping. The data object keeps copies of the converted
            // strings and ints, so it stays usable.
            using (DataSet dataSet = ds.oDataSet(strSql, keys))
            {
                if (rfa_Tb_CompanyData == null)
                {
                    // With no object set, a blank one is created so the first row can be mapped
                    // into it.
                    rfa_Tb_CompanyData = new Rfa_Tb_CompanyData();
                }

                // An object set beforehand selects the row of its Id. Without one, the first row
                // is mapped; with no WHERE or ORDER BY, which row comes first is up to the database.
                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    // The int columns must not be NULL: DBNull turns into "" through ToString, and
                    // int.Parse("") throws FormatException. String columns simply get "" for NULL.
                    rfa_Tb_CompanyData.Id = int.Parse(dataSet.Tables[0].Rows[0]["Id"].ToString());
                    rfa_Tb_CompanyData.CompanyName = dataSet.Tables[0].Rows[0]["CompanyName"].ToString();
                    rfa_Tb_CompanyData.CompanyDb = dataSet.Tables[0].Rows[0]["CompanyDb"].ToString();
                    rfa_Tb_CompanyData.DbAccount = dataSet.Tables[0].Rows[0]["DbAccount"].ToString();
                    rfa_Tb_CompanyData.DbPwd = dataSet.Tables[0].Rows[0]["DbPwd"].ToString();
                    rfa_Tb_CompanyData.ISLimited = int.Parse(dataSet.Tables[0].Rows[0]["ISLimited"].ToString());
                    rfa_Tb_CompanyData.MaxNumber = int.Parse(dataSet.Tables[0].Rows[0]["MaxNumber"].ToString());
                    rfa_Tb_CompanyData.Status = int.Parse(dataSet.Tables[0].Rows[0]["Status"].ToString());
                    rfa_Tb_CompanyData.DeleteFlag = int.Parse(dataSet.Tables[0].Rows[0]["DeleteFlag"].ToString());
                    rfa_Tb_CompanyData.Remark = dataSet.Tables[0].Rows[0]["Remark"].ToString();
                    rfa_Tb_CompanyData.CreateBy = dataSet.Tables[0].Rows[0]["CreateBy"].ToString();
                    // The date columns come back as DateTime text, so their format follows the
                    // current culture.
                    rfa_Tb_CompanyData.CreateDate = dataSet.Tables[0].Rows[0]["CreateDate"].ToString();
                    rfa_Tb_CompanyData.UpdateBy = dataSet.Tables[0].Rows[0]["UpdateBy"].ToString();
                    rfa_Tb_CompanyData.UpdateDate = dataSet.Tables[0].Rows[0]["UpdateDate"].ToString();
                }
                else
                {
                    // With no matching row the property becomes null, so it must be set again
                    // before InsertData or UpdateData.
                    rfa_Tb_CompanyData = null;
                }

            }

            return rfa_Tb_CompanyData;
        }

        /// <summary>
        /// 插入一条纪录
        /// </summary>
        public bool InsertData()
        {
            bool isok = false;

            string strSql = "";
            DataService ds = new DataService(AppConfiguration.ConnectionString);
            // The column list leaves out Id.
            strSql = @"INSERT INTO [Rfa_Tb_Company](CompanyName,CompanyDb,DbAccount,DbPwd,ISLimited,MaxNumber,Status,DeleteFlag,Remark,CreateBy,CreateDate,UpdateBy,UpdateDate) VALUES(@CompanyName,@CompanyDb,@DbAccount,@DbPwd,@ISLimited,@MaxNumber,@Status,@DeleteFlag,@Remark,@CreateBy,@CreateDate,@UpdateBy,@UpdateDate)";

            SqlParameter[] sValues =
            {
            new SqlParameter("@Id",SqlDbType.Int),
            new SqlParameter("@CompanyName",SqlDbType.NVarChar,100),
            new SqlParameter("@CompanyDb",SqlDbType.NVarChar,100),
            new SqlParameter("@DbAccount",SqlDbType.NVarChar,50),
            new SqlParameter("@DbPwd",SqlDbType.NVarChar,50),
            new SqlParameter("@ISLimited",SqlDbType.Int),
            new SqlParameter("@MaxNumber",SqlDbType.Int),
            new SqlParameter("@Status",SqlDbType.Int),
            new SqlParameter("@DeleteFlag",SqlDbType.Int),
            new SqlParameter("@Remark",SqlDbType.NVarChar,200),
            new SqlParameter("@CreateBy",SqlDbType.NVarChar,50),
            new SqlParameter("@CreateDate",SqlDbType.DateTime),
            new SqlParameter("@UpdateBy",SqlDbType.NVarChar,50),
            new SqlParameter("@UpdateDate",SqlDbType.DateTime)
            };
            // A null string property gives a parameter with a null Value, which DataSave sends as
            // DBNull.
            sValues[0].Value = rfa_Tb_CompanyData.Id;
            sValues[1].Value = rfa_Tb_CompanyData.CompanyName;
            sValues[2].Value = rfa_Tb_CompanyData.CompanyDb;
            sValues[3].Value = rfa_Tb_CompanyData.DbAccount;
            sValues[4].Value = rfa_Tb_CompanyData.DbPwd;
            sValues[5].Value = rfa_Tb_CompanyData.ISLimited;
            sValues[6].Value = rfa_Tb_CompanyData.MaxNumber;
            sValues[7].Value = rfa_Tb_CompanyData.Status;
            sValues[8].Value = rfa_Tb_CompanyData.DeleteFlag;
            sValues[9].Value = rfa_Tb_CompanyData.Remark;
            sValues[10].Value = rfa_Tb_CompanyData.CreateBy;
            // CreateDate and UpdateDate are strings sent to DateTime parameters, so they must be
            // text that converts to a date when the statement runs.
            sValues[11].Value = rfa_Tb_CompanyData.CreateDate;
            sValues[12].Value = rfa_Tb_CompanyData.UpdateBy;
            sValues[13].Value = rfa_Tb_CompanyData.UpdateDate;
        
             // The result is whatever DataSave reports for the statement.
             isok = ds.DataSave(strSql,sValues);

            return isok;

        }

        /// <summary>
        /// 修改一条纪录
        /// </summary>
        public bool UpdateData()
        {
            bool isok = false;

            string strSql = "";
            DataService ds = new DataService(AppConfiguration.ConnectionString);
            // Every column except Id is overwritten, CreateBy and CreateDate included, so the
            // object must carry current values for all fields, not just the changed ones. Id
            // chooses the row.
            strSql = @"UPDATE [Rfa_Tb_Company] SET CompanyName=@CompanyName,CompanyDb=@CompanyDb,DbAccount=@DbAccount,DbPwd=@DbPwd,ISLimited=@ISLimited,MaxNumber=@MaxNumber,Status=@Status,DeleteFlag=@DeleteFlag,Remark=@Remark,CreateBy=@CreateBy,CreateDate=@CreateDate,UpdateBy=@UpdateBy,UpdateDate=@UpdateDate WHERE Id=@Id";

            SqlParameter[] sValues =
            {
            new SqlParameter("@Id",SqlDbType.Int),
            new SqlParameter("@CompanyName",SqlDbType.NVarChar,100),
            new SqlParameter("@CompanyDb",SqlDbType.NVarChar,100),
            new SqlParameter("@DbAccount",SqlDbType.NVarChar,50),
            new SqlParameter("@DbPwd",SqlDbType.NVarChar,50),
            new SqlParameter("@ISLimited",SqlDbType.Int),
            new SqlParameter("@MaxNumber",SqlDbType.Int),
            new SqlParameter("@Status",SqlDbType.Int),
            new SqlParameter("@DeleteFlag",SqlDbType.Int),
            new SqlParameter("@Remark",SqlDbType.NVarChar,200),
            new SqlParameter("@CreateBy",SqlDbType.NVarChar,50),
            new SqlParameter("@CreateDate",SqlDbType.DateTime),
            new SqlParameter("@UpdateBy",SqlDbType.NVarChar,50),
            new SqlParameter("@UpdateDate",SqlDbType.DateTime)
            };
            // Id is used only by the WHERE clause.
            sValues[0].Value = rfa_Tb_CompanyData.Id;
            sValues[1].Value = rfa_Tb_CompanyData.CompanyName;
            sValues[2].Value = rfa_Tb_CompanyData.CompanyDb;
            sValues[3].Value = rfa_Tb_CompanyData.DbAccount;
            sValues[4].Value = rfa_Tb_CompanyData.DbPwd;
            sValues[5].Value = rfa_Tb_CompanyData.ISLimited;
            sValues[6].Value = rfa_Tb_CompanyData.MaxNumber;
            sValues[7].Value = rfa_Tb_CompanyData.Status;
            sValues[8].Value = rfa_Tb_CompanyData.DeleteFlag;
            sValues[9].Value = rfa_Tb_CompanyData.Remark;
            sValues[10].Value = rfa_Tb_CompanyData.CreateBy;
            sValues[11].Value = rfa_Tb_CompanyData.CreateDate;
            sValues[12].Value = rfa_Tb_CompanyData.UpdateBy;
            sValues[13].Value = rfa_Tb_CompanyData.UpdateDate;
        
            isok = ds.DataSave(strSql, sValues);

            return isok;

        }

        /// <summary>
        /// 删除一条纪录
        /// </summary>
        public bool DeleteData(int id)
        {
            bool isok = false;

            string strSql = "";
            DataService ds = new DataService(AppConfiguration.ConnectionString);
            // id is an int, so the added text holds only digits and perhaps a minus sign: 42 gives
            // "WHERE Id=42".
            strSql = @"DELETE FROM [Rfa_Tb_Company] WHERE Id=" + id.ToString();

            isok = ds.DataSave(strSql);

            return isok;

        }

        /// <summary>
        /// 删除多条纪录
        /// </summary>
        public bool DeleteMulData()
        {
            bool isok = false;

            string strSql = "";
            DataService ds = new DataService(AppConfiguration.ConnectionString);
            List<string> ids = new List<string>();
            // mulId "3, x,7," splits into "3", " x", "7" and "". After trimming, only 3 and 7
            // parse. A null mulId becomes one empty part, which is skipped.
            foreach (string part in (mulId ?? "").Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                {
                    // Writing the number back out means only digits reach the SQL text: " 007"
                    // becomes "7".
                    ids.Add(value.ToString());
                }
            }
            // If no part parses, false is returned and no statement is sent.
            if (ids.Count == 0)
            {
                return isok;
            }
            // With ids 3 and 7 this gives "DELETE FROM [Rfa_Tb_Company] WHERE Id in (3,7)".
            // Repeated ids are kept but match the same row.
            strSql = @"DELETE FROM [Rfa_Tb_Company] WHERE Id in (" + string.Join(",", ids) + ")";

            isok = ds.DataSave(strSql);

            return isok;

        }


        #endregion
    }
}
