/*
 * Reads and writes rows of the Rfa_Tb_User table through DataService, using the connection string
 * from AppConfiguration. The Rfa_Tb_UserData property holds one record that GetRfa_Tb_UserData
 * reloads by Id and that InsertData and UpdateData write out. GetRfa_Tb_UserData replaces that
 * record with a new object or null depending on what it finds, so callers should reread the
 * property afterwards. GetRfa_Tb_UserDs returns all rows, DeleteData removes a single id, and
 * DeleteMulData removes the ids listed in MulId. Unlike the role table, the Id column is written
 * explicitly on insert, so the record must already hold the Id the new row should get.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using BRAVETIX.DataAccess;
using BRAVETIX.Common;
using BRAVETIX.RfaStore.DAC;

namespace BRAVETIX.RfaStore.Biz
{
	public class Rfa_Tb_UserSys
	{       
        /// <summary>
        /// Comma-separated id text, set through MulId and parsed only by DeleteMulData, which drops
        /// any entry that is not an integer.
        /// </summary>
        private string mulId;
        private int recordCount;
        private int pageCount;
        private int pageIndex = 1;
        /// <summary>
        /// Record shared by reading, insert and update; null means nothing is selected, and a
        /// failed lookup in GetRfa_Tb_UserData resets it to null.
        /// </summary>
        private Rfa_Tb_UserData rfa_Tb_UserData = null;
		public Rfa_Tb_UserSys()
		{
		}

        public string MulId
        {
            set { this.mulId = value; }
        }

        public int PageIndex
        {
            set { this.pageIndex = value;}
        }

        public int RecordCount
        {
            get { return this.recordCount; }
        }

        public int PageCount
        {
            get { return this.pageCount; }
        }

        /// <summary>
        /// Must hold a record before InsertData or UpdateData, which read its members directly.
        /// After GetRfa_Tb_UserData it holds either the same object refreshed, a new object or
        /// null.
        /// </summary>
        public Rfa_Tb_UserData Rfa_Tb_UserData
        {
            get { return this.rfa_Tb_UserData; }
            set { this.rfa_Tb_UserData = value; }
        }

        /// <summary>
        /// Returns all nineteen columns of every user row with no WHERE clause, including the
        /// UserPwd column exactly as stored and rows with any DeleteFlag value.
        /// </summary>
        public DataSet GetRfa_Tb_UserDs()
        {
            string strsql = "";

            #region SQL
            strsql = "SELECT "; 
            strsql += "Rfa_Tb_User.Id,";
            strsql += "Rfa_Tb_User.UserName,";
            strsql += "Rfa_Tb_User.RealName,";
            strsql += "Rfa_Tb_User.UserPwd,";
            strsql += "Rfa_Tb_User.Sexs,"; 
            strsql += "Rfa_Tb_User.Address,";
            strsql += "Rfa_Tb_User.Telephone,";
            strsql += "Rfa_Tb_User.Mobile,";
            strsql += "Rfa_Tb_User.Email,";
            strsql += "Rfa_Tb_User.Status,"; 
            strsql += "Rfa_Tb_User.UserType,";
            strsql += "Rfa_Tb_User.DeleteFlag,";
            strsql += "Rfa_Tb_User.CompanyId,";
            strsql += "Rfa_Tb_User.DepartmentId,";
            strsql += "Rfa_Tb_User.Remark,"; 
            strsql += "Rfa_Tb_User.CreateBy,";
            strsql += "Rfa_Tb_User.CreateDate,";
            strsql += "Rfa_Tb_User.UpdateBy,";
            strsql += "Rfa_Tb_User.UpdateDate";
            strsql += " FROM [Rfa_Tb_User]";
            #endregion

            DataService ds = new DataService(AppConfiguration.ConnectionString);
            return ds.oDataSet(strsql);
        }

        /// <summary>
        /// Loads one user into the shared record. When a record is already set, its Id narrows the
        /// query and that object is refreshed in place; otherwise the whole table is read and a new
        /// object takes the first row the database returns. If no row matches, the field becomes
        /// null and null is returned, so a later call falls back to the unfiltered query.
        /// </summary>
        public Rfa_Tb_UserData GetRfa_Tb_UserData()
        {
            string strsql = "";
          
            #region SQL

            strsql = "SELECT ";
            strsql += "Rfa_Tb_User.Id,";
            strsql += "Rfa_Tb_User.UserName,";
            strsql += "Rfa_Tb_User.RealName,";
            strsql += "Rfa_Tb_User.UserPwd,";
            strsql += "Rfa_Tb_User.Sexs,"; 
            strsql += "Rfa_Tb_User.Address,";
            strsql += "Rfa_Tb_User.Telephone,";
            strsql += "Rfa_Tb_User.Mobile,";
            strsql += "Rfa_Tb_User.Email,";
            strsql += "Rfa_Tb_User.Status,"; 
            strsql += "Rfa_Tb_User.UserType,";
            strsql += "Rfa_Tb_User.DeleteFlag,";
            strsql += "Rfa_Tb_User.CompanyId,";
            strsql += "Rfa_Tb_User.DepartmentId,";
            strsql += "Rfa_Tb_User.Remark,"; 
            strsql += "Rfa_Tb_User.CreateBy,";
            strsql += "Rfa_Tb_User.CreateDate,";
            strsql += "Rfa_Tb_User.UpdateBy,";
            strsql += "Rfa_Tb_User.UpdateDate";
            strsql += " FROM [Rfa_Tb_User]";
            // Starts empty so the unfiltered query can be passed to oDataSet with no parameters.
            SqlParameter[] keys = new SqlParameter[0];
            if (this.rfa_Tb_UserData != null)
            {
                // 已设置记录时按其主键取这一条
                strsql += " WHERE Id=@Id";
                // The key comes from the record itself, so a caller wanting a user by id sets a
                // record with only Id filled and calls this method.
                keys = new SqlParameter[] { new SqlParameter("@Id", this.rfa_Tb_UserData.Id) };
            }

            #endregion

            DataService ds1 = new DataService(AppConfiguration.ConnectionString);
            using (DataSet ds = ds1.oDataSet(strsql, keys))
            {
                // Made before checking the rows so the assignments below have an object to fill;
                // it is discarded again if the table comes back empty.
                if (this.rfa_Tb_UserData == null)
                {
                    this.rfa_Tb_UserData = new Rfa_Tb_UserData();
                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Each integer column is turned into text and parsed back; a database NULL
                    // becomes an empty string and Int32.Parse throws FormatException. That applies
                    // to Id, Sexs, Status, UserType, DeleteFlag, CompanyId and DepartmentId.
                    this.rfa_Tb_UserData.Id = Int32.Parse(ds.Tables[0].Rows[0]["Id"].ToString());
                    this.rfa_Tb_UserData.UserName = ds.Tables[0].Rows[0]["UserName"].ToString();
                    this.rfa_Tb_UserData.RealName = ds.Tables[0].Rows[0]["RealName"].ToString();
                    // UserPwd is copied as stored; any hashing or encoding is whatever the column
                    // already holds.
                    this.rfa_Tb_UserData.UserPwd = ds.Tables[0].Rows[0]["UserPwd"].ToString();
                    this.rfa_Tb_UserData.Sexs = Int32.Parse(ds.Tables[0].Rows[0]["Sexs"].ToString());
                    this.rfa_Tb_UserData.Address = ds.Tables[0].Rows[0]["Address"].ToString();
                    this.rfa_Tb_UserData.Telephone = ds.Tables[0].Rows[0]["Telephone"].ToString();
                    this.rfa_Tb_UserData.Mobile = ds.Tables[0].Rows[0]["Mobile"].ToString();
                    this.rfa_Tb_UserData.Email = ds.Tables[0].Rows[0]["Email"].ToString();
                    this.rfa_Tb_UserData.Status = Int32.Parse(ds.Tables[0].Rows[0]["Status"].ToString());
                    this.rfa_Tb_UserData.UserType = Int32.Parse(ds.Tables[0].Rows[0]["UserType"].ToString());
                    this.rfa_Tb_UserData.DeleteFlag = Int32.Parse(ds.Tables[0].Rows[0]["DeleteFlag"].ToString());
                    this.rfa_Tb_UserData.CompanyId = Int32.Parse(ds.Tables[0].Rows[0]["CompanyId"].ToString());
                    this.rfa_Tb_UserData.DepartmentId = Int32.Parse(ds.Tables[0].Rows[0]["DepartmentId"].ToString());
                    this.rfa_Tb_UserData.Remark = ds.Tables[0].Rows[0]["Remark"].ToString();
                    this.rfa_Tb_UserData.CreateBy = ds.Tables[0].Rows[0]["CreateBy"].ToString();
                    // Dates are kept as culture-formatted strings, and the same strings are sent
                    // back as DateTime parameters by InsertData and UpdateData.
                    this.rfa_Tb_UserData.CreateDate = ds.Tables[0].Rows[0]["CreateDate"].ToString();
                    this.rfa_Tb_UserData.UpdateBy = ds.Tables[0].Rows[0]["UpdateBy"].ToString();
                    this.rfa_Tb_UserData.UpdateDate = ds.Tables[0].Rows[0]["UpdateDate"].ToString();
                }
                else
                {
                    // Clears the selection so the property reports that nothing was found.
                    this.rfa_Tb_UserData = null;
                }
            }
            return this.rfa_Tb_UserData;
        }


        /// <summary>
        /// Inserts the shared record as a new row and returns the result of DataSave. Id is part of
        /// the column list, so the row is written with the record's Id rather than one chosen by
        /// the database.
        /// </summary>
        public bool InsertData()
        {
            bool result = false;
            string strsql = "";
            DataService ds = new DataService(AppConfiguration.ConnectionString);

            #region SQL

            strsql = "INSERT INTO [Rfa_Tb_User](";
            strsql += "Id,";
            strsql += "UserName,";
            strsql += "RealName,";
            strsql += "UserPwd,";
            strsql += "Sexs,"; 
            strsql += "Address,";
            strsql += "Telephone,";
            strsql += "Mobile,";
            strsql += "Email,";
            strsql += "Status,"; 
            strsql += "UserType,";
            strsql += "DeleteFlag,";
            strsql += "CompanyId,";
            strsql += "DepartmentId,";
            strsql += "Remark,"; 
            strsql += "CreateBy,";
            strsql += "CreateDate,";
            strsql += "UpdateBy,";
            strsql += "UpdateDate";
            strsql += ") VALUES(";
            strsql += "@Id,";
            strsql += "@UserName,";
            strsql += "@RealName,";
            strsql += "@UserPwd,";
            strsql += "@Sexs,"; 
            strsql += "@Address,";
            strsql += "@Telephone,";
            strsql += "@Mobile,";
            strsql += "@Email,";
            strsql += "@Status,"; 
            strsql += "@UserType,";
            strsql += "@DeleteFlag,";
            strsql += "@CompanyId,";
            strsql += "@DepartmentId,";
            strsql += "@Remark,"; 
            strsql += "@CreateBy,";
            strsql += "@CreateDate,";
            strsql += "@UpdateBy,";
            strsql += "@UpdateDate";
            strsql += ")";

            #endregion

            // Parameter order matches the column list, and the types and lengths bound what is
            // sent: 50 characters for most text, 20 for Mobile and 200 for Address and Remark.
            // Date text from the record has to convert to DateTime when the command runs.
            SqlParameter[] parms = new SqlParameter[]{
			    new SqlParameter("@Id",SqlDbType.Int),
			new SqlParameter("@UserName",SqlDbType.NVarChar,50),
			new SqlParameter("@RealName",SqlDbType.NVarChar,50),
			new SqlParameter("@UserPwd",SqlDbType.NVarChar,50),
			new SqlParameter("@Sexs",SqlDbType.Int),
			new SqlParameter("@Address",SqlDbType.NVarChar,200),
			new SqlParameter("@Telephone",SqlDbType.NVarChar,50),
			new SqlParameter("@Mobile",SqlDbType.NVarChar,20),
			new SqlParameter("@Email",SqlDbType.NVarChar,50),
			new SqlParameter("@Status",SqlDbType.Int),
			new SqlParameter("@UserType",SqlDbType.Int),
			new SqlParameter("@DeleteFlag",SqlDbType.Int),
			new SqlParameter("@CompanyId",SqlDbType.Int),
			new SqlParameter("@DepartmentId",SqlDbType.Int),
			new SqlParameter("@Remark",SqlDbType.NVarChar,200),
			new SqlParameter("@CreateBy",SqlDbType.NVarChar,50),
			new SqlParameter("@CreateDate",SqlDbType.DateTime),
			new SqlParameter("@UpdateBy",SqlDbType.NVarChar,50),
			new SqlParameter("@UpdateDate",SqlDbType.DateTime) };
            // Index positions must stay aligned with the parameter array above; inserting a column
            // means shifting every index after it.
            parms[0].Value = this.rfa_Tb_UserData.Id;
            parms[1].Value = this.rfa_Tb_UserData.UserName;
            parms[2].Value = this.rfa_Tb_UserData.RealName;
            parms[3].Value = this.rfa_Tb_UserData.UserPwd;
            parms[4].Value = this.rfa_Tb_UserData.Sexs;
            parms[5].Value = this.rfa_Tb_UserData.Address;
            parms[6].Value = this.rfa_Tb_UserData.Telephone;
            parms[7].Value = this.rfa_Tb_UserData.Mobile;
            parms[8].Value = this.rfa_Tb_UserData.Email;
            parms[9].Value = this.rfa_Tb_UserData.Status;
            parms[10].Value = this.rfa_Tb_UserData.UserType;
            parms[11].Value = this.rfa_Tb_UserData.DeleteFlag;
            parms[12].Value = this.rfa_Tb_UserData.CompanyId;
            parms[13].Value = this.rfa_Tb_UserData.DepartmentId;
            parms[14].Value = this.rfa_Tb_UserData.Remark;
            parms[15].Value = this.rfa_Tb_UserData.CreateBy;
            parms[16].Value = this.rfa_Tb_UserData.CreateDate;
            parms[17].Value = this.rfa_Tb_UserData.UpdateBy;
            parms[18].Value = this.rfa_Tb_UserData.UpdateDate;

            result = ds.DataSave(strsql,parms);
            return result;
        }

        /// <summary>
        /// Rewrites every column of the row whose Id equals the record's Id, including the creation
        /// fields, so the record needs all current values rather than only the edited ones.
        /// </summary>
        public bool UpdateData()
        {
            bool result = false;
            string strsql = "";
            DataService ds = new DataService(AppConfiguration.ConnectionString);

            #region SQL

            strsql = "UPDATE [Rfa_Tb_User] SET ";
            // Id=@Id assigns the key the same value it is matched on in the WHERE clause, so the
            // row's Id does not change.
            strsql += "Id=@Id,"; 
            strsql += "UserName=@UserName,"; 
            strsql += "RealName=@RealName,"; 
            strsql += "UserPwd=@UserPwd,"; 
            strsql += "Sexs=@Sexs,"; 
            strsql += "Address=@Address,"; 
            strsql += "Telephone=@Telephone,"; 
            strsql += "Mobile=@Mobile,"; 
            strsql += "Email=@Email,"; 
            strsql += "Status=@Status,"; 
            strsql += "UserType=@UserType,"; 
            strsql += "DeleteFlag=@DeleteFlag,"; 
            strsql += "CompanyId=@CompanyId,"; 
            strsql += "DepartmentId=@DepartmentId,"; 
            strsql += "Remark=@Remark,"; 
            strsql += "CreateBy=@CreateBy,"; 
            strsql += "CreateDate=@CreateDate,"; 
            strsql += "UpdateBy=@UpdateBy,"; 
            strsql += "UpdateDate=@UpdateDate";
            strsql += " WHERE Id=@Id";

            #endregion

            // A single @Id parameter serves both the SET list and the WHERE clause, as parameters
            // are bound by name.
            SqlParameter[] parms = new SqlParameter[]{
			    new SqlParameter("@Id",SqlDbType.Int),
			new SqlParameter("@UserName",SqlDbType.NVarChar,50),
			new SqlParameter("@RealName",SqlDbType.NVarChar,50),
			new SqlParameter("@UserPwd",SqlDbType.NVarChar,50),
			new SqlParameter("@Sexs",SqlDbType.Int),
			new SqlParameter("@Address",SqlDbType.NVarChar,200),
			new SqlParameter("@Telephone",SqlDbType.NVarChar,50),
			new SqlParameter("@Mobile",SqlDbType.NVarChar,20),
			new SqlParameter("@Email",SqlDbType.NVarChar,50),
			new SqlParameter("@Status",SqlDbType.Int),
			new SqlParameter("@UserType",SqlDbType.Int),
			new SqlParameter("@DeleteFlag",SqlDbType.Int),
			new SqlParameter("@CompanyId",SqlDbType.Int),
			new SqlParameter("@DepartmentId",SqlDbType.Int),
			new SqlParameter("@Remark",SqlDbType.NVarChar,200),
			new SqlParameter("@CreateBy",SqlDbType.NVarChar,50),
			new SqlParameter("@CreateDate",SqlDbType.DateTime),
			new SqlParameter("@UpdateBy",SqlDbType.NVarChar,50),
			new SqlParameter("@UpdateDate",SqlDbType.DateTime) };
            // Same index layout as in InsertData; both arrays must change together when a column
            // is added.
            parms[0].Value = this.rfa_Tb_UserData.Id;
            parms[1].Value = this.rfa_Tb_UserData.UserName;
            parms[2].Value = this.rfa_Tb_UserData.RealName;
            parms[3].Value = this.rfa_Tb_UserData.UserPwd;
            parms[4].Value = this.rfa_Tb_UserData.Sexs;
            parms[5].Value = this.rfa_Tb_UserData.Address;
            parms[6].Value = this.rfa_Tb_UserData.Telephone;
            parms[7].Value = this.rfa_Tb_UserData.Mobile;
            parms[8].Value = this.rfa_Tb_UserData.Email;
            parms[9].Value = this.rfa_Tb_UserData.Status;
            parms[10].Value = this.rfa_Tb_UserData.UserType;
            parms[11].Value = this.rfa_Tb_UserData.DeleteFlag;
            parms[12].Value = this.rfa_Tb_UserData.CompanyId;
            parms[13].Value = this.rfa_Tb_UserData.DepartmentId;
            parms[14].Value = this.rfa_Tb_UserData.Remark;
            parms[15].Value = this.rfa_Tb_UserData.CreateBy;
            parms[16].Value = this.rfa_Tb_UserData.CreateDate;
            parms[17].Value = this.rfa_Tb_UserData.UpdateBy;
            parms[18].Value = this.rfa_Tb_UserData.UpdateDate;

            result = ds.DataSave(strsql, parms);
            return result;
        }

        /// <summary>
        /// Deletes one user by id and returns the result of DataSave. The int is concatenated into
        /// the SQL text, which then holds only digits and an optional sign.
        /// </summary>
        public bool DeleteData(int id)
        {
            bool result = false;
            string strsql = "";
            DataService ds = new DataService(AppConfiguration.ConnectionString);
           
            #region SQL

            // The statement removes the row outright; it does not set DeleteFlag.
            strsql = "DELETE FROM [Rfa_Tb_User] WHERE Id=" + id;
            
            #endregion
            result = ds.DataSave(strsql);

            return result;

        }

        /// <summary>
        /// Deletes every user whose Id is listed in MulId. Entries are parsed and rewritten as
        /// plain integers before being joined into the IN list. Example: MulId "4,' 5 ',abc" gives
        /// 4 and 5 and runs DELETE FROM [Rfa_Tb_User] WHERE Id in (4,5); abc is ignored.
        /// </summary>
        public bool DeleteMulData()
        {
            bool result = false;
            string strsql = "";
            DataService ds = new DataService(AppConfiguration.ConnectionString);

            List<string> ids = new List<string>();
            if (!string.IsNullOrEmpty(this.mulId))
            {
                foreach (string item in this.mulId.Split(','))
                {
                    int value;
                    // Trim removes only leading and trailing spaces and single quotes, so '7'
                    // parses to 7 while 7'8 fails and is skipped. Int32.TryParse also accepts a
                    // sign, so "+3" becomes "3".
                    if (Int32.TryParse(item.Trim(' ', '\''), out value))
                    {
                        // Storing the parsed value's text rather than the raw entry normalises
                        // forms such as 007 to 7.
                        ids.Add(value.ToString());
                    }
                }
            }

            // Returns false with no database call when MulId is null, empty or holds no parseable
            // integer, so an empty IN list is never sent.
            if (ids.Count == 0)
            {
                return result;
            }

            #region SQL

            // Duplicates pass through unchanged, so "2,2" produces in (2,2), which deletes the
            // single row once.
            strsql = "DELETE FROM [Rfa_Tb_User] WHERE Id in (" + string.Join(",", ids) + ")";

            #endregion
            result = ds.DataSave(strsql);

            return result;

        }
       

	}
}
