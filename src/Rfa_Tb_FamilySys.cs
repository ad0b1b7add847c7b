/*
 * Reads and writes rows of the Rfa_Tb_Family table through DataService, moving values between
 * result rows or SQL parameters and one held Rfa_Tb_FamilyData object. The caller sets that
 * object, or leaves it null, before calling GetRfa_Tb_FamilyData. That method fills the object in
 * place from the first returned row, while InsertData and UpdateData send its 21 fields as
 * parameters. Deletion takes either one ID argument or the comma-separated list set through MulId
 * beforehand. Each query method builds its own DataService from AppConfiguration.ConnectionString,
 * so the held object and the ID list are the only state carried between calls.
 */
namespace BRAVETIX.RfaStore.Biz
{
using System;
using System.Data;
using System.Data.SqlClient;
using BRAVETIX.DataAccess;
using BRAVETIX.RfaStore.DAC;

public class Rfa_Tb_FamilySys
{
	/// <summary>
	/// Comma-separated list of IDs for DeleteMulData. It is set only through MulId and kept across
	/// calls until replaced.
	/// </summary>
	private string mulId;
	private int pageIndex = 1;
	private int recordCount;
	private int pageCount;
	/// <summary>
	/// The one record the read and write methods work on. GetRfa_Tb_FamilyData fills it or sets it
	/// to null, and InsertData and UpdateData read every field from it.
	/// </summary>
	private BRAVETIX.RfaStore.DAC.Rfa_Tb_FamilyData rfa_Tb_FamilyData;
	public Rfa_Tb_FamilySys()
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

	public BRAVETIX.RfaStore.DAC.Rfa_Tb_FamilyData Rfa_Tb_FamilyData
	{
		get {  return rfa_Tb_FamilyData; }
		set {  rfa_Tb_FamilyData=value; }
	}

	/// <summary>
	/// Returns every row of the table with no filter on DeleteFlag or any other column and no ORDER
	/// BY, so row order is whatever the server returns.
	/// </summary>
	public DataSet GetRfa_Tb_FamilyDs()
	{
		string strQuery = "";
		strQuery = "SELECT " + "Rfa_Tb_Family.ID," + "Rfa_Tb_Family.FamilyName," + "Rfa_Tb_Family.FileName," + "Rfa_Tb_Family.FamilyFile," + "Rfa_Tb_Family.UniqueId," + "Rfa_Tb_Family.Pic3d," + "Rfa_Tb_Family.Pic2d," + "Rfa_Tb_Family.Pic2dv," + "Rfa_Tb_Family.CanAddFamType," + "Rfa_Tb_Family.CustomName," + "Rfa_Tb_Family.Manufacturer," + "Rfa_Tb_Family.Voltage," + "Rfa_Tb_Family.CategoryName," + "Rfa_Tb_Family.CategoryId," + "Rfa_Tb_Family.DeleteFlag," + "Rfa_Tb_Family.TreeNodeId," + "Rfa_Tb_Family.Remark," + "Rfa_Tb_Family.CreateBy," + "Rfa_Tb_Family.CreateDate," + "Rfa_Tb_Family.UpdateBy," + "Rfa_Tb_Family.UpdateDate " + "FROM [Rfa_Tb_Family]";
		DataService ds = new DataService(AppConfiguration.ConnectionString);
		return ds.oDataSet(strQuery);
	}

	/// <summary>
	/// Maps the row of the held object's ID, or, when none is held, the first row returned.
	/// Returns null when no row is found.
	/// </summary>
	public BRAVETIX.RfaStore.DAC.Rfa_Tb_FamilyData GetRfa_Tb_FamilyData()
	{
		string strQuery = "";
		strQuery = "SELECT " + "Rfa_Tb_Family.ID," + "Rfa_Tb_Family.FamilyName," + "Rfa_Tb_Family.FileName," + "Rfa_Tb_Family.FamilyFile," + "Rfa_Tb_Family.UniqueId," + "Rfa_Tb_Family.Pic3d," + "Rfa_Tb_Family.Pic2d," + "Rfa_Tb_Family.Pic2dv," + "Rfa_Tb_Family.CanAddFamType," + "Rfa_Tb_Family.CustomName," + "Rfa_Tb_Family.Manufacturer," + "Rfa_Tb_Family.Voltage," + "Rfa_Tb_Family.CategoryName," + "Rfa_Tb_Family.CategoryId," + "Rfa_Tb_Family.DeleteFlag," + "Rfa_Tb_Family.TreeNodeId," + "Rfa_Tb_Family.Remark," + "Rfa_Tb_Family.CreateBy," + "Rfa_Tb_Family.CreateDate," + "Rfa_Tb_Family.UpdateBy," + "Rfa_Tb_Family.UpdateDate " + "FROM [Rfa_Tb_Family]";
		// An empty key array lets the same oDataSet call serve both the filtered and the
		// unfiltered query. With a held object, the ID parameter takes its type from the Guid
		// value. With none, the query reads the whole table and only its first row is mapped
		// below.
		SqlParameter[] keys = new SqlParameter[0];
		if (rfa_Tb_FamilyData!=null)
		{
			strQuery += " WHERE ID=@ID";
			keys = new SqlParameter[] { new SqlParameter("@ID", rfa_Tb_FamilyData.ID) };
		}
		DataService ds = new DataService(AppConfiguration.ConnectionString);
		using (DataSet dataSetResult = ds.oDataSet(strQuery, keys))
		{
			// A fresh object is made only when none is held, so the mapping has a target. If no
			// row comes back, it is dropped again below.
			if (rfa_Tb_FamilyData==null) rfa_Tb_FamilyData=new BRAVETIX.RfaStore.DAC.Rfa_Tb_FamilyData();
			if (dataSetResult.Tables[0].Rows.Count>0)
			{
				// Each value is read as text and parsed back, so the ID round-trips through
				// Guid.Parse. A NULL in ID or in any int column yields empty text, and the parse
				// then throws FormatException.
				rfa_Tb_FamilyData.ID=Guid.Parse(dataSetResult.Tables[0].Rows[0]["ID"].ToString());
				rfa_Tb_FamilyData.FamilyName=(dataSetResult.Tables[0].Rows[0]["FamilyName"].ToString());
				rfa_Tb_FamilyData.FileName=(dataSetResult.Tables[0].Rows[0]["FileName"].ToString());
				// Binary columns use "as byte[]", which gives null for a NULL column instead of
				// throwing.
				rfa_Tb_FamilyData.FamilyFile=(dataSetResult.Tables[0].Rows[0]["FamilyFile"] as byte[]);
				rfa_Tb_FamilyData.UniqueId=(dataSetResult.Tables[0].Rows[0]["UniqueId"].ToString());
				rfa_Tb_FamilyData.Pic3d=(dataSetResult.Tables[0].Rows[0]["Pic3d"] as byte[]);
				rfa_Tb_FamilyData.Pic2d=(dataSetResult.Tables[0].Rows[0]["Pic2d"] as byte[]);
				rfa_Tb_FamilyData.Pic2dv=(dataSetResult.Tables[0].Rows[0]["Pic2dv"] as byte[]);
				rfa_Tb_FamilyData.CanAddFamType= int.Parse(dataSetResult.Tables[0].Rows[0]["CanAddFamType"].ToString());
				rfa_Tb_FamilyData.CustomName=(dataSetResult.Tables[0].Rows[0]["CustomName"].ToString());
				rfa_Tb_FamilyData.Manufacturer=(dataSetResult.Tables[0].Rows[0]["Manufacturer"].ToString());
				rfa_Tb_FamilyData.Voltage=(dataSetResult.Tables[0].Rows[0]["Voltage"].ToString());
				rfa_Tb_FamilyData.CategoryName=(dataSetResult.Tables[0].Rows[0]["CategoryName"].ToString());
				rfa_Tb_FamilyData.CategoryId= int.Parse(dataSetResult.Tables[0].Rows[0]["CategoryId"].ToString());
				rfa_Tb_FamilyData.DeleteFlag= int.Parse(dataSetResult.Tables[0].Rows[0]["DeleteFlag"].ToString());
				rfa_Tb_FamilyData.TreeNodeId= int.Parse(dataSetResult.Tables[0].Rows[0]["TreeNodeId"].ToString());
				rfa_Tb_FamilyData.Remark=(dataSetResult.Tables[0].Rows[0]["Remark"].ToString());
				rfa_Tb_FamilyData.CreateBy=(dataSetResult.Tables[0].Rows[0]["CreateBy"].ToString());
				// Date columns are kept as the DateTime's ToString text, whose format follows the
				// current culture.
				rfa_Tb_FamilyData.CreateDate=(dataSetResult.Tables[0].Rows[0]["CreateDate"].ToString());
				rfa_Tb_FamilyData.UpdateBy=(dataSetResult.Tables[0].Rows[0]["UpdateBy"].ToString());
				rfa_Tb_FamilyData.UpdateDate=(dataSetResult.Tables[0].Rows[0]["UpdateDate"].ToString());
			}else{
				// The held object is discarded even when the caller supplied it, so a later
				// InsertData or UpdateData on this instance needs a new object set first.
				rfa_Tb_FamilyData=null;
			}
		}
		return rfa_Tb_FamilyData;
	}

	public bool InsertData()
	{
		bool result= false;
		string strQuery = "";
		DataService ds = new DataService(AppConfiguration.ConnectionString);
		// The column list and the VALUES list are in the same order, and SqlClient binds the
		// values by parameter name, not by position in the array.
		strQuery = "INSERT INTO [Rfa_Tb_Family](" + "ID," + "FamilyName," + "FileName," + "FamilyFile," + "UniqueId," + "Pic3d," + "Pic2d," + "Pic2dv," + "CanAddFamType," + "CustomName," + "Manufacturer," + "Voltage," + "CategoryName," + "CategoryId," + "DeleteFlag," + "TreeNodeId," + "Remark," + "CreateBy," + "CreateDate," + "UpdateBy," + "UpdateDate) " + "VALUES(" + "@ID," + "@FamilyName," + "@FileName," + "@FamilyFile," + "@UniqueId," + "@Pic3d," + "@Pic2d," + "@Pic2dv," + "@CanAddFamType," + "@CustomName," + "@Manufacturer," + "@Voltage," + "@CategoryName," + "@CategoryId," + "@DeleteFlag," + "@TreeNodeId," + "@Remark," + "@CreateBy," + "@CreateDate," + "@UpdateBy," + "@UpdateDate)";
		SqlParameter[] parameter = new SqlParameter[] {
			new SqlParameter("@ID", SqlDbType.UniqueIdentifier),
			new SqlParameter("@FamilyName", SqlDbType.NVarChar, 100),
			new SqlParameter("@FileName", SqlDbType.NVarChar, 100),
			new SqlParameter("@FamilyFile", SqlDbType.VarBinary),
			new SqlParameter("@UniqueId", SqlDbType.NVarChar, 50),
			new SqlParameter("@Pic3d", SqlDbType.VarBinary),
			new SqlParameter("@Pic2d", SqlDbType.VarBinary),
			new SqlParameter("@Pic2dv", SqlDbType.VarBinary),
			new SqlParameter("@CanAddFamType", SqlDbType.Int),
			new SqlParameter("@CustomName", SqlDbType.NVarChar, 100),
			new SqlParameter("@Manufacturer", SqlDbType.NVarChar, 100),
			new SqlParameter("@Voltage", SqlDbType.NVarChar, 100),
			new SqlParameter("@CategoryName", SqlDbType.NVarChar, 100),
			new SqlParameter("@CategoryId", SqlDbType.Int),
			new SqlParameter("@DeleteFlag", SqlDbType.Int),
			new SqlParameter("@TreeNodeId", SqlDbType.Int),
			new SqlParameter("@Remark", SqlDbType.NVarChar, 200),
			new SqlParameter("@CreateBy", SqlDbType.NVarChar, 50),
			new SqlParameter("@CreateDate", SqlDbType.DateTime),
			new SqlParameter("@UpdateBy", SqlDbType.NVarChar, 50),
			new SqlParameter("@UpdateDate", SqlDbType.DateTime)
		};
		// Values are assigned by array index, so these lines must follow the order of the
		// declarations above. The held object must be set, because when it is null the first
		// assignment throws NullReferenceException before any SQL runs. A property left null gives
		// its parameter a null Value, which SqlClient treats as not supplied rather than as SQL
		// NULL.
		parameter[0].Value=rfa_Tb_FamilyData.ID;
		parameter[1].Value=rfa_Tb_FamilyData.FamilyName;
		parameter[2].Value=rfa_Tb_FamilyData.FileName;
		parameter[3].Value=rfa_Tb_FamilyData.FamilyFile;
		parameter[4].Value=rfa_Tb_FamilyData.UniqueId;
		parameter[5].Value=rfa_Tb_FamilyData.Pic3d;
		parameter[6].Value=rfa_Tb_FamilyData.Pic2d;
		parameter[7].Value=rfa_Tb_FamilyData.Pic2dv;
		parameter[8].Value=rfa_Tb_FamilyData.CanAddFamType;
		parameter[9].Value=rfa_Tb_FamilyData.CustomName;
		parameter[10].Value=rfa_Tb_FamilyData.Manufacturer;
		parameter[11].Value=rfa_Tb_FamilyData.Voltage;
		parameter[12].Value=rfa_Tb_FamilyData.CategoryName;
		parameter[13].Value=rfa_Tb_FamilyData.CategoryId;
		parameter[14].Value=rfa_Tb_FamilyData.DeleteFlag;
		parameter[15].Value=rfa_Tb_FamilyData.TreeNodeId;
		parameter[16].Value=rfa_Tb_FamilyData.Remark;
		parameter[17].Value=rfa_Tb_FamilyData.CreateBy;
		parameter[18].Value=rfa_Tb_FamilyData.CreateDate;
		parameter[19].Value=rfa_Tb_FamilyData.UpdateBy;
		parameter[20].Value=rfa_Tb_FamilyData.UpdateDate;
		// The result is whatever DataService.DataSave reports for the statement.
		result=ds.DataSave(strQuery,parameter);
		return result;
	}

	public bool UpdateData()
	{
		bool result= false;
		string strQuery = "";
		DataService ds = new DataService(AppConfiguration.ConnectionString);
		// ID is both set and matched in the WHERE clause with the same @ID value, so the key stays
		// unchanged and the row updated is the one whose ID the held object carries. Every other
		// column is overwritten, CreateBy and CreateDate included.
		strQuery = "UPDATE [Rfa_Tb_Family] SET " + "ID=@ID," + "FamilyName=@FamilyName," + "FileName=@FileName," + "FamilyFile=@FamilyFile," + "UniqueId=@UniqueId," + "Pic3d=@Pic3d," + "Pic2d=@Pic2d," + "Pic2dv=@Pic2dv," + "CanAddFamType=@CanAddFamType," + "CustomName=@CustomName," + "Manufacturer=@Manufacturer," + "Voltage=@Voltage," + "CategoryName=@CategoryName," + "CategoryId=@CategoryId," + "DeleteFlag=@DeleteFlag," + "TreeNodeId=@TreeNodeId," + "Remark=@Remark," + "CreateBy=@CreateBy," + "CreateDate=@CreateDate," + "UpdateBy=@UpdateBy," + "UpdateDate=@UpdateDate " + "WHERE ID=@ID";
		SqlParameter[] parameter = new SqlParameter[] {
			new SqlParameter("@ID", SqlDbType.UniqueIdentifier),
			new SqlParameter("@FamilyName", SqlDbType.NVarChar, 100),
			new SqlParameter("@FileName", SqlDbType.NVarChar, 100),
			new SqlParameter("@FamilyFile", SqlDbType.VarBinary),
			new SqlParameter("@UniqueId", SqlDbType.NVarChar, 50),
			new SqlParameter("@Pic3d", SqlDbType.VarBinary),
			new SqlParameter("@Pic2d", SqlDbType.VarBinary),
			new SqlParameter("@Pic2dv", SqlDbType.VarBinary),
			new SqlParameter("@CanAddFamType", SqlDbType.Int),
			new SqlParameter("@CustomName", SqlDbType.NVarChar, 100),
			new SqlParameter("@Manufacturer", SqlDbType.NVarChar, 100),
			new SqlParameter("@Voltage", SqlDbType.NVarChar, 100),
			new SqlParameter("@CategoryName", SqlDbType.NVarChar, 100),
			new SqlParameter("@CategoryId", SqlDbType.Int),
			new SqlParameter("@DeleteFlag", SqlDbType.Int),
			new SqlParameter("@TreeNodeId", SqlDbType.Int),
			new SqlParameter("@Remark", SqlDbType.NVarChar, 200),
			new SqlParameter("@CreateBy", SqlDbType.NVarChar, 50),
			new SqlParameter("@CreateDate", SqlDbType.DateTime),
			new SqlParameter("@UpdateBy", SqlDbType.NVarChar, 50),
			new SqlParameter("@UpdateDate", SqlDbType.DateTime)
		};
		parameter[0].Value=rfa_Tb_FamilyData.ID;
		parameter[1].Value=rfa_Tb_FamilyData.FamilyName;
		parameter[2].Value=rfa_Tb_FamilyData.FileName;
		parameter[3].Value=rfa_Tb_FamilyData.FamilyFile;
		parameter[4].Value=rfa_Tb_FamilyData.UniqueId;
		parameter[5].Value=rfa_Tb_FamilyData.Pic3d;
		parameter[6].Value=rfa_Tb_FamilyData.Pic2d;
		parameter[7].Value=rfa_Tb_FamilyData.Pic2dv;
		parameter[8].Value=rfa_Tb_FamilyData.CanAddFamType;
		parameter[9].Value=rfa_Tb_FamilyData.CustomName;
		parameter[10].Value=rfa_Tb_FamilyData.Manufacturer;
		parameter[11].Value=rfa_Tb_FamilyData.Voltage;
		parameter[12].Value=rfa_Tb_FamilyData.CategoryName;
		parameter[13].Value=rfa_Tb_FamilyData.CategoryId;
		parameter[14].Value=rfa_Tb_FamilyData.DeleteFlag;
		parameter[15].Value=rfa_Tb_FamilyData.TreeNodeId;
		parameter[16].Value=rfa_Tb_FamilyData.Remark;
		parameter[17].Value=rfa_Tb_FamilyData.CreateBy;
		parameter[18].Value=rfa_Tb_FamilyData.CreateDate;
		parameter[19].Value=rfa_Tb_FamilyData.UpdateBy;
		parameter[20].Value=rfa_Tb_FamilyData.UpdateDate;
		result=ds.DataSave(strQuery,parameter);
		return result;
	}

	public bool DeleteData(Guid iD)
	{
		bool result= false;
		string strQuery = "";
		DataService ds = new DataService(AppConfiguration.ConnectionString);
		strQuery = "DELETE FROM [Rfa_Tb_Family] WHERE ID=@ID";
		// The GUID is sent as a typed UniqueIdentifier parameter, so only rows with exactly that
		// ID are affected.
		result=ds.DataSave(strQuery,new SqlParameter[] { new SqlParameter("@ID", SqlDbType.UniqueIdentifier) { Value = iD } });
		return result;
	}

	public bool DeleteMulData()
	{
		bool result= false;
		string strQuery = "";
		DataService ds = new DataService(AppConfiguration.ConnectionString);
		// A null MulId is treated as empty and empty entries are dropped, so null or ",," gives no
		// IDs and the method returns false without touching the database.
		string[] ids = (mulId ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		if (ids.Length==0) return result;
		SqlParameter[] parameter = new SqlParameter[ids.Length];
		string names = "";
		for (int i=0; i<ids.Length; i++)
		{
			// Each entry is trimmed of spaces, then of single quotes, and bound as its own string
			// parameter, which SQL Server converts to uniqueidentifier for the comparison. An
			// entry that is not GUID text makes that conversion fail on the server. Example: MulId
			// "'g1', g2", with g1 and g2 as GUID texts, gives @ID0 = g1 and @ID1 = g2.
			parameter[i]=new SqlParameter("@ID"+i.ToString(), ids[i].Trim().Trim('\''));
			names += (i>0 ? "," : "") + parameter[i].ParameterName;
		}
		// With two entries the statement reads DELETE FROM [Rfa_Tb_Family] WHERE ID in
		// (@ID0,@ID1), so all listed rows are removed in one statement.
		strQuery = "DELETE FROM [Rfa_Tb_Family] WHERE ID in (" +names+ ")";
		result=ds.DataSave(strQuery,parameter);
		return result;
	}
}
}
