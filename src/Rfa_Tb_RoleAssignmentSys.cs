/*
 * Reads, inserts, updates and deletes rows of the Rfa_Tb_RoleAssignment table, each method opening
 * its own DataService on AppConfiguration.ConnectionString. The methods share the record held in
 * the Rfa_Tb_RoleAssignmentData property. GetRfa_Tb_RoleAssignmentData uses that record's Id as
 * its filter and then replaces the record with the loaded row, or with null when nothing matches.
 * InsertData and UpdateData send that record's fields, so a record must be set before either one
 * runs. DeleteMulData takes its Ids from the text set through MulId, while DeleteData takes a
 * single Id as its argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using BRAVETIX.RfaStore.DAC;
using BRAVETIX.DataAccess;

namespace BRAVETIX.RfaStore.Biz
{
    public class Rfa_Tb_RoleAssignmentSys
    {
		/// <summary>
		/// Comma-separated Id text that DeleteMulData parses; it can only be set from outside,
		/// through MulId.
		/// </summary>
		string mulId="";
		int recordCount;
        int pageIndex=1;
        int pageCount;
        Rfa_Tb_RoleAssignmentData rfa_Tb_RoleAssignmentData;
        public Rfa_Tb_RoleAssignmentSys()
        {

        }
        public string MulId
        {
            set { mulId = value; }
        }
        public int PageIndex
        {
            set { pageIndex = value; }
        }
        public int RecordCount
        {
            get { return recordCount; }
        }
        public int PageCount
        {
            get { return pageCount; }
        }
        /// <summary>
        /// The record shared by the read, insert and update methods; GetRfa_Tb_RoleAssignmentData
        /// may replace it with a new object or with null.
        /// </summary>
        public Rfa_Tb_RoleAssignmentData Rfa_Tb_RoleAssignmentData
        {
            get { return rfa_Tb_RoleAssignmentData; }
            set { rfa_Tb_RoleAssignmentData = value; }
        }
        
        /// <summary>
        /// 获取所有Rfa_Tb_RoleAssignment信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetRfa_Tb_RoleAssignmentDs()
        {
            string strSql = "";
			

			// No WHERE clause is added, so every row comes back, including rows whose DeleteFlag
			// is set.
			strSql=@"SELECT Rfa_Tb_RoleAssignment.Id,Rfa_Tb_RoleAssignment.UserId,Rfa_Tb_RoleAssignment.RoleId,Rfa_Tb_RoleAssignment.Remark,Rfa_Tb_RoleAssignment.DeleteFlag,Rfa_Tb_RoleAssignment.CreateBy,Rfa_Tb_RoleAssignment.CreateDate,Rfa_Tb_RoleAssignment.UpdateBy,Rfa_Tb_RoleAssignment.UpdateDate FROM [Rfa_Tb_RoleAssignment]";


            DataService cds = new DataService(AppConfiguration.ConnectionString);
            return cds.oDataSet(strSql);
        }
        /// <summary>
        /// 根据条件取得Rfa_Tb_RoleAssignment信息
        /// </summary>
        /// <returns></returns>
        public Rfa_Tb_RoleAssignmentData GetRfa_Tb_RoleAssignmentData()
        {
            string strSql="";
			

			// With a held record the row of its Id is read; without one, the first row the server
			// returns.
			strSql=@"SELECT Rfa_Tb_RoleAssignment.Id,Rfa_Tb_RoleAssignment.UserId,Rfa_Tb_RoleAssignment.RoleId,Rfa_Tb_RoleAssignment.Remark,Rfa_Tb_RoleAssignment.DeleteFlag,Rfa_Tb_RoleAssignment.CreateBy,Rfa_Tb_RoleAssignment.CreateDate,Rfa_Tb_RoleAssignment.UpdateBy,Rfa_Tb_RoleAssignment.UpdateDate FROM [Rfa_Tb_RoleAssignment]";
            // An empty array lets the same oDataSet call serve both the filtered read and the
            // unfiltered read.
            SqlParameter[] keys = new SqlParameter[0];
            if (rfa_Tb_RoleAssignmentData != null)
            {
                strSql += " WHERE Id=@Id";
                keys = new SqlParameter[] { new SqlParameter("@Id", rfa_Tb_RoleAssignmentData.Id) };
            }

          
            DataService cds = new DataService(AppConfiguration.ConnectionString);
            using (DataSet dataSet = cds.oDataSet(strSql, keys))
                {
                // With no held record, a fresh object is created to receive the first row the
                // server returns.
                if (rfa_Tb_RoleAssignmentData == null)
                {
                    rfa_Tb_RoleAssignmentData = new Rfa_Tb_RoleAssignmentData();
                }
                // Only row 0 is copied. A DBNull column turns into empty text through ToString, so
                // int.Parse throws FormatException on a null UserId, RoleId or DeleteFlag, and
                // dates are stored as the column's ToString text.
                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    rfa_Tb_RoleAssignmentData.Id = int.Parse(dataSet.Tables[0].Rows[0]["Id"].ToString());
                    rfa_Tb_RoleAssignmentData.UserId = int.Parse(dataSet.Tables[0].Rows[0]["UserId"].ToString());
                    rfa_Tb_RoleAssignmentData.RoleId = int.Parse(dataSet.Tables[0].Rows[0]["RoleId"].ToString());
                    rfa_Tb_RoleAssignmentData.Remark = dataSet.Tables[0].Rows[0]["Remark"].ToString();
                    rfa_Tb_RoleAssignmentData.DeleteFlag = int.Parse(dataSet.Tables[0].Rows[0]["DeleteFlag"].ToString());
                    rfa_Tb_RoleAssignmentData.CreateBy = dataSet.Tables[0].Rows[0]["CreateBy"].ToString();
                    rfa_Tb_RoleAssignmentData.CreateDate = dataSet.Tables[0].Rows[0]["CreateDate"].ToString();
                    rfa_Tb_RoleAssignmentData.UpdateBy = dataSet.Tables[0].Rows[0]["UpdateBy"].ToString();
                    rfa_Tb_RoleAssignmentData.UpdateDate = dataSet.Tables[0].Rows[0]["UpdateDate"].ToString();
                }
                else
                {
                    // When nothing matches, the held record is cleared. The next call then reads
                    // without a filter, and InsertData or UpdateData throw NullReferenceException
                    // until a record is set again.
                    rfa_Tb_RoleAssignmentData = null;
                }
            }

            // The returned object is the same instance the property holds, so changes the caller
            // makes to it are seen by later insert and update calls.
            return rfa_Tb_RoleAssignmentData;
        }
        /// <summary>
        /// 插入Rfa_Tb_RoleAssignment
        /// </summary>
        /// <returns></returns>
        public bool InsertData()
        {
            bool result = false;
            string strSql = "";
            
            DataService cds = new DataService(AppConfiguration.ConnectionString);
            
            // The column list has eight entries and leaves out Id, so the statement gives Id no
            // value.
            strSql = @"INSERT INTO [Rfa_Tb_RoleAssignment](UserId,RoleId,Remark,DeleteFlag,CreateBy,CreateDate,UpdateBy,UpdateDate) VALUES(@UserId,@RoleId,@Remark,@DeleteFlag,@CreateBy,@CreateDate,@UpdateBy,@UpdateDate)";
            
            // Each paras index below must line up with its position in this list. For example,
            // index 3 is @Remark, limited to NVarChar 200, and indexes 5 and 7 are limited to 50.
            SqlParameter[] paras = new SqlParameter[]
            {
                new SqlParameter("@Id", SqlDbType.Int),
                new SqlParameter("@UserId", SqlDbType.Int),
                new SqlParameter("@RoleId", SqlDbType.Int),
                new SqlParameter("@Remark", SqlDbType.NVarChar, 200),
                new SqlParameter("@DeleteFlag", SqlDbType.Int),
                new SqlParameter("@CreateBy", SqlDbType.NVarChar, 50),
                new SqlParameter("@CreateDate", SqlDbType.DateTime),
                new SqlParameter("@UpdateBy", SqlDbType.NVarChar, 50),
                new SqlParameter("@UpdateDate", SqlDbType.DateTime),
            };
            paras[0].Value = rfa_Tb_RoleAssignmentData.Id;
            paras[1].Value = rfa_Tb_RoleAssignmentData.UserId;
            paras[2].Value = rfa_Tb_RoleAssignmentData.RoleId;
            paras[3].Value = rfa_Tb_RoleAssignmentData.Remark;
            paras[4].Value = rfa_Tb_RoleAssignmentData.DeleteFlag;
            paras[5].Value = rfa_Tb_RoleAssignmentData.CreateBy;
            // The dates are passed as the record holds them. When they are text, SqlClient
            // converts them to DateTime as the command runs, and text that is not a valid date
            // fails at that point.
            paras[6].Value = rfa_Tb_RoleAssignmentData.CreateDate;
            paras[7].Value = rfa_Tb_RoleAssignmentData.UpdateBy;
            paras[8].Value = rfa_Tb_RoleAssignmentData.UpdateDate;

            // The result is whatever DataSave reports; this method adds no check of its own.
            result = cds.DataSave(strSql, paras);

            return result;
        }
        /// <summary>
        /// 更新表Rfa_Tb_RoleAssignment中的信息
        /// </summary>
        /// <returns></returns>
        public bool UpdateData()
        {
            bool result = false;
            string strSql = "";
          
            DataService cds = new DataService(AppConfiguration.ConnectionString);
            

            // All eight columns are overwritten, including CreateBy and CreateDate, for the row
            // whose Id matches the held record. If no row matches, nothing changes.
            strSql = @"UPDATE [Rfa_Tb_RoleAssignment] SET UserId=@UserId,RoleId=@RoleId,Remark=@Remark,DeleteFlag=@DeleteFlag,CreateBy=@CreateBy,CreateDate=@CreateDate,UpdateBy=@UpdateBy,UpdateDate=@UpdateDate WHERE Id=@Id";
            
            SqlParameter[] paras = new SqlParameter[]
            {
                new SqlParameter("@Id", SqlDbType.Int),
                new SqlParameter("@UserId", SqlDbType.Int),
                new SqlParameter("@RoleId", SqlDbType.Int),
                new SqlParameter("@Remark", SqlDbType.NVarChar, 200),
                new SqlParameter("@DeleteFlag", SqlDbType.Int),
                new SqlParameter("@CreateBy", SqlDbType.NVarChar, 50),
                new SqlParameter("@CreateDate", SqlDbType.DateTime),
                new SqlParameter("@UpdateBy", SqlDbType.NVarChar, 50),
                new SqlParameter("@UpdateDate", SqlDbType.DateTime),
            };
            paras[0].Value = rfa_Tb_RoleAssignmentData.Id;
            paras[1].Value = rfa_Tb_RoleAssignmentData.UserId;
            paras[2].Value = rfa_Tb_RoleAssignmentData.RoleId;
            paras[3].Value = rfa_Tb_RoleAssignmentData.Remark;
            paras[4].Value = rfa_Tb_RoleAssignmentData.DeleteFlag;
            paras[5].Value = rfa_Tb_RoleAssignmentData.CreateBy;
            paras[6].Value = rfa_Tb_RoleAssignmentData.CreateDate;
            paras[7].Value = rfa_Tb_RoleAssignmentData.UpdateBy;
            paras[8].Value = rfa_Tb_RoleAssignmentData.UpdateDate;

            result = cds.DataSave(strSql, paras);

            return result;
        }
        /// <summary>
        /// &删除表Rfa_Tb_RoleAssignment中的信息
        /// </summary>
        /// <returns></returns>
        public bool DeleteData(int id)
        {
            bool result = false;
            string strSql = "";
         
            DataService cds = new DataService(AppConfiguration.ConnectionString);

            // Because id is an int, its text is only digits and an optional sign. For example, 42
            // gives "DELETE FROM [Rfa_Tb_RoleAssignment] WHERE Id=42".
            strSql = @"DELETE FROM [Rfa_Tb_RoleAssignment] WHERE Id="+id.ToString();
            result = cds.DataSave(strSql);
            return result;
        }
        /// <summary>
        /// &删除表Rfa_Tb_RoleAssignment中的信息
        /// </summary>
        /// <returns></returns>
        public bool DeleteMulData()
        {
            bool result = false;
            string strSql = "";
            
            DataService cds = new DataService(AppConfiguration.ConnectionString);

            List<string> ids = new List<string>();
            // A null mulId is treated as empty. For example, "3, x,7," splits into "3", " x", "7"
            // and "". After trimming, only 3 and 7 parse, and the other entries are dropped
            // without error.
            foreach (string part in (mulId ?? "").Split(','))
            {
                int parsedId;
                if (int.TryParse(part.Trim(), out parsedId))
                {
                    // The parsed ints are written back as numbers, not the raw parts, so only
                    // digit text reaches the statement below. For example, " 07" becomes "7".
                    ids.Add(parsedId.ToString());
                }
            }

            // When no entry parses, false is returned and no statement is sent.
            if (ids.Count == 0)
            {
                return result;
            }
            // For example, the Ids 3 and 7 give "WHERE Id in (3,7)". Duplicates such as "5,5" stay
            // in the list, which does not change which rows match.
            strSql = @"DELETE FROM [Rfa_Tb_RoleAssignment] WHERE Id in (" + string.Join(",", ids.ToArray())+")";
            result = cds.DataSave(strSql);
            return result;
        }
    }
}
