/*
 * Reads and writes rows of the Rfa_Tb_RootDirectory table with plain SQL through a DataService
 * built from the configured connection string. One held record carries the values that InsertData
 * and UpdateData send as parameters, so it must be set before either is called. It is set through
 * the Rfa_Tb_RootDirectoryData property or filled by GetRfa_Tb_RootDirectoryData. Deletes take one
 * ID directly or a comma-separated list set through MulId. Each method creates its own
 * DataService, and the save methods return the boolean from DataSave.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using BRAVETIX.DataAccess;
using BRAVETIX.RfaStore.DAC;

namespace BRAVETIX.RfaStore.Biz
{
	public class Rfa_Tb_RootDirectorySys
	{
		/// <summary>
		/// Comma-separated IDs read by DeleteMulData; it can only be set from outside.
		/// </summary>
		private string mulId;

		private int recordCount;

		private int pageCount;

		private int pageIndex = 1;

		/// <summary>
		/// Shared by the read and save methods: the reader filters by its ID and overwrites it, and
		/// the save methods take every column value from it.
		/// </summary>
		private Rfa_Tb_RootDirectoryData rfa_Tb_RootDirectoryData = null;

		public string MulId
		{
			set
			{
				mulId = value;
			}
		}

		public int PageIndex
		{
			set
			{
				pageIndex = value;
			}
		}

		public int RecordCount
		{
			get
			{
				return recordCount;
			}
		}

		public int PageCount
		{
			get
			{
				return pageCount;
			}
		}

		public Rfa_Tb_RootDirectoryData Rfa_Tb_RootDirectoryData
		{
			get
			{
				return rfa_Tb_RootDirectoryData;
			}
			set
			{
				rfa_Tb_RootDirectoryData = value;
			}
		}

		/// <summary>
		/// Returns every row of the table with no filter or paging, including rows whose DeleteFlag
		/// is set.
		/// </summary>
		public DataSet GetRfa_Tb_RootDirectoryDs()
		{
			string sql = "";
			sql = "SELECT Rfa_Tb_RootDirectory.ID,Rfa_Tb_RootDirectory.RootName,Rfa_Tb_RootDirectory.DeleteFlag,Rfa_Tb_RootDirectory.Remark,Rfa_Tb_RootDirectory.CreateBy,Rfa_Tb_RootDirectory.CreateDate,Rfa_Tb_RootDirectory.UpdateBy,Rfa_Tb_RootDirectory.UpdateDate FROM [Rfa_Tb_RootDirectory]";
			DataService ds = new DataService(AppConfiguration.ConnectionString);
			return ds.oDataSet(sql);
		}

		/// <summary>
		/// Fills the held record from the row of its ID, or, when none is held, from the first row
		/// the unfiltered query returns.
		/// </summary>
		public Rfa_Tb_RootDirectoryData GetRfa_Tb_RootDirectoryData()
		{
			string sql = "";
			sql = "SELECT Rfa_Tb_RootDirectory.ID,Rfa_Tb_RootDirectory.RootName,Rfa_Tb_RootDirectory.DeleteFlag,Rfa_Tb_RootDirectory.Remark,Rfa_Tb_RootDirectory.CreateBy,Rfa_Tb_RootDirectory.CreateDate,Rfa_Tb_RootDirectory.UpdateBy,Rfa_Tb_RootDirectory.UpdateDate FROM [Rfa_Tb_RootDirectory]";
			SqlParameter[] keys = new SqlParameter[0];
			// A held record narrows the query to its ID through a parameter; with none held, keys
			// stays empty and the whole table is read, of which only the first row is used.
			if (rfa_Tb_RootDirectoryData != null)
			{
				sql += " WHERE ID=@ID";
				keys = new SqlParameter[] { new SqlParameter("@ID", rfa_Tb_RootDirectoryData.ID) };
			}
			DataService ds = new DataService(AppConfiguration.ConnectionString);

			using (DataSet tempDataSet = ds.oDataSet(sql, keys))
			{
				// With nothing held, a new record is created to receive the first row's values.
				if (rfa_Tb_RootDirectoryData == null)
				{
					rfa_Tb_RootDirectoryData = new Rfa_Tb_RootDirectoryData();
				}

				// Each column is turned into text first, so ID and DeleteFlag must hold integer
				// text to parse, and both dates are kept as strings. Example: a held ID of 5 with
				// a matching row refreshes every field from that row.
				if (tempDataSet.Tables[0].Rows.Count > 0)
				{
					rfa_Tb_RootDirectoryData.ID = int.Parse(tempDataSet.Tables[0].Rows[0]["ID"].ToString());
					rfa_Tb_RootDirectoryData.RootName = tempDataSet.Tables[0].Rows[0]["RootName"].ToString();
					rfa_Tb_RootDirectoryData.DeleteFlag = int.Parse(tempDataSet.Tables[0].Rows[0]["DeleteFlag"].ToString());
					rfa_Tb_RootDirectoryData.Remark = tempDataSet.Tables[0].Rows[0]["Remark"].ToString();
					rfa_Tb_RootDirectoryData.CreateBy = tempDataSet.Tables[0].Rows[0]["CreateBy"].ToString();
					rfa_Tb_RootDirectoryData.CreateDate = tempDataSet.Tables[0].Rows[0]["CreateDate"].ToString();
					rfa_Tb_RootDirectoryData.UpdateBy = tempDataSet.Tables[0].Rows[0]["UpdateBy"].ToString();
					rfa_Tb_RootDirectoryData.UpdateDate = tempDataSet.Tables[0].Rows[0]["UpdateDate"].ToString();
				}
				else
				{
					// With no matching row the held record is cleared and the method returns null,
					// so the record must be set again before InsertData or UpdateData.
					rfa_Tb_RootDirectoryData = null;
				}
			}

			return rfa_Tb_RootDirectoryData;
		}

		public bool InsertData()
		{
			bool result = false;
			string sql = "";
			DataService ds = new DataService(AppConfiguration.ConnectionString);
			sql = "INSERT INTO [Rfa_Tb_RootDirectory](ID,RootName,DeleteFlag,Remark,CreateBy,CreateDate,UpdateBy,UpdateDate) VALUES(@ID,@RootName,@DeleteFlag,@Remark,@CreateBy,@CreateDate,@UpdateBy,@UpdateDate)";
			// The typed parameters fix the column types and sizes; the string date values are
			// converted to DateTime when the command executes, so they must hold readable dates.
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int),
					new SqlParameter("@RootName", SqlDbType.NVarChar, 100),
					new SqlParameter("@DeleteFlag", SqlDbType.Int),
					new SqlParameter("@Remark", SqlDbType.NVarChar, 200),
					new SqlParameter("@CreateBy", SqlDbType.NVarChar, 50),
					new SqlParameter("@CreateDate", SqlDbType.DateTime),
					new SqlParameter("@UpdateBy", SqlDbType.NVarChar, 50),
					new SqlParameter("@UpdateDate", SqlDbType.DateTime)};
			// Every value comes from the held record, which must be non-null at this point.
			parameters[0].Value = rfa_Tb_RootDirectoryData.ID;
			parameters[1].Value = rfa_Tb_RootDirectoryData.RootName;
			parameters[2].Value = rfa_Tb_RootDirectoryData.DeleteFlag;
			parameters[3].Value = rfa_Tb_RootDirectoryData.Remark;
			parameters[4].Value = rfa_Tb_RootDirectoryData.CreateBy;
			parameters[5].Value = rfa_Tb_RootDirectoryData.CreateDate;
			parameters[6].Value = rfa_Tb_RootDirectoryData.UpdateBy;
			parameters[7].Value = rfa_Tb_RootDirectoryData.UpdateDate;
			result = ds.DataSave(sql, parameters);
			return result;
		}

		public bool UpdateData()
		{
			bool result = false;
			string sql = "";
			DataService ds = new DataService(AppConfiguration.ConnectionString);
			// The row is found by the held record's ID, and all eight columns are overwritten,
			// CreateBy and CreateDate included; setting ID to @ID leaves the key as it was.
			sql = "UPDATE [Rfa_Tb_RootDirectory] SET ID=@ID,RootName=@RootName,DeleteFlag=@DeleteFlag,Remark=@Remark,CreateBy=@CreateBy,CreateDate=@CreateDate,UpdateBy=@UpdateBy,UpdateDate=@UpdateDate WHERE ID=@ID";
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int),
					new SqlParameter("@RootName", SqlDbType.NVarChar, 100),
					new SqlParameter("@DeleteFlag", SqlDbType.Int),
					new SqlParameter("@Remark", SqlDbType.NVarChar, 200),
					new SqlParameter("@CreateBy", SqlDbType.NVarChar, 50),
					new SqlParameter("@CreateDate", SqlDbType.DateTime),
					new SqlParameter("@UpdateBy", SqlDbType.NVarChar, 50),
					new SqlParameter("@UpdateDate", SqlDbType.DateTime)};
			parameters[0].Value = rfa_Tb_RootDirectoryData.ID;
			parameters[1].Value = rfa_Tb_RootDirectoryData.RootName;
			parameters[2].Value = rfa_Tb_RootDirectoryData.DeleteFlag;
			parameters[3].Value = rfa_Tb_RootDirectoryData.Remark;
			parameters[4].Value = rfa_Tb_RootDirectoryData.CreateBy;
			parameters[5].Value = rfa_Tb_RootDirectoryData.CreateDate;
			parameters[6].Value = rfa_Tb_RootDirectoryData.UpdateBy;
			parameters[7].Value = rfa_Tb_RootDirectoryData.UpdateDate;
			result = ds.DataSave(sql, parameters);
			return result;
		}

		public bool DeleteData(int iD)
		{
			bool result = false;
			string sql = "";
			DataService ds = new DataService(AppConfiguration.ConnectionString);
			// iD is an int, so the concatenated text holds only digits and an optional minus sign.
			sql = "DELETE FROM [Rfa_Tb_RootDirectory] WHERE ID=" + iD.ToString();
			result = ds.DataSave(sql);
			return result;
		}

		public bool DeleteMulData()
		{
			bool result = false;
			string sql = "";
			DataService ds = new DataService(AppConfiguration.ConnectionString);
			// Keeps only the items that parse as integers. For example "3, x,7" becomes "3,7". A
			// null or all-invalid list returns false without a statement.
			string safeIds = string.Join(",", (mulId ?? "").Split(',').Select(s => s.Trim()).Where(s => { int n; return int.TryParse(s, out n); }).ToArray());
			if (safeIds == "") return result;
			// Example: a MulId of "3,7" removes rows 3 and 7 in one statement, and IDs in the list
			// with no matching row change nothing.
			sql = "DELETE FROM [Rfa_Tb_RootDirectory] WHERE ID in (" + safeIds + ")";
			result = ds.DataSave(sql);
			return result;
		}
	}
}
