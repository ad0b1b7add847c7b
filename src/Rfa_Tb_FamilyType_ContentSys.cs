/*
 * Reads and writes rows of the Rfa_Tb_FamilyType_Content table through DataService, opening a new
 * one on AppConfiguration.ConnectionString in every method. A caller first sets the held record,
 * or MulId for batch deletes, then calls a read, insert, update or delete. The read copies a row
 * into that same held record. Insert and update send its fields as typed SQL parameters. The batch
 * delete turns the MulId list into one parameter per id.
 */
using System;
using System.Data;
using BRAVETIX.DataAccess;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Data.Entity;
using BRAVETIX.RfaStore.DAC;
namespace BRAVETIX.RfaStore.Biz
{
	/// <summary>
	/// The held record and the id list are instance state shared by all methods, so calls on one
	/// instance see each other's changes to them.
	/// </summary>
	public class Rfa_Tb_FamilyType_ContentSys 
	{

		/// <summary>
		/// Comma-separated list of integer ids, read only by DeleteMulData; entries may carry
		/// spaces or single quotes.
		/// </summary>
		private string mulId;
		private int pageIndex=1;
		private int recordCount;
		private int pageCount;
		/// <summary>
		/// The record that the read fills and that insert and update send; the read may replace it
		/// with a new object or with null.
		/// </summary>
		private BRAVETIX.RfaStore.DAC.Rfa_Tb_FamilyType_ContentData rfa_Tb_FamilyType_ContentData;

		public Rfa_Tb_FamilyType_ContentSys()
		{
		}
		
        /// <summary>
        /// Write-only; the text is parsed only when DeleteMulData runs, so bad entries show up
        /// there as skipped ids, not here.
        /// </summary>
        public String MulId
		{
			set{mulId = value;}
		}
        public int PageIndex
		{
			set{pageIndex = value;}
		}

		public int RecordCount
		{
			get{return recordCount;}
		}

		public int PageCount
		{
			get{return pageCount;}
		}

		
		/// <summary>
		/// Setting this before a read selects by its Id; insert and update read its fields
		/// directly, so it must be non-null when they are called.
		/// </summary>
		public BRAVETIX.RfaStore.DAC.Rfa_Tb_FamilyType_ContentData Rfa_Tb_FamilyType_ContentData
		{
			get{return rfa_Tb_FamilyType_ContentData;}
			set{rfa_Tb_FamilyType_ContentData = value;}
		}


		/// <summary>
		/// Returns every row and all eleven columns, with no filter or paging, so the result grows
		/// with the table.
		/// </summary>
		public DataSet GetRfa_Tb_FamilyType_ContentDs()
		{
			string sql = "";
			sql = "SELECT Rfa_Tb_FamilyType_Content.Id,Rfa_Tb_FamilyType_Content.FamilyId,Rfa_Tb_FamilyType_Content.FamilyTypeId,Rfa_Tb_FamilyType_Content.Pic2d,Rfa_Tb_FamilyType_Content.Pic3d,Rfa_Tb_FamilyType_Content.Pic2dv,Rfa_Tb_FamilyType_Content.Remark,Rfa_Tb_FamilyType_Content.CreateBy,Rfa_Tb_FamilyType_Content.CreateDate,Rfa_Tb_FamilyType_Content.UpdateBy,Rfa_Tb_FamilyType_Content.UpdateDate FROM [Rfa_Tb_FamilyType_Content]";
			DataService ds=new DataService(AppConfiguration.ConnectionString);
			return ds.oDataSet(sql);
		}

		/// <summary>
		/// Copies the row of the held record's Id, or, when none is held, the first row the server
		/// returns.
		/// </summary>
		public BRAVETIX.RfaStore.DAC.Rfa_Tb_FamilyType_ContentData GetRfa_Tb_FamilyType_ContentData()
		{
		 	string sql="";
			sql = "SELECT Rfa_Tb_FamilyType_Content.Id,Rfa_Tb_FamilyType_Content.FamilyId,Rfa_Tb_FamilyType_Content.FamilyTypeId,Rfa_Tb_FamilyType_Content.Pic2d,Rfa_Tb_FamilyType_Content.Pic3d,Rfa_Tb_FamilyType_Content.Pic2dv,Rfa_Tb_FamilyType_Content.Remark,Rfa_Tb_FamilyType_Content.CreateBy,Rfa_Tb_FamilyType_Content.CreateDate,Rfa_Tb_FamilyType_Content.UpdateBy,Rfa_Tb_FamilyType_Content.UpdateDate FROM [Rfa_Tb_FamilyType_Content]";
			SqlParameter[] keys=new SqlParameter[0];
			if(rfa_Tb_FamilyType_ContentData!=null)
			{
				sql+=" WHERE Id=@Id";
				keys=new SqlParameter[]{new SqlParameter("@Id",rfa_Tb_FamilyType_ContentData.Id)};
			}
			DataService ds=new DataService(AppConfiguration.ConnectionString);
			using(DataSet dataSet=ds.oDataSet(sql,keys))
			{
				// Only a null held record is replaced by a new object; a held record is
				// overwritten in place, so the caller's reference sees the new values.
				if(rfa_Tb_FamilyType_ContentData==null)
				{
					rfa_Tb_FamilyType_ContentData=new BRAVETIX.RfaStore.DAC.Rfa_Tb_FamilyType_ContentData();
				}
				// Only the first row is copied, even when the unfiltered query returns many.
				if(dataSet.Tables[0].Rows.Count>0)
				{
					// The integer and Guid columns go through ToString and Parse, so a DBNull in
					// them becomes an empty string and the parse throws; the byte[] casts below
					// give null for DBNull instead.
					rfa_Tb_FamilyType_ContentData.Id= int.Parse(dataSet.Tables[0].Rows[0]["Id"].ToString());
					rfa_Tb_FamilyType_ContentData.FamilyId= Guid.Parse(dataSet.Tables[0].Rows[0]["FamilyId"].ToString());
					rfa_Tb_FamilyType_ContentData.FamilyTypeId= Guid.Parse(dataSet.Tables[0].Rows[0]["FamilyTypeId"].ToString());
					rfa_Tb_FamilyType_ContentData.Pic2d= dataSet.Tables[0].Rows[0]["Pic2d"] as byte[];
					rfa_Tb_FamilyType_ContentData.Pic3d= dataSet.Tables[0].Rows[0]["Pic3d"] as byte[];
					rfa_Tb_FamilyType_ContentData.Pic2dv= dataSet.Tables[0].Rows[0]["Pic2dv"] as byte[];
					rfa_Tb_FamilyType_ContentData.Remark= dataSet.Tables[0].Rows[0]["Remark"].ToString();
					rfa_Tb_FamilyType_ContentData.CreateBy= dataSet.Tables[0].Rows[0]["CreateBy"].ToString();
					// Dates are kept as the text DateTime.ToString gives under the current
					// culture, not as DateTime values.
					rfa_Tb_FamilyType_ContentData.CreateDate= dataSet.Tables[0].Rows[0]["CreateDate"].ToString();
					rfa_Tb_FamilyType_ContentData.UpdateBy= dataSet.Tables[0].Rows[0]["UpdateBy"].ToString();
					rfa_Tb_FamilyType_ContentData.UpdateDate= dataSet.Tables[0].Rows[0]["UpdateDate"].ToString();

				}
				else
				{
					// No match clears the held record, so null is returned, and the next read made
					// without setting a record runs the unfiltered query.
					rfa_Tb_FamilyType_ContentData=null;
				}
			}
			return rfa_Tb_FamilyType_ContentData;
		}

		/// <summary>
		/// Sends the held record's fields as typed parameters; the column list leaves out Id, so
		/// the new row's Id is not taken from the record. Returns whatever DataSave reports.
		/// </summary>
		public bool InsertData()
		{
			bool success=false;
			string sql="";
			DataService ds=new DataService(AppConfiguration.ConnectionString);
			sql = "INSERT INTO [Rfa_Tb_FamilyType_Content](FamilyId,FamilyTypeId,Pic2d,Pic3d,Pic2dv,Remark,CreateBy,CreateDate,UpdateBy,UpdateDate) VALUES(@FamilyId,@FamilyTypeId,@Pic2d,@Pic3d,@Pic2dv,@Remark,@CreateBy,@CreateDate,@UpdateBy,@UpdateDate)";
			// Each parameter's place in this array is the index used in the assignments below, so
			// a new column means changing both together.
			SqlParameter[] parameters=new SqlParameter[]{new SqlParameter("@Id",SqlDbType.Int),new SqlParameter("@FamilyId",SqlDbType.UniqueIdentifier),new SqlParameter("@FamilyTypeId",SqlDbType.UniqueIdentifier),new SqlParameter("@Pic2d",SqlDbType.VarBinary),new SqlParameter("@Pic3d",SqlDbType.VarBinary),new SqlParameter("@Pic2dv",SqlDbType.VarBinary),new SqlParameter("@Remark",SqlDbType.NVarChar,200),new SqlParameter("@CreateBy",SqlDbType.NVarChar,50),new SqlParameter("@CreateDate",SqlDbType.DateTime),new SqlParameter("@UpdateBy",SqlDbType.NVarChar,50),new SqlParameter("@UpdateDate",SqlDbType.DateTime)};
			parameters[0].Value=rfa_Tb_FamilyType_ContentData.Id;
			parameters[1].Value=rfa_Tb_FamilyType_ContentData.FamilyId;
			parameters[2].Value=rfa_Tb_FamilyType_ContentData.FamilyTypeId;
			parameters[3].Value=rfa_Tb_FamilyType_ContentData.Pic2d;
			parameters[4].Value=rfa_Tb_FamilyType_ContentData.Pic3d;
			parameters[5].Value=rfa_Tb_FamilyType_ContentData.Pic2dv;
			parameters[6].Value=rfa_Tb_FamilyType_ContentData.Remark;
			parameters[7].Value=rfa_Tb_FamilyType_ContentData.CreateBy;
			parameters[8].Value=rfa_Tb_FamilyType_ContentData.CreateDate;
			parameters[9].Value=rfa_Tb_FamilyType_ContentData.UpdateBy;
			parameters[10].Value=rfa_Tb_FamilyType_ContentData.UpdateDate;
			success=ds.DataSave(sql,parameters);
			return success;
		}

		/// <summary>
		/// Overwrites every non-key column of the row whose Id matches the held record, including
		/// the create fields, so those must be carried over from an earlier read to be kept.
		/// </summary>
		public bool UpdateData()
		{
	 	  bool success=false;
		  string sql="";
		  DataService ds=new DataService(AppConfiguration.ConnectionString);
		  sql = "UPDATE [Rfa_Tb_FamilyType_Content] SET FamilyId=@FamilyId,FamilyTypeId=@FamilyTypeId,Pic2d=@Pic2d,Pic3d=@Pic3d,Pic2dv=@Pic2dv,Remark=@Remark,CreateBy=@CreateBy,CreateDate=@CreateDate,UpdateBy=@UpdateBy,UpdateDate=@UpdateDate WHERE Id=@Id";
		  SqlParameter[] parameters=new SqlParameter[]{new SqlParameter("@Id",SqlDbType.Int),new SqlParameter("@FamilyId",SqlDbType.UniqueIdentifier),new SqlParameter("@FamilyTypeId",SqlDbType.UniqueIdentifier),new SqlParameter("@Pic2d",SqlDbType.VarBinary),new SqlParameter("@Pic3d",SqlDbType.VarBinary),new SqlParameter("@Pic2dv",SqlDbType.VarBinary),new SqlParameter("@Remark",SqlDbType.NVarChar,200),new SqlParameter("@CreateBy",SqlDbType.NVarChar,50),new SqlParameter("@CreateDate",SqlDbType.DateTime),new SqlParameter("@UpdateBy",SqlDbType.NVarChar,50),new SqlParameter("@UpdateDate",SqlDbType.DateTime)};
		  parameters[0].Value=rfa_Tb_FamilyType_ContentData.Id;
				parameters[1].Value=rfa_Tb_FamilyType_ContentData.FamilyId;
				parameters[2].Value=rfa_Tb_FamilyType_ContentData.FamilyTypeId;
				parameters[3].Value=rfa_Tb_FamilyType_ContentData.Pic2d;
				parameters[4].Value=rfa_Tb_FamilyType_ContentData.Pic3d;
				parameters[5].Value=rfa_Tb_FamilyType_ContentData.Pic2dv;
				parameters[6].Value=rfa_Tb_FamilyType_ContentData.Remark;
				parameters[7].Value=rfa_Tb_FamilyType_ContentData.CreateBy;
				parameters[8].Value=rfa_Tb_FamilyType_ContentData.CreateDate;
				parameters[9].Value=rfa_Tb_FamilyType_ContentData.UpdateBy;
				parameters[10].Value=rfa_Tb_FamilyType_ContentData.UpdateDate;
		  success=ds.DataSave(sql,parameters);
		  return success;
		}

		/// <summary>
		/// Deletes by one integer id, written into the SQL text as a number, and returns DataSave's
		/// result.
		/// </summary>
		public bool DeleteData(int id)
		{
		  bool success=false;
		  string sql="";
		  DataService ds=new DataService(AppConfiguration.ConnectionString);
		  sql = "DELETE FROM [Rfa_Tb_FamilyType_Content] WHERE Id="+id;
		  success=ds.DataSave(sql);
		  return success;
		}

		public bool DeleteMulData()
		{
		  bool success=false;
		  string sql="";
		  DataService ds=new DataService(AppConfiguration.ConnectionString);
		  List<string> names=new List<string>();
		  List<SqlParameter> idParameters=new List<SqlParameter>();
		  // A null MulId is treated as empty. For example, "3, '7',x" splits into "3", " '7'" and
		  // "x"; trimming spaces and then quotes gives 3 and 7, and "x" fails to parse and is
		  // dropped.
		  foreach(string item in (mulId??"").Split(','))
		  {
			int value;
			if(int.TryParse(item.Trim().Trim('\''),out value))
			{
			  // Names come from the count so far, so the example gives @Id0 and @Id1, and no name
			  // repeats even when an id is listed twice.
			  string name="@Id"+names.Count;
			  names.Add(name);
			  idParameters.Add(new SqlParameter(name,SqlDbType.Int){Value=value});
			}
		  }
		  // With no valid id the database is not called and the method returns false.
		  if(names.Count==0)
		  {
			return success;
		  }
		  // For the example this builds "DELETE ... WHERE Id in (@Id0,@Id1)", and the matching
		  // parameters carry the values.
		  sql = "DELETE FROM [Rfa_Tb_FamilyType_Content] WHERE Id in ("+string.Join(",",names)+")";
		  success=ds.DataSave(sql,idParameters.ToArray());
		  return success;
		}


    }
}
