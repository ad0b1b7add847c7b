/*
 * Reads, inserts, updates and deletes rows of the Rfa_Tb_ParameterDef table. Its key ID is a GUID
 * supplied by the caller, and each row carries a FamilyId, name, formula, storage and parameter
 * type codes, a delete flag, and creator and updater fields. The held Rfa_Tb_ParameterDefData
 * object is shared by the read, insert and update methods: it is the ID filter of the read and the
 * source of every written value. Each method builds its own DataService on
 * AppConfiguration.ConnectionString and binds values as SQL parameters. The multi-row delete takes
 * its ids from MulId, which must be set before it runs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BRAVETIX.DataAccess;
using BRAVETIX.RfaStore.DAC;

namespace BRAVETIX.RfaStore.Biz
{
    /// <summary>
    /// 参数定义表的业务逻辑
    /// </summary>	
    public class Rfa_Tb_ParameterDefSys
    {
        /// <summary>
        /// Record used as the ID filter of the read and as the value source of insert and update.
        /// When it is null the read is unfiltered, and a read that finds no row resets it to null.
        /// </summary>
        private Rfa_Tb_ParameterDefData rfa_Tb_ParameterDefData;
        private string mulId;
        private int pageIndex = 1;
        private int recordCount;
        private int pageCount;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Rfa_Tb_ParameterDefSys()
        {

        }

        /// <summary>
        /// 所选DataGrid所有编号，用于多选时使用
        /// </summary>	
        public string MulId
        {
            // Comma-separated GUID strings read by DeleteMulData. Spaces and single quotes around
            // each entry are trimmed.
            set { mulId = value; }
        }
        public int PageIndex
        {
            set { pageIndex = value; }
        }
        public int RecordCount
        {
            get { return this.recordCount; }
        }
        public int PageCount
        {
            get { return this.pageCount; }
        }
        public Rfa_Tb_ParameterDefData Rfa_Tb_ParameterDefData
        {
            get { return this.rfa_Tb_ParameterDefData; }
            set { this.rfa_Tb_ParameterDefData = value; }
        }

        #region 数据相关操作

        /// <summary>
        /// 得到DataSet数据集
        /// </summary>
        public DataSet GetRfa_Tb_ParameterDefDs()
        {
            string strSQL = "";
            // Returns all twelve columns of every row, including rows whose DeleteFlag is set, and
            // ignores the held record.
            strSQL = "SELECT Rfa_Tb_ParameterDef.ID,Rfa_Tb_ParameterDef.FamilyId,Rfa_Tb_ParameterDef.Name,Rfa_Tb_ParameterDef.StorageType,Rfa_Tb_ParameterDef.Formula,Rfa_Tb_ParameterDef.ParameterType,Rfa_Tb_ParameterDef.Remark,Rfa_Tb_ParameterDef.DeleteFlag,Rfa_Tb_ParameterDef.CreateBy,Rfa_Tb_ParameterDef.CreateDate,Rfa_Tb_ParameterDef.UpdateBy,Rfa_Tb_ParameterDef.UpdateDate FROM [Rfa_Tb_ParameterDef]";

            DataService dataService = new DataService(AppConfiguration.ConnectionString);
            return dataService.oDataSet(strSQL);

        }

        /// <summary>
        /// 得到结果数据集
        /// </summary>	
        public Rfa_Tb_ParameterDefData GetRfa_Tb_ParameterDefData()
        {
            string strSQL = "";
            strSQL = "SELECT Rfa_Tb_ParameterDef.ID,Rfa_Tb_ParameterDef.FamilyId,Rfa_Tb_ParameterDef.Name,Rfa_Tb_ParameterDef.StorageType,Rfa_Tb_ParameterDef.Formula,Rfa_Tb_ParameterDef.ParameterType,Rfa_Tb_ParameterDef.Remark,Rfa_Tb_ParameterDef.DeleteFlag,Rfa_Tb_ParameterDef.CreateBy,Rfa_Tb_ParameterDef.CreateDate,Rfa_Tb_ParameterDef.UpdateBy,Rfa_Tb_ParameterDef.UpdateDate FROM [Rfa_Tb_ParameterDef]";
            SqlParameter[] keys = new SqlParameter[0];
            // A held record narrows the query to its ID. With none, the first row of the
            // unfiltered result is used.
            if (rfa_Tb_ParameterDefData != null)
            {
                strSQL += " WHERE ID=@ID";
                keys = new SqlParameter[] { new SqlParameter("@ID", rfa_Tb_ParameterDefData.ID) };
            }

            var dataService = new DataService(AppConfiguration.ConnectionString);
            using (DataSet oDataSet = dataService.oDataSet(strSQL, keys))
            {
                // The new record is kept only if a row is found; otherwise the else branch clears
                // it.
                if (rfa_Tb_ParameterDefData == null)
                    rfa_Tb_ParameterDefData = new Rfa_Tb_ParameterDefData();
                // The row of the held object's ID is copied, or, when none is held, the first
                // returned row.
                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    // Each column is read through ToString and then parsed. A NULL ID, FamilyId,
                    // StorageType, ParameterType or DeleteFlag gives an empty string and the parse
                    // throws FormatException, while NULL text columns become empty strings.
                    rfa_Tb_ParameterDefData.ID = Guid.Parse(oDataSet.Tables[0].Rows[0]["ID"].ToString());
                    rfa_Tb_ParameterDefData.FamilyId = Guid.Parse(oDataSet.Tables[0].Rows[0]["FamilyId"].ToString());
                    rfa_Tb_ParameterDefData.Name = oDataSet.Tables[0].Rows[0]["Name"].ToString();
                    // byte.Parse accepts only whole numbers from 0 to 255, which is the range of
                    // the TinyInt parameter used on writes.
                    rfa_Tb_ParameterDefData.StorageType = byte.Parse(oDataSet.Tables[0].Rows[0]["StorageType"].ToString());
                    rfa_Tb_ParameterDefData.Formula = oDataSet.Tables[0].Rows[0]["Formula"].ToString();
                    rfa_Tb_ParameterDefData.ParameterType = int.Parse(oDataSet.Tables[0].Rows[0]["ParameterType"].ToString());
                    rfa_Tb_ParameterDefData.Remark = oDataSet.Tables[0].Rows[0]["Remark"].ToString();
                    rfa_Tb_ParameterDefData.DeleteFlag = int.Parse(oDataSet.Tables[0].Rows[0]["DeleteFlag"].ToString());
                    rfa_Tb_ParameterDefData.CreateBy = oDataSet.Tables[0].Rows[0]["CreateBy"].ToString();
                    // Dates are kept as text in the format DateTime.ToString gives under the
                    // current culture, and that text is what insert and update later bind to their
                    // DateTime parameters.
                    rfa_Tb_ParameterDefData.CreateDate = oDataSet.Tables[0].Rows[0]["CreateDate"].ToString();
                    rfa_Tb_ParameterDefData.UpdateBy = oDataSet.Tables[0].Rows[0]["UpdateBy"].ToString();
                    rfa_Tb_ParameterDefData.UpdateDate = oDataSet.Tables[0].Rows[0]["UpdateDate"].ToString();

                }
                else
                {
                    // After a miss the field is null, so calling again without setting
                    // Rfa_Tb_ParameterDefData returns the first row of the whole table.
                    rfa_Tb_ParameterDefData = null;
                }
            }
            return rfa_Tb_ParameterDefData;
        }


        /// <summary>
        /// 执行新增记录
        /// </summary>
        public bool InsertData()
        {
            bool result = false;
            string strSql = "";
            DataService dataService = new DataService(AppConfiguration.ConnectionString);

            // Unlike the content table, ID is in the column list, so the caller must place a GUID
            // in the held record's ID before inserting. Rfa_Tb_ParameterDefData must not be null
            // here.
            strSql = "INSERT INTO [Rfa_Tb_ParameterDef](";
            strSql = strSql + "ID,";
            strSql = strSql + "FamilyId,";
            strSql = strSql + "Name,";
            strSql = strSql + "StorageType,";
            strSql = strSql + "Formula,";
            strSql = strSql + "ParameterType,";
            strSql = strSql + "Remark,";
            strSql = strSql + "DeleteFlag,";
            strSql = strSql + "CreateBy,";
            strSql = strSql + "CreateDate,";
            strSql = strSql + "UpdateBy,";
            strSql = strSql + "UpdateDate) VALUES(";
            strSql = strSql + "@ID,";
            strSql = strSql + "@FamilyId,";
            strSql = strSql + "@Name,";
            strSql = strSql + "@StorageType,";
            strSql = strSql + "@Formula,";
            strSql = strSql + "@ParameterType,";
            strSql = strSql + "@Remark,";
            strSql = strSql + "@DeleteFlag,";
            strSql = strSql + "@CreateBy,";
            strSql = strSql + "@CreateDate,";
            strSql = strSql + "@UpdateBy,";
            strSql = strSql + "@UpdateDate)";

            // The declared sizes allow 100 characters for Name, 200 for Remark, and 50 for
            // CreateBy and UpdateBy; Formula has no size. The index order must match the
            // assignments that follow.
            SqlParameter[] spParameters ={
        		new SqlParameter("@ID", SqlDbType.UniqueIdentifier),
				new SqlParameter("@FamilyId", SqlDbType.UniqueIdentifier),
				new SqlParameter("@Name", SqlDbType.NVarChar, 100),
				new SqlParameter("@StorageType", SqlDbType.TinyInt),
				new SqlParameter("@Formula", SqlDbType.NVarChar),
				new SqlParameter("@ParameterType", SqlDbType.Int),
				new SqlParameter("@Remark", SqlDbType.NVarChar, 200),
				new SqlParameter("@DeleteFlag", SqlDbType.Int),
				new SqlParameter("@CreateBy", SqlDbType.NVarChar, 50),
				new SqlParameter("@CreateDate", SqlDbType.DateTime),
				new SqlParameter("@UpdateBy", SqlDbType.NVarChar, 50),
				new SqlParameter("@UpdateDate", SqlDbType.DateTime)};

            // Values are taken as they stand. A null string reference is sent as DBNull by
            // DataSave.
            spParameters[0].Value = rfa_Tb_ParameterDefData.ID;
            spParameters[1].Value = rfa_Tb_ParameterDefData.FamilyId;
            spParameters[2].Value = rfa_Tb_ParameterDefData.Name;
            spParameters[3].Value = rfa_Tb_ParameterDefData.StorageType;
            spParameters[4].Value = rfa_Tb_ParameterDefData.Formula;
            spParameters[5].Value = rfa_Tb_ParameterDefData.ParameterType;
            spParameters[6].Value = rfa_Tb_ParameterDefData.Remark;
            spParameters[7].Value = rfa_Tb_ParameterDefData.DeleteFlag;
            spParameters[8].Value = rfa_Tb_ParameterDefData.CreateBy;
            // CreateDate and UpdateDate hold text, because the read method fills them with
            // ToString, but their parameters are typed DateTime. The text must therefore be in a
            // form that converts to a date.
            spParameters[9].Value = rfa_Tb_ParameterDefData.CreateDate;
            spParameters[10].Value = rfa_Tb_ParameterDefData.UpdateBy;
            spParameters[11].Value = rfa_Tb_ParameterDefData.UpdateDate;

            result = dataService.DataSave(strSql, spParameters);
            return result;
        }


        /// <summary>
        /// 执行修改记录
        /// </summary>		
        public bool UpdateData()
        {
            bool result = false;
            string strSql = "";

            DataService dataService = new DataService(AppConfiguration.ConnectionString);

            // Every column is rewritten from the held record, the creator fields included, so the
            // record should come from the read method with all values current. Setting ID=@ID
            // while filtering on ID=@ID leaves the key unchanged.
            strSql = "UPDATE [Rfa_Tb_ParameterDef] SET ";
            strSql = strSql + "ID=@ID,";
            strSql = strSql + "FamilyId=@FamilyId,";
            strSql = strSql + "Name=@Name,";
            strSql = strSql + "StorageType=@StorageType,";
            strSql = strSql + "Formula=@Formula,";
            strSql = strSql + "ParameterType=@ParameterType,";
            strSql = strSql + "Remark=@Remark,";
            strSql = strSql + "DeleteFlag=@DeleteFlag,";
            strSql = strSql + "CreateBy=@CreateBy,";
            strSql = strSql + "CreateDate=@CreateDate,";
            strSql = strSql + "UpdateBy=@UpdateBy,";
            strSql = strSql + "UpdateDate=@UpdateDate WHERE ";
            strSql = strSql + "ID=@ID";

            SqlParameter[] spParameters ={
        		new SqlParameter("@ID", SqlDbType.UniqueIdentifier),
				new SqlParameter("@FamilyId", SqlDbType.UniqueIdentifier),
				new SqlParameter("@Name", SqlDbType.NVarChar, 100),
				new SqlParameter("@StorageType", SqlDbType.TinyInt),
				new SqlParameter("@Formula", SqlDbType.NVarChar),
				new SqlParameter("@ParameterType", SqlDbType.Int),
				new SqlParameter("@Remark", SqlDbType.NVarChar, 200),
				new SqlParameter("@DeleteFlag", SqlDbType.Int),
				new SqlParameter("@CreateBy", SqlDbType.NVarChar, 50),
				new SqlParameter("@CreateDate", SqlDbType.DateTime),
				new SqlParameter("@UpdateBy", SqlDbType.NVarChar, 50),
				new SqlParameter("@UpdateDate", SqlDbType.DateTime)};
            spParameters[0].Value = rfa_Tb_ParameterDefData.ID;
            spParameters[1].Value = rfa_Tb_ParameterDefData.FamilyId;
            spParameters[2].Value = rfa_Tb_ParameterDefData.Name;
            spParameters[3].Value = rfa_Tb_ParameterDefData.StorageType;
            spParameters[4].Value = rfa_Tb_ParameterDefData.Formula;
            spParameters[5].Value = rfa_Tb_ParameterDefData.ParameterType;
            spParameters[6].Value = rfa_Tb_ParameterDefData.Remark;
            spParameters[7].Value = rfa_Tb_ParameterDefData.DeleteFlag;
            spParameters[8].Value = rfa_Tb_ParameterDefData.CreateBy;
            spParameters[9].Value = rfa_Tb_ParameterDefData.CreateDate;
            spParameters[10].Value = rfa_Tb_ParameterDefData.UpdateBy;
            spParameters[11].Value = rfa_Tb_ParameterDefData.UpdateDate;

            // The return value is DataSave's flag, whether or not the ID matched a row.
            result = dataService.DataSave(strSql, spParameters);
            return result;
        }

        /// <summary>
        /// 执行删除一条记录
        /// </summary>	
        public bool DeleteData(Guid iD)
        {
            bool result = false;
            string strSql = "";
            DataService dataService = new DataService(AppConfiguration.ConnectionString);

            // The GUID is bound as a UniqueIdentifier parameter, so it never becomes part of the
            // statement text.
            strSql = "DELETE FROM [Rfa_Tb_ParameterDef] WHERE ID=@ID";
            result = dataService.DataSave(strSql, new SqlParameter[] { new SqlParameter("@ID", SqlDbType.UniqueIdentifier) { Value = iD } });
            return result;
        }


        /// <summary>
        /// 执行多个删除
        /// </summary>	
        public bool DeleteMulData()
        {
            bool result = false;
            string strSql = "";
            DataService dataService = new DataService(AppConfiguration.ConnectionString);

            // Empty entries are dropped: "a,,b" gives two ids, and null or "" gives none, which
            // returns false without a statement.
            string[] ids = (mulId ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (ids.Length == 0) return result;
            string[] names = new string[ids.Length];
            SqlParameter[] spParameters = new SqlParameter[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                // Placeholders @ID0, @ID1 and so on are built so that each entry is bound
                // separately.
                names[i] = "@ID" + i;
                // Entries are sent as strings and the server converts them to uniqueidentifier for
                // the comparison. An entry that is not valid GUID text fails that conversion, and
                // the whole statement fails with it.
                spParameters[i] = new SqlParameter(names[i], ids[i].Trim().Trim('\''));
            }
            // With two entries the statement reads DELETE FROM [Rfa_Tb_ParameterDef] WHERE ID in
            // (@ID0,@ID1).
            strSql = "DELETE FROM [Rfa_Tb_ParameterDef] WHERE ID in (" + string.Join(",", names) + ")";
            result = dataService.DataSave(strSql, spParameters);
            return result;
        }
        #endregion
    }
}
