/*
 * Reads, inserts, updates and deletes rows of the Rfa_Tb_Family_Content table, where each row
 * holds a FamilyId GUID and four binary columns. Each operation creates its own DataService on
 * AppConfiguration.ConnectionString and sends parameterized SQL, except the single-row delete,
 * which puts the int id into the statement text. The held Rfa_Tb_Family_ContentData object is the
 * shared state. Callers set it before reading by Id, inserting or updating, and the read method
 * fills, replaces or clears it. The multi-row delete takes its ids from MulId, so that property
 * must be set first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BRAVETIX.DataAccess;
using BRAVETIX.RfaStore.DAC;

namespace BRAVETIX.RfaStore.Biz
{
    /// <summary>
    /// 族文件内容表的业务逻辑
    /// </summary>	
    public class Rfa_Tb_Family_ContentSys
    {
        /// <summary>
        /// Record used as the input of insert and update and as the Id filter of the single-row
        /// read. When it is null the read is unfiltered, and a read that finds nothing sets it back
        /// to null.
        /// </summary>
        private Rfa_Tb_Family_ContentData rfa_Tb_Family_ContentData;
        private string mulId;
        private int pageIndex = 1;
        private int recordCount;
        private int pageCount;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Rfa_Tb_Family_ContentSys()
        {

        }

        /// <summary>
        /// 所选DataGrid所有编号，用于多选时使用
        /// </summary>	
        public string MulId
        {
            // Comma-separated ids read only by DeleteMulData. Each entry may be wrapped in spaces
            // and single quotes, which are trimmed off.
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
        public Rfa_Tb_Family_ContentData Rfa_Tb_Family_ContentData
        {
            get { return this.rfa_Tb_Family_ContentData; }
            set { this.rfa_Tb_Family_ContentData = value; }
        }

        #region 数据相关操作

        /// <summary>
        /// 得到DataSet数据集
        /// </summary>
        public DataSet GetRfa_Tb_Family_ContentDs()
        {
            string strSQL = "";
            // Returns every row with all six columns, blobs included, with no filter and without
            // using the held record.
            strSQL = "SELECT Rfa_Tb_Family_Content.Id,Rfa_Tb_Family_Content.FamilyId,Rfa_Tb_Family_Content.FileContent,Rfa_Tb_Family_Content.Pic2d,Rfa_Tb_Family_Content.Pic3d,Rfa_Tb_Family_Content.Pic2dv FROM [Rfa_Tb_Family_Content]";

            DataService dataService = new DataService(AppConfiguration.ConnectionString);
            return dataService.oDataSet(strSQL);

        }

        /// <summary>
        /// 得到结果数据集
        /// </summary>	
        public Rfa_Tb_Family_ContentData GetRfa_Tb_Family_ContentData()
        {
            string strSQL = "";
            strSQL = "SELECT Rfa_Tb_Family_Content.Id,Rfa_Tb_Family_Content.FamilyId,Rfa_Tb_Family_Content.FileContent,Rfa_Tb_Family_Content.Pic2d,Rfa_Tb_Family_Content.Pic3d,Rfa_Tb_Family_Content.Pic2dv FROM [Rfa_Tb_Family_Content]";
            SqlParameter[] keys = new SqlParameter[0];
            // The query is filtered by Id only when a record is held. With none, it returns the
            // whole table and the first row is taken.
            if (rfa_Tb_Family_ContentData != null)
            {
                strSQL += " WHERE Id=@Id";
                keys = new SqlParameter[] { new SqlParameter("@Id", rfa_Tb_Family_ContentData.Id) };
            }

            var dataService = new DataService(AppConfiguration.ConnectionString);
            using (DataSet oDataSet = dataService.oDataSet(strSQL, keys))
            {
                // Creating the record here lets the unfiltered case be filled in place; if no row
                // comes back it is dropped again below.
                if (rfa_Tb_Family_ContentData == null)
                    rfa_Tb_Family_ContentData = new Rfa_Tb_Family_ContentData();
                // The row of the held object's Id is used, or, when none is held, the first row
                // of the unfiltered query.
                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    // Values are turned into text and parsed back. A NULL FamilyId becomes an
                    // empty string, which Guid.Parse rejects with a FormatException.
                    rfa_Tb_Family_ContentData.Id = int.Parse(oDataSet.Tables[0].Rows[0]["Id"].ToString());
                    rfa_Tb_Family_ContentData.FamilyId = Guid.Parse(oDataSet.Tables[0].Rows[0]["FamilyId"].ToString());
                    // The as cast turns a NULL blob (DBNull) into a null array instead of
                    // throwing.
                    rfa_Tb_Family_ContentData.FileContent = oDataSet.Tables[0].Rows[0]["FileContent"] as byte[];
                    rfa_Tb_Family_ContentData.Pic2d = oDataSet.Tables[0].Rows[0]["Pic2d"] as byte[];
                    rfa_Tb_Family_ContentData.Pic3d = oDataSet.Tables[0].Rows[0]["Pic3d"] as byte[];
                    rfa_Tb_Family_ContentData.Pic2dv = oDataSet.Tables[0].Rows[0]["Pic2dv"] as byte[];

                }
                else
                {
                    // Clearing the field makes the method return null. It also means the next call
                    // runs unfiltered and returns the table's first row, so set
                    // Rfa_Tb_Family_ContentData again before reusing this object for a lookup.
                    rfa_Tb_Family_ContentData = null;
                }
            }
            return rfa_Tb_Family_ContentData;
        }


        /// <summary>
        /// 执行新增记录
        /// </summary>
        public bool InsertData()
        {
            bool result = false;
            string strSql = "";
            DataService dataService = new DataService(AppConfiguration.ConnectionString);

            // Rfa_Tb_Family_ContentData must be set before this is called, because its members are
            // read below and a null record throws NullReferenceException.
            strSql = "INSERT INTO [Rfa_Tb_Family_Content](";
            strSql = strSql + "FamilyId,";
            strSql = strSql + "FileContent,";
            strSql = strSql + "Pic2d,";
            strSql = strSql + "Pic3d,";
            strSql = strSql + "Pic2dv) VALUES(";
            strSql = strSql + "@FamilyId,";
            strSql = strSql + "@FileContent,";
            strSql = strSql + "@Pic2d,";
            strSql = strSql + "@Pic3d,";
            strSql = strSql + "@Pic2dv)";

            // The array order must match the index assignments below: index 0 is @Id, index 1 is
            // @FamilyId, index 2 is @FileContent, and the three pictures follow.
            SqlParameter[] spParameters ={
        		new SqlParameter("@Id", SqlDbType.Int, 4),
				new SqlParameter("@FamilyId", SqlDbType.UniqueIdentifier),
				new SqlParameter("@FileContent", SqlDbType.VarBinary),
				new SqlParameter("@Pic2d", SqlDbType.VarBinary),
				new SqlParameter("@Pic3d", SqlDbType.VarBinary),
				new SqlParameter("@Pic2dv", SqlDbType.VarBinary)};

            spParameters[0].Value = rfa_Tb_Family_ContentData.Id;
            spParameters[1].Value = rfa_Tb_Family_ContentData.FamilyId;
            spParameters[2].Value = rfa_Tb_Family_ContentData.FileContent;
            spParameters[3].Value = rfa_Tb_Family_ContentData.Pic2d;
            spParameters[4].Value = rfa_Tb_Family_ContentData.Pic3d;
            spParameters[5].Value = rfa_Tb_Family_ContentData.Pic2dv;

            // The return value is whatever DataSave reports; the number of affected rows is not
            // checked here.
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

            // Every data column is set from the held record, so the record must carry all current
            // values, not only the changed ones. An Id that matches no row changes nothing.
            strSql = "UPDATE [Rfa_Tb_Family_Content] SET ";
            strSql = strSql + "FamilyId=@FamilyId,";
            strSql = strSql + "FileContent=@FileContent,";
            strSql = strSql + "Pic2d=@Pic2d,";
            strSql = strSql + "Pic3d=@Pic3d,";
            strSql = strSql + "Pic2dv=@Pic2dv WHERE ";
            strSql = strSql + "Id=@Id";

            SqlParameter[] spParameters ={
        		new SqlParameter("@Id", SqlDbType.Int, 4),
				new SqlParameter("@FamilyId", SqlDbType.UniqueIdentifier),
				new SqlParameter("@FileContent", SqlDbType.VarBinary),
				new SqlParameter("@Pic2d", SqlDbType.VarBinary),
				new SqlParameter("@Pic3d", SqlDbType.VarBinary),
				new SqlParameter("@Pic2dv", SqlDbType.VarBinary)};
            spParameters[0].Value = rfa_Tb_Family_ContentData.Id;
            spParameters[1].Value = rfa_Tb_Family_ContentData.FamilyId;
            spParameters[2].Value = rfa_Tb_Family_ContentData.FileContent;
            spParameters[3].Value = rfa_Tb_Family_ContentData.Pic2d;
            spParameters[4].Value = rfa_Tb_Family_ContentData.Pic3d;
            spParameters[5].Value = rfa_Tb_Family_ContentData.Pic2dv;

            result = dataService.DataSave(strSql, spParameters);
            return result;
        }

        /// <summary>
        /// 执行删除一条记录
        /// </summary>	
        public bool DeleteData(int id)
        {
            bool result = false;
            string strSql = "";
            DataService dataService = new DataService(AppConfiguration.ConnectionString);

            strSql = "DELETE FROM [Rfa_Tb_Family_Content] WHERE Id=" + id;
            // No parameters are passed; the success flag comes straight from DataSave, even when
            // the id matches no row.
            result = dataService.DataSave(strSql);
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

            // Empty entries are dropped: "1,,2" gives two ids, and null or "" gives none, which
            // returns false without a statement.
            string[] ids = (mulId ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (ids.Length == 0) return result;
            string[] names = new string[ids.Length];
            SqlParameter[] spParameters = new SqlParameter[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                // Each entry gets its own placeholder (@Id0, @Id1 and so on), so the number of
                // entries sets the length of the IN list.
                names[i] = "@Id" + i;
                // Values are bound as strings and the server converts them to the column type. For
                // example, MulId "'3', '5'" yields "3" and "5" and the statement DELETE FROM
                // [Rfa_Tb_Family_Content] WHERE Id in (@Id0,@Id1).
                spParameters[i] = new SqlParameter(names[i], ids[i].Trim().Trim('\''));
            }
            strSql = "DELETE FROM [Rfa_Tb_Family_Content] WHERE Id in (" + string.Join(",", names) + ")";
            result = dataService.DataSave(strSql, spParameters);
            return result;
        }
        #endregion
    }
}
