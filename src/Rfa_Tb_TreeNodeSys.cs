/*
 * Reads and writes rows of the Rfa_Tb_TreeNode table through DataService, moving values between
 * query results or SQL parameters and one held Rfa_Tb_TreeNodeData record. GetRfa_Tb_TreeNodeData
 * fills that record in place, InsertData and UpdateData send its fields, and the caller must set
 * it before either write. Deletion takes either one integer Id or the comma-separated list set
 * through MulId. Each query method builds its own DataService from
 * AppConfiguration.ConnectionString, so only the held record and the Id list persist between
 * calls.
 */
namespace BRAVETIX.RfaStore.Biz
{
using System;
using System.Data;
using System.Data.SqlClient;
using BRAVETIX.DataAccess;
using BRAVETIX.RfaStore.DAC;

public class Rfa_Tb_TreeNodeSys
{
	/// <summary>
	/// Comma-separated Id list read by DeleteMulData, set through MulId before that call.
	/// </summary>
	private string mulId;
	private int pageIndex = 1;
	private int recordCount;
	private int pageCount;
	/// <summary>
	/// Record shared by the read, insert and update methods. GetRfa_Tb_TreeNodeData fills it in
	/// place or sets it to null.
	/// </summary>
	private BRAVETIX.RfaStore.DAC.Rfa_Tb_TreeNodeData rfa_Tb_TreeNodeData;
	public Rfa_Tb_TreeNodeSys()
	{
	}

	public string MulId
	{
		set {  mulId=value; }
	}

	public int PageIndex
	{
		set {  pageIndex=value; }
	}

	public int RecordCount
	{
		get {  return recordCount; }
	}

	public int PageCount
	{
		get {  return pageCount; }
	}

	public BRAVETIX.RfaStore.DAC.Rfa_Tb_TreeNodeData Rfa_Tb_TreeNodeData
	{
		get {  return rfa_Tb_TreeNodeData; }
		set {  rfa_Tb_TreeNodeData=value; }
	}

	/// <summary>
	/// Returns the whole table unfiltered and in server order, with no ORDER BY on OrderIndex or
	/// any other column.
	/// </summary>
	public DataSet GetRfa_Tb_TreeNodeDs()
	{
		string strQuery = "";
		strQuery = "SELECT " + "Rfa_Tb_TreeNode.Id," + "Rfa_Tb_TreeNode.RootId," + "Rfa_Tb_TreeNode.Name," + "Rfa_Tb_TreeNode.ParentId," + "Rfa_Tb_TreeNode.RoadPath," + "Rfa_Tb_TreeNode.OrderIndex," + "Rfa_Tb_TreeNode.DeleteFlag," + "Rfa_Tb_TreeNode.Remark," + "Rfa_Tb_TreeNode.CreateBy," + "Rfa_Tb_TreeNode.CreateDate," + "Rfa_Tb_TreeNode.UpdateBy," + "Rfa_Tb_TreeNode.UpdateDate " + "FROM [Rfa_Tb_TreeNode]";
		DataService ds = new DataService(AppConfiguration.ConnectionString);
		return ds.oDataSet(strQuery);
	}

	/// <summary>
	/// Maps the row of the held record's Id, or, when none is held, the first row the server
	/// returns. If no row is found, the held record is set to null and null is returned, and the
	/// next call creates a new one.
	/// </summary>
	public BRAVETIX.RfaStore.DAC.Rfa_Tb_TreeNodeData GetRfa_Tb_TreeNodeData()
	{
		string strQuery = "";
		strQuery = "SELECT " + "Rfa_Tb_TreeNode.Id," + "Rfa_Tb_TreeNode.RootId," + "Rfa_Tb_TreeNode.Name," + "Rfa_Tb_TreeNode.ParentId," + "Rfa_Tb_TreeNode.RoadPath," + "Rfa_Tb_TreeNode.OrderIndex," + "Rfa_Tb_TreeNode.DeleteFlag," + "Rfa_Tb_TreeNode.Remark," + "Rfa_Tb_TreeNode.CreateBy," + "Rfa_Tb_TreeNode.CreateDate," + "Rfa_Tb_TreeNode.UpdateBy," + "Rfa_Tb_TreeNode.UpdateDate " + "FROM [Rfa_Tb_TreeNode]";
		SqlParameter[] keys = new SqlParameter[0];
		if (rfa_Tb_TreeNodeData!=null)
		{
			strQuery += " WHERE Id=@Id";
			// The key parameter's type is taken from the int Id. Without a held record, the query
			// reads every row and only the first is mapped.
			keys = new SqlParameter[] { new SqlParameter("@Id", rfa_Tb_TreeNodeData.Id) };
		}
		DataService ds = new DataService(AppConfiguration.ConnectionString);
		using (DataSet dataSetResult = ds.oDataSet(strQuery, keys))
		{
			if (rfa_Tb_TreeNodeData==null) rfa_Tb_TreeNodeData=new BRAVETIX.RfaStore.DAC.Rfa_Tb_TreeNodeData();
			if (dataSetResult.Tables[0].Rows.Count>0)
			{
				// Int columns go through ToString and int.Parse, so a NULL in Id, RootId,
				// ParentId, OrderIndex or DeleteFlag throws FormatException, while NULL text
				// columns become empty strings.
				rfa_Tb_TreeNodeData.Id= int.Parse(dataSetResult.Tables[0].Rows[0]["Id"].ToString());
				rfa_Tb_TreeNodeData.RootId= int.Parse(dataSetResult.Tables[0].Rows[0]["RootId"].ToString());
				rfa_Tb_TreeNodeData.Name=(dataSetResult.Tables[0].Rows[0]["Name"].ToString());
				rfa_Tb_TreeNodeData.ParentId= int.Parse(dataSetResult.Tables[0].Rows[0]["ParentId"].ToString());
				rfa_Tb_TreeNodeData.RoadPath=(dataSetResult.Tables[0].Rows[0]["RoadPath"].ToString());
				rfa_Tb_TreeNodeData.OrderIndex= int.Parse(dataSetResult.Tables[0].Rows[0]["OrderIndex"].ToString());
				rfa_Tb_TreeNodeData.DeleteFlag= int.Parse(dataSetResult.Tables[0].Rows[0]["DeleteFlag"].ToString());
				rfa_Tb_TreeNodeData.Remark=(dataSetResult.Tables[0].Rows[0]["Remark"].ToString());
				rfa_Tb_TreeNodeData.CreateBy=(dataSetResult.Tables[0].Rows[0]["CreateBy"].ToString());
				// Dates are stored as their ToString text, formatted by the current culture.
				rfa_Tb_TreeNodeData.CreateDate=(dataSetResult.Tables[0].Rows[0]["CreateDate"].ToString());
				rfa_Tb_TreeNodeData.UpdateBy=(dataSetResult.Tables[0].Rows[0]["UpdateBy"].ToString());
				rfa_Tb_TreeNodeData.UpdateDate=(dataSetResult.Tables[0].Rows[0]["UpdateDate"].ToString());
			}else{
				rfa_Tb_TreeNodeData=null;
			}
		}
		return rfa_Tb_TreeNodeData;
	}

	public bool InsertData()
	{
		bool result= false;
		string strQuery = "";
		DataService ds = new DataService(AppConfiguration.ConnectionString);
		// Id is left out of the column list, so the new row's Id is not taken from the held
		// record.
		strQuery = "INSERT INTO [Rfa_Tb_TreeNode](" + "RootId," + "Name," + "ParentId," + "RoadPath," + "OrderIndex," + "DeleteFlag," + "Remark," + "CreateBy," + "CreateDate," + "UpdateBy," + "UpdateDate) " + "VALUES(" + "@RootId," + "@Name," + "@ParentId," + "@RoadPath," + "@OrderIndex," + "@DeleteFlag," + "@Remark," + "@CreateBy," + "@CreateDate," + "@UpdateBy," + "@UpdateDate)";
		SqlParameter[] parameter = new SqlParameter[] {
			new SqlParameter("@Id", SqlDbType.Int),
			new SqlParameter("@RootId", SqlDbType.Int),
			new SqlParameter("@Name", SqlDbType.NVarChar, 100),
			new SqlParameter("@ParentId", SqlDbType.Int),
			new SqlParameter("@RoadPath", SqlDbType.NVarChar),
			new SqlParameter("@OrderIndex", SqlDbType.Int),
			new SqlParameter("@DeleteFlag", SqlDbType.Int),
			new SqlParameter("@Remark", SqlDbType.NVarChar, 200),
			new SqlParameter("@CreateBy", SqlDbType.NVarChar, 50),
			new SqlParameter("@CreateDate", SqlDbType.DateTime),
			new SqlParameter("@UpdateBy", SqlDbType.NVarChar, 50),
			new SqlParameter("@UpdateDate", SqlDbType.DateTime)
		};
		// Values are set by index, so each line must match the position of its parameter in the
		// array above. A null held record throws here before any SQL runs.
		parameter[0].Value=rfa_Tb_TreeNodeData.Id;
		parameter[1].Value=rfa_Tb_TreeNodeData.RootId;
		parameter[2].Value=rfa_Tb_TreeNodeData.Name;
		parameter[3].Value=rfa_Tb_TreeNodeData.ParentId;
		parameter[4].Value=rfa_Tb_TreeNodeData.RoadPath;
		parameter[5].Value=rfa_Tb_TreeNodeData.OrderIndex;
		parameter[6].Value=rfa_Tb_TreeNodeData.DeleteFlag;
		parameter[7].Value=rfa_Tb_TreeNodeData.Remark;
		parameter[8].Value=rfa_Tb_TreeNodeData.CreateBy;
		parameter[9].Value=rfa_Tb_TreeNodeData.CreateDate;
		parameter[10].Value=rfa_Tb_TreeNodeData.UpdateBy;
		parameter[11].Value=rfa_Tb_TreeNodeData.UpdateDate;
		result=ds.DataSave(strQuery,parameter);
		return result;
	}

	public bool UpdateData()
	{
		bool result= false;
		string strQuery = "";
		DataService ds = new DataService(AppConfiguration.ConnectionString);
		// Id appears only in the WHERE clause, so the row is found by the held record's Id and its
		// key is never changed. All other columns are overwritten, CreateBy and CreateDate
		// included.
		strQuery = "UPDATE [Rfa_Tb_TreeNode] SET " + "RootId=@RootId," + "Name=@Name," + "ParentId=@ParentId," + "RoadPath=@RoadPath," + "OrderIndex=@OrderIndex," + "DeleteFlag=@DeleteFlag," + "Remark=@Remark," + "CreateBy=@CreateBy," + "CreateDate=@CreateDate," + "UpdateBy=@UpdateBy," + "UpdateDate=@UpdateDate " + "WHERE Id=@Id";
		SqlParameter[] parameter = new SqlParameter[] {
			new SqlParameter("@Id", SqlDbType.Int),
			new SqlParameter("@RootId", SqlDbType.Int),
			new SqlParameter("@Name", SqlDbType.NVarChar, 100),
			new SqlParameter("@ParentId", SqlDbType.Int),
			new SqlParameter("@RoadPath", SqlDbType.NVarChar),
			new SqlParameter("@OrderIndex", SqlDbType.Int),
			new SqlParameter("@DeleteFlag", SqlDbType.Int),
			new SqlParameter("@Remark", SqlDbType.NVarChar, 200),
			new SqlParameter("@CreateBy", SqlDbType.NVarChar, 50),
			new SqlParameter("@CreateDate", SqlDbType.DateTime),
			new SqlParameter("@UpdateBy", SqlDbType.NVarChar, 50),
			new SqlParameter("@UpdateDate", SqlDbType.DateTime)
		};
		parameter[0].Value=rfa_Tb_TreeNodeData.Id;
		parameter[1].Value=rfa_Tb_TreeNodeData.RootId;
		parameter[2].Value=rfa_Tb_TreeNodeData.Name;
		parameter[3].Value=rfa_Tb_TreeNodeData.ParentId;
		parameter[4].Value=rfa_Tb_TreeNodeData.RoadPath;
		parameter[5].Value=rfa_Tb_TreeNodeData.OrderIndex;
		parameter[6].Value=rfa_Tb_TreeNodeData.DeleteFlag;
		parameter[7].Value=rfa_Tb_TreeNodeData.Remark;
		parameter[8].Value=rfa_Tb_TreeNodeData.CreateBy;
		parameter[9].Value=rfa_Tb_TreeNodeData.CreateDate;
		parameter[10].Value=rfa_Tb_TreeNodeData.UpdateBy;
		parameter[11].Value=rfa_Tb_TreeNodeData.UpdateDate;
		result=ds.DataSave(strQuery,parameter);
		return result;
	}

	public bool DeleteData(int id)
	{
		bool result= false;
		string strQuery = "";
		DataService ds = new DataService(AppConfiguration.ConnectionString);
		// The int Id is written into the SQL text as digits, and the DataSave overload without
		// parameters runs it.
		strQuery = "DELETE FROM [Rfa_Tb_TreeNode] WHERE Id=" +id.ToString();
		result=ds.DataSave(strQuery);
		return result;
	}

	public bool DeleteMulData()
	{
		bool result= false;
		string strQuery = "";
		DataService ds = new DataService(AppConfiguration.ConnectionString);
		// A null or empty MulId, or one holding only commas, yields no entries and returns false
		// before any SQL runs.
		string[] ids = (mulId ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		if (ids.Length==0) return result;
		SqlParameter[] parameter = new SqlParameter[ids.Length];
		string names = "";
		for (int i=0; i<ids.Length; i++)
		{
			// Entries are trimmed of spaces, then of single quotes, and bound as string
			// parameters, which SQL Server converts to int for the comparison. Example: MulId
			// "'3', 7" gives @Id0 = 3 and @Id1 = 7, and the statement DELETE FROM
			// [Rfa_Tb_TreeNode] WHERE Id in (@Id0,@Id1).
			parameter[i]=new SqlParameter("@Id"+i.ToString(), ids[i].Trim().Trim('\''));
			names += (i>0 ? "," : "") + parameter[i].ParameterName;
		}
		strQuery = "DELETE FROM [Rfa_Tb_TreeNode] WHERE Id in (" +names+ ")";
		result=ds.DataSave(strQuery,parameter);
		return result;
	}
}
}
