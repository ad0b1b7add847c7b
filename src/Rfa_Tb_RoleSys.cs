/*
 * Reads and writes rows of the Rfa_Tb_Role table through DataService, using the connection string
 * from AppConfiguration. A caller sets the Rfa_Tb_RoleData property to a record, then calls
 * GetRfa_Tb_RoleData to reload it by Id, or InsertData or UpdateData to write its values. All
 * three methods read that same field, and GetRfa_Tb_RoleData also replaces it. GetRfa_Tb_RoleDs
 * returns every row unfiltered, DeleteData removes one id, and DeleteMulData removes the ids a
 * caller first puts into MulId. Each method builds its own DataService and SQL text on every call.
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
	public class Rfa_Tb_RoleSys
	{       
        /// <summary>
        /// Comma-separated id list that can only be written, through MulId, and is read only by
        /// DeleteMulData; entries that do not parse as integers are dropped there.
        /// </summary>
        private string mulId;
        private int recordCount;
        private int pageCount;
        private int pageIndex = 1;
        /// <summary>
        /// Record shared by the get, insert and update methods; null means no record is selected,
        /// and GetRfa_Tb_RoleData sets it back to null when its query finds no row.
        /// </summary>
        private Rfa_Tb_RoleData rfa_Tb_RoleData = null;
		public Rfa_Tb_RoleSys()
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
        /// Must be non-null before InsertData or UpdateData, which read its members directly; it
        /// may hold a new object after GetRfa_Tb_RoleData runs.
        /// </summary>
        public Rfa_Tb_RoleData Rfa_Tb_RoleData
        {
            get { return this.rfa_Tb_RoleData; }
            set { this.rfa_Tb_RoleData = value; }
        }

        /// <summary>
        /// Returns all columns of every row with no WHERE clause, so rows are included whatever
        /// their DeleteFlag holds.
        /// </summary>
        public DataSet GetRfa_Tb_RoleDs()
        {
            string strsql = "";

            #region SQL
            strsql = "SELECT "; 
            strsql += "Rfa_Tb_Role.Id,";
            strsql += "Rfa_Tb_Role.RoleName,";
            strsql += "Rfa_Tb_Role.RoleValue,";
            strsql += "Rfa_Tb_Role.JurisdictionId,";
            strsql += "Rfa_Tb_Role.Remark,"; 
            strsql += "Rfa_Tb_Role.DeleteFlag,";
            strsql += "Rfa_Tb_Role.CreateBy,";
            strsql += "Rfa_Tb_Role.CreateDate,";
            strsql += "Rfa_Tb_Role.UpdateBy,";
            strsql += "Rfa_Tb_Role.UpdateDate";
            strsql += " FROM [Rfa_Tb_Role]";
            #endregion

            DataService ds = new DataService(AppConfiguration.ConnectionString);
            return ds.oDataSet(strsql);
        }

        /// <summary>
        /// Fills the shared record from the first result row. With a record set, the query is
        /// narrowed to its Id and that same object is updated in place; with none, the whole table
        /// is read, a new object is created and only the first row returned is used. When no row
        /// comes back the field is cleared and null is returned.
        /// </summary>
        public Rfa_Tb_RoleData GetRfa_Tb_RoleData()
        {
            string strsql = "";
          
            #region SQL

            strsql = "SELECT ";
            strsql += "Rfa_Tb_Role.Id,";
            strsql += "Rfa_Tb_Role.RoleName,";
            strsql += "Rfa_Tb_Role.RoleValue,";
            strsql += "Rfa_Tb_Role.JurisdictionId,";
            strsql += "Rfa_Tb_Role.Remark,"; 
            strsql += "Rfa_Tb_Role.DeleteFlag,";
            strsql += "Rfa_Tb_Role.CreateBy,";
            strsql += "Rfa_Tb_Role.CreateDate,";
            strsql += "Rfa_Tb_Role.UpdateBy,";
            strsql += "Rfa_Tb_Role.UpdateDate";
            strsql += " FROM [Rfa_Tb_Role]";
            // An empty parameter array keeps the call valid for the unfiltered query when no
            // record is selected.
            SqlParameter[] keys = new SqlParameter[0];
            if (this.rfa_Tb_RoleData != null)
            {
                // 已设置记录时按其主键取这一条
                strsql += " WHERE Id=@Id";
                // The Id already on the record is the lookup key, so it must be set before this
                // call for the filtered path to find the intended row.
                keys = new SqlParameter[] { new SqlParameter("@Id", this.rfa_Tb_RoleData.Id) };
            }

            #endregion

            DataService ds1 = new DataService(AppConfiguration.ConnectionString);
            using (DataSet ds = ds1.oDataSet(strsql, keys))
            {
                // Created before the row check so the assignments below have a target; it is
                // dropped again when no row is found.
                if (this.rfa_Tb_RoleData == null)
                {
                    this.rfa_Tb_RoleData = new Rfa_Tb_RoleData();
                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Integer columns go through ToString and then Int32.Parse; a database NULL
                    // becomes an empty string and Parse throws FormatException, so Id,
                    // JurisdictionId and DeleteFlag need values.
                    this.rfa_Tb_RoleData.Id = Int32.Parse(ds.Tables[0].Rows[0]["Id"].ToString());
                    this.rfa_Tb_RoleData.RoleName = ds.Tables[0].Rows[0]["RoleName"].ToString();
                    this.rfa_Tb_RoleData.RoleValue = ds.Tables[0].Rows[0]["RoleValue"].ToString();
                    this.rfa_Tb_RoleData.JurisdictionId = Int32.Parse(ds.Tables[0].Rows[0]["JurisdictionId"].ToString());
                    this.rfa_Tb_RoleData.Remark = ds.Tables[0].Rows[0]["Remark"].ToString();
                    this.rfa_Tb_RoleData.DeleteFlag = Int32.Parse(ds.Tables[0].Rows[0]["DeleteFlag"].ToString());
                    this.rfa_Tb_RoleData.CreateBy = ds.Tables[0].Rows[0]["CreateBy"].ToString();
                    // Date columns are stored on the record as strings formatted by
                    // DateTime.ToString under the current culture.
                    this.rfa_Tb_RoleData.CreateDate = ds.Tables[0].Rows[0]["CreateDate"].ToString();
                    this.rfa_Tb_RoleData.UpdateBy = ds.Tables[0].Rows[0]["UpdateBy"].ToString();
                    this.rfa_Tb_RoleData.UpdateDate = ds.Tables[0].Rows[0]["UpdateDate"].ToString();
                }
                else
                {
                    // Clearing the field means the next call runs the unfiltered query again
                    // instead of looking up an Id.
                    this.rfa_Tb_RoleData = null;
                }
            }
            return this.rfa_Tb_RoleData;
        }


        /// <summary>
        /// Inserts the shared record's values and returns the result of DataSave. Id is not in the
        /// column list, so the new row's Id is not taken from the record.
        /// </summary>
        public bool InsertData()
        {
            bool result = false;
            string strsql = "";
            DataService ds = new DataService(AppConfiguration.ConnectionString);

            #region SQL

            strsql = "INSERT INTO [Rfa_Tb_Role](";
            strsql += "RoleName,";
            strsql += "RoleValue,";
            strsql += "JurisdictionId,";
            strsql += "Remark,"; 
            strsql += "DeleteFlag,";
            strsql += "CreateBy,";
            strsql += "CreateDate,";
            strsql += "UpdateBy,";
            strsql += "UpdateDate";
            strsql += ") VALUES(";
            strsql += "@RoleName,";
            strsql += "@RoleValue,";
            strsql += "@JurisdictionId,";
            strsql += "@Remark,"; 
            strsql += "@DeleteFlag,";
            strsql += "@CreateBy,";
            strsql += "@CreateDate,";
            strsql += "@UpdateBy,";
            strsql += "@UpdateDate";
            strsql += ")";

            #endregion

            // Types and lengths here bound the values sent: 50 characters for names and the
            // creator and updater fields, 200 for Remark. The date fields come from the record as
            // text, so that text must convert to DateTime when the command runs.
            SqlParameter[] parms = new SqlParameter[]{
			    new SqlParameter("@Id",SqlDbType.Int),
			new SqlParameter("@RoleName",SqlDbType.NVarChar,50),
			new SqlParameter("@RoleValue",SqlDbType.NVarChar,50),
			new SqlParameter("@JurisdictionId",SqlDbType.Int),
			new SqlParameter("@Remark",SqlDbType.NVarChar,200),
			new SqlParameter("@DeleteFlag",SqlDbType.Int),
			new SqlParameter("@CreateBy",SqlDbType.NVarChar,50),
			new SqlParameter("@CreateDate",SqlDbType.DateTime),
			new SqlParameter("@UpdateBy",SqlDbType.NVarChar,50),
			new SqlParameter("@UpdateDate",SqlDbType.DateTime) };
            parms[0].Value = this.rfa_Tb_RoleData.Id;
            parms[1].Value = this.rfa_Tb_RoleData.RoleName;
            parms[2].Value = this.rfa_Tb_RoleData.RoleValue;
            parms[3].Value = this.rfa_Tb_RoleData.JurisdictionId;
            parms[4].Value = this.rfa_Tb_RoleData.Remark;
            parms[5].Value = this.rfa_Tb_RoleData.DeleteFlag;
            parms[6].Value = this.rfa_Tb_RoleData.CreateBy;
            parms[7].Value = this.rfa_Tb_RoleData.CreateDate;
            parms[8].Value = this.rfa_Tb_RoleData.UpdateBy;
            parms[9].Value = this.rfa_Tb_RoleData.UpdateDate;

            result = ds.DataSave(strsql,parms);
            return result;
        }

        /// <summary>
        /// Overwrites every non-key column of the row whose Id matches the record, including
        /// CreateBy and CreateDate. The record must therefore carry all current values, not only
        /// the changed ones.
        /// </summary>
        public bool UpdateData()
        {
            bool result = false;
            string strsql = "";
            DataService ds = new DataService(AppConfiguration.ConnectionString);

            #region SQL

            strsql = "UPDATE [Rfa_Tb_Role] SET ";
            strsql += "RoleName=@RoleName,"; 
            strsql += "RoleValue=@RoleValue,"; 
            strsql += "JurisdictionId=@JurisdictionId,"; 
            strsql += "Remark=@Remark,"; 
            strsql += "DeleteFlag=@DeleteFlag,"; 
            strsql += "CreateBy=@CreateBy,"; 
            strsql += "CreateDate=@CreateDate,"; 
            strsql += "UpdateBy=@UpdateBy,"; 
            strsql += "UpdateDate=@UpdateDate";
            strsql += " WHERE Id=@Id";

            #endregion

            // Parameters are bound by name, so the @Id entry at index 0 feeds the WHERE clause.
            SqlParameter[] parms = new SqlParameter[]{
			    new SqlParameter("@Id",SqlDbType.Int),
			new SqlParameter("@RoleName",SqlDbType.NVarChar,50),
			new SqlParameter("@RoleValue",SqlDbType.NVarChar,50),
			new SqlParameter("@JurisdictionId",SqlDbType.Int),
			new SqlParameter("@Remark",SqlDbType.NVarChar,200),
			new SqlParameter("@DeleteFlag",SqlDbType.Int),
			new SqlParameter("@CreateBy",SqlDbType.NVarChar,50),
			new SqlParameter("@CreateDate",SqlDbType.DateTime),
			new SqlParameter("@UpdateBy",SqlDbType.NVarChar,50),
			new SqlParameter("@UpdateDate",SqlDbType.DateTime) };
            parms[0].Value = this.rfa_Tb_RoleData.Id;
            parms[1].Value = this.rfa_Tb_RoleData.RoleName;
            parms[2].Value = this.rfa_Tb_RoleData.RoleValue;
            parms[3].Value = this.rfa_Tb_RoleData.JurisdictionId;
            parms[4].Value = this.rfa_Tb_RoleData.Remark;
            parms[5].Value = this.rfa_Tb_RoleData.DeleteFlag;
            parms[6].Value = this.rfa_Tb_RoleData.CreateBy;
            parms[7].Value = this.rfa_Tb_RoleData.CreateDate;
            parms[8].Value = this.rfa_Tb_RoleData.UpdateBy;
            parms[9].Value = this.rfa_Tb_RoleData.UpdateDate;

            result = ds.DataSave(strsql, parms);
            return result;
        }

        /// <summary>
        /// Deletes one row by id and returns the result of DataSave. The value is joined into the
        /// SQL text directly; its int type means the text holds only digits and an optional sign.
        /// </summary>
        public bool DeleteData(int id)
        {
            bool result = false;
            string strsql = "";
            DataService ds = new DataService(AppConfiguration.ConnectionString);
           
            #region SQL

            strsql = "DELETE FROM [Rfa_Tb_Role] WHERE Id=" + id;
            
            #endregion
            result = ds.DataSave(strsql);

            return result;

        }

        /// <summary>
        /// Deletes every row whose Id is listed in MulId. The list is rebuilt from parsed integers,
        /// so the SQL text holds only numbers. Example: MulId "1, '2',x,3" gives 1, 2 and 3, the
        /// command DELETE FROM [Rfa_Tb_Role] WHERE Id in (1,2,3) is run, and x is skipped.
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
                    // Trim strips only outer spaces and single quotes, so a quoted entry such as
                    // '2' is accepted, while a quote inside an entry makes it fail to parse.
                    // Duplicates are kept, so "1,1" gives in (1,1).
                    if (Int32.TryParse(item.Trim(' ', '\''), out value))
                    {
                        ids.Add(value.ToString());
                    }
                }
            }

            // Returns false without touching the database when MulId is null, empty or holds no
            // valid integer, which also keeps the IN list from being empty.
            if (ids.Count == 0)
            {
                return result;
            }

            #region SQL

            strsql = "DELETE FROM [Rfa_Tb_Role] WHERE Id in (" + string.Join(",", ids) + ")";

            #endregion
            result = ds.DataSave(strsql);

            return result;

        }
       

	}
}
