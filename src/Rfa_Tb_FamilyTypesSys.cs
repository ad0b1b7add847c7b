/*
 * Reads and writes rows of the Rfa_Tb_FamilyTypes table, keyed by a Guid ID, through a DataService
 * opened on AppConfiguration.ConnectionString in each method. The class holds one record that a
 * caller sets before acting on it: the read looks that record up by ID and copies the row back
 * into it, while insert and update send all sixteen of its fields as typed parameters. Single
 * deletes take a Guid argument. The batch delete parses a comma-separated MulId string into one
 * Guid parameter per entry and removes them in one statement.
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
	public class Rfa_Tb_FamilyTypesSys 
	{

		/// <summary>
		/// Comma-separated Guid strings, read only by DeleteMulData; entries may be padded with
		/// spaces or wrapped in single quotes.
		/// </summary>
		private string mulId;
		private int pageIndex=1;
		private int recordCount;
		private int pageCount;
		/// <summary>
		/// The record that the read fills and that insert and update send; the read can swap it for
		/// a new object or null.
		/// </summary>
		private BRAVETIX.RfaStore.DAC.Rfa_Tb_FamilyTypesData rfa_Tb_FamilyTypesData;

		public Rfa_Tb_FamilyTypesSys()
		{
		}
		
        /// <summary>
        /// Write-only; nothing is checked here, and entries that are not Guids are only skipped
        /// later, when DeleteMulData runs.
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
		/// Set this before a read to look up its ID; insert and update read its fields without a
		/// null check, so it must be set before they run.
		/// </summary>
		public BRAVETIX.RfaStore.DAC.Rfa_Tb_FamilyTypesData Rfa_Tb_FamilyTypesData
		{
			get{return rfa_Tb_FamilyTypesData;}
			set{rfa_Tb_FamilyTypesData = value;}
		}


		/// <summary>
		/// Returns all rows and all sixteen columns unfiltered, including any with DeleteFlag set;
		/// no paging is applied.
		/// </summary>
		public DataSet GetRfa_Tb_FamilyTypesDs()
		{
			string sql = "";
			sql = "SELECT Rfa_Tb_FamilyTypes.ID,Rfa_Tb_FamilyTypes.Name,Rfa_Tb_FamilyTypes.Material,Rfa_Tb_FamilyTypes.Discretion,Rfa_Tb_FamilyTypes.Attributes,Rfa_Tb_FamilyTypes.TypeCode,Rfa_Tb_FamilyTypes.Picture3d,Rfa_Tb_FamilyTypes.Picture2d,Rfa_Tb_FamilyTypes.Picture2dv,Rfa_Tb_FamilyTypes.FamilyId,Rfa_Tb_FamilyTypes.Remark,Rfa_Tb_FamilyTypes.DeleteFlag,Rfa_Tb_FamilyTypes.CreateBy,Rfa_Tb_FamilyTypes.CreateDate,Rfa_Tb_FamilyTypes.UpdateBy,Rfa_Tb_FamilyTypes.UpdateDate FROM [Rfa_Tb_FamilyTypes]";
			DataService ds=new DataService(AppConfiguration.ConnectionString);
			return ds.oDataSet(sql);
		}

		/// <summary>
		/// Copies the row of the held record's ID, or, when none is held, the first row of the
		/// whole table.
		/// </summary>
		public BRAVETIX.RfaStore.DAC.Rfa_Tb_FamilyTypesData GetRfa_Tb_FamilyTypesData()
		{
		 	string sql="";
			sql = "SELECT Rfa_Tb_FamilyTypes.ID,Rfa_Tb_FamilyTypes.Name,Rfa_Tb_FamilyTypes.Material,Rfa_Tb_FamilyTypes.Discretion,Rfa_Tb_FamilyTypes.Attributes,Rfa_Tb_FamilyTypes.TypeCode,Rfa_Tb_FamilyTypes.Picture3d,Rfa_Tb_FamilyTypes.Picture2d,Rfa_Tb_FamilyTypes.Picture2dv,Rfa_Tb_FamilyTypes.FamilyId,Rfa_Tb_FamilyTypes.Remark,Rfa_Tb_FamilyTypes.DeleteFlag,Rfa_Tb_FamilyTypes.CreateBy,Rfa_Tb_FamilyTypes.CreateDate,Rfa_Tb_FamilyTypes.UpdateBy,Rfa_Tb_FamilyTypes.UpdateDate FROM [Rfa_Tb_FamilyTypes]";
			SqlParameter[] keys=new SqlParameter[0];
			if(rfa_Tb_FamilyTypesData!=null)
			{
				sql+=" WHERE ID=@ID";
				// Only the held record's ID is used for the lookup, so a new record with just ID
				// filled is enough to load the rest.
				keys=new SqlParameter[]{new SqlParameter("@ID",rfa_Tb_FamilyTypesData.ID)};
			}
			DataService ds=new DataService(AppConfiguration.ConnectionString);
			using(DataSet dataSet=ds.oDataSet(sql,keys))
			{
				// An existing record is reused and overwritten.
				if(rfa_Tb_FamilyTypesData==null)
				{
					rfa_Tb_FamilyTypesData=new BRAVETIX.RfaStore.DAC.Rfa_Tb_FamilyTypesData();
				}
				// Only row 0 is copied, which matters for the unfiltered query, where the row
				// order is up to the server.
				if(dataSet.Tables[0].Rows.Count>0)
				{
					// ID, FamilyId and DeleteFlag are parsed from their text form, so a DBNull in
					// any of them gives an empty string and the parse throws; the picture casts
					// instead give null for DBNull.
					rfa_Tb_FamilyTypesData.ID= Guid.Parse(dataSet.Tables[0].Rows[0]["ID"].ToString());
					rfa_Tb_FamilyTypesData.Picture3d= dataSet.Tables[0].Rows[0]["Picture3d"] as byte[];
					rfa_Tb_FamilyTypesData.Picture2d= dataSet.Tables[0].Rows[0]["Picture2d"] as byte[];
					rfa_Tb_FamilyTypesData.Picture2dv= dataSet.Tables[0].Rows[0]["Picture2dv"] as byte[];
					rfa_Tb_FamilyTypesData.FamilyId= Guid.Parse(dataSet.Tables[0].Rows[0]["FamilyId"].ToString());
					rfa_Tb_FamilyTypesData.Name= dataSet.Tables[0].Rows[0]["Name"].ToString();
					rfa_Tb_FamilyTypesData.Material= dataSet.Tables[0].Rows[0]["Material"].ToString();
					rfa_Tb_FamilyTypesData.Discretion= dataSet.Tables[0].Rows[0]["Discretion"].ToString();
					rfa_Tb_FamilyTypesData.Attributes= dataSet.Tables[0].Rows[0]["Attributes"].ToString();
					rfa_Tb_FamilyTypesData.TypeCode= dataSet.Tables[0].Rows[0]["TypeCode"].ToString();
					rfa_Tb_FamilyTypesData.Remark= dataSet.Tables[0].Rows[0]["Remark"].ToString();
					rfa_Tb_FamilyTypesData.DeleteFlag= int.Parse(dataSet.Tables[0].Rows[0]["DeleteFlag"].ToString());
					rfa_Tb_FamilyTypesData.CreateBy= dataSet.Tables[0].Rows[0]["CreateBy"].ToString();
					// Dates are stored as culture-dependent text from DateTime.ToString, not as
					// DateTime values.
					rfa_Tb_FamilyTypesData.CreateDate= dataSet.Tables[0].Rows[0]["CreateDate"].ToString();
					rfa_Tb_FamilyTypesData.UpdateBy= dataSet.Tables[0].Rows[0]["UpdateBy"].ToString();
					rfa_Tb_FamilyTypesData.UpdateDate= dataSet.Tables[0].Rows[0]["UpdateDate"].ToString();

				}
				else
				{
					// No match sets the held record to null, so a later read without setting a new
					// record falls back to the unfiltered first row.
					rfa_Tb_FamilyTypesData=null;
				}
			}
			return rfa_Tb_FamilyTypesData;
		}

		/// <summary>
		/// Unlike the content table, ID is part of the column list, so the caller must put a Guid
		/// into the record before inserting. Returns whatever DataSave reports.
		/// </summary>
		public bool InsertData()
		{
			bool success=false;
			string sql="";
			DataService ds=new DataService(AppConfiguration.ConnectionString);
			sql = "INSERT INTO [Rfa_Tb_FamilyTypes](ID,Name,Material,Discretion,Attributes,TypeCode,Picture3d,Picture2d,Picture2dv,FamilyId,Remark,DeleteFlag,CreateBy,CreateDate,UpdateBy,UpdateDate) VALUES(@ID,@Name,@Material,@Discretion,@Attributes,@TypeCode,@Picture3d,@Picture2d,@Picture2dv,@FamilyId,@Remark,@DeleteFlag,@CreateBy,@CreateDate,@UpdateBy,@UpdateDate)";
			// Array positions match the indices assigned below; a column added here must be added
			// to the assignments in the same place.
			SqlParameter[] parameters=new SqlParameter[]{new SqlParameter("@ID",SqlDbType.UniqueIdentifier),new SqlParameter("@Name",SqlDbType.NVarChar,100),new SqlParameter("@Material",SqlDbType.NVarChar,100),new SqlParameter("@Discretion",SqlDbType.NVarChar,100),new SqlParameter("@Attributes",SqlDbType.NVarChar,100),new SqlParameter("@TypeCode",SqlDbType.NVarChar,100),new SqlParameter("@Picture3d",SqlDbType.VarBinary),new SqlParameter("@Picture2d",SqlDbType.VarBinary),new SqlParameter("@Picture2dv",SqlDbType.VarBinary),new SqlParameter("@FamilyId",SqlDbType.UniqueIdentifier),new SqlParameter("@Remark",SqlDbType.NVarChar,200),new SqlParameter("@DeleteFlag",SqlDbType.Int),new SqlParameter("@CreateBy",SqlDbType.NVarChar,50),new SqlParameter("@CreateDate",SqlDbType.DateTime),new SqlParameter("@UpdateBy",SqlDbType.NVarChar,50),new SqlParameter("@UpdateDate",SqlDbType.DateTime)};
			parameters[0].Value=rfa_Tb_FamilyTypesData.ID;
			parameters[1].Value=rfa_Tb_FamilyTypesData.Name;
			parameters[2].Value=rfa_Tb_FamilyTypesData.Material;
			parameters[3].Value=rfa_Tb_FamilyTypesData.Discretion;
			parameters[4].Value=rfa_Tb_FamilyTypesData.Attributes;
			parameters[5].Value=rfa_Tb_FamilyTypesData.TypeCode;
			parameters[6].Value=rfa_Tb_FamilyTypesData.Picture3d;
			parameters[7].Value=rfa_Tb_FamilyTypesData.Picture2d;
			parameters[8].Value=rfa_Tb_FamilyTypesData.Picture2dv;
			parameters[9].Value=rfa_Tb_FamilyTypesData.FamilyId;
			parameters[10].Value=rfa_Tb_FamilyTypesData.Remark;
			parameters[11].Value=rfa_Tb_FamilyTypesData.DeleteFlag;
			parameters[12].Value=rfa_Tb_FamilyTypesData.CreateBy;
			parameters[13].Value=rfa_Tb_FamilyTypesData.CreateDate;
			parameters[14].Value=rfa_Tb_FamilyTypesData.UpdateBy;
			parameters[15].Value=rfa_Tb_FamilyTypesData.UpdateDate;
			success=ds.DataSave(sql,parameters);
			return success;
		}

		/// <summary>
		/// Writes every column, including the create fields, of the row whose ID matches; create
		/// data not carried over from an earlier read is overwritten.
		/// </summary>
		public bool UpdateData()
		{
	 	  bool success=false;
		  string sql="";
		  DataService ds=new DataService(AppConfiguration.ConnectionString);
		  // ID=@ID in SET assigns the same value the WHERE clause matched, so the key never
		  // changes through this method.
		  sql = "UPDATE [Rfa_Tb_FamilyTypes] SET ID=@ID,Name=@Name,Material=@Material,Discretion=@Discretion,Attributes=@Attributes,TypeCode=@TypeCode,Picture3d=@Picture3d,Picture2d=@Picture2d,Picture2dv=@Picture2dv,FamilyId=@FamilyId,Remark=@Remark,DeleteFlag=@DeleteFlag,CreateBy=@CreateBy,CreateDate=@CreateDate,UpdateBy=@UpdateBy,UpdateDate=@UpdateDate WHERE ID=@ID";
		  SqlParameter[] parameters=new SqlParameter[]{new SqlParameter("@ID",SqlDbType.UniqueIdentifier),new SqlParameter("@Name",SqlDbType.NVarChar,100),new SqlParameter("@Material",SqlDbType.NVarChar,100),new SqlParameter("@Discretion",SqlDbType.NVarChar,100),new SqlParameter("@Attributes",SqlDbType.NVarChar,100),new SqlParameter("@TypeCode",SqlDbType.NVarChar,100),new SqlParameter("@Picture3d",SqlDbType.VarBinary),new SqlParameter("@Picture2d",SqlDbType.VarBinary),new SqlParameter("@Picture2dv",SqlDbType.VarBinary),new SqlParameter("@FamilyId",SqlDbType.UniqueIdentifier),new SqlParameter("@Remark",SqlDbType.NVarChar,200),new SqlParameter("@DeleteFlag",SqlDbType.Int),new SqlParameter("@CreateBy",SqlDbType.NVarChar,50),new SqlParameter("@CreateDate",SqlDbType.DateTime),new SqlParameter("@UpdateBy",SqlDbType.NVarChar,50),new SqlParameter("@UpdateDate",SqlDbType.DateTime)};
		  parameters[0].Value=rfa_Tb_FamilyTypesData.ID;
				parameters[1].Value=rfa_Tb_FamilyTypesData.Name;
				parameters[2].Value=rfa_Tb_FamilyTypesData.Material;
				parameters[3].Value=rfa_Tb_FamilyTypesData.Discretion;
				parameters[4].Value=rfa_Tb_FamilyTypesData.Attributes;
				parameters[5].Value=rfa_Tb_FamilyTypesData.TypeCode;
				parameters[6].Value=rfa_Tb_FamilyTypesData.Picture3d;
				parameters[7].Value=rfa_Tb_FamilyTypesData.Picture2d;
				parameters[8].Value=rfa_Tb_FamilyTypesData.Picture2dv;
				parameters[9].Value=rfa_Tb_FamilyTypesData.FamilyId;
				parameters[10].Value=rfa_Tb_FamilyTypesData.Remark;
				parameters[11].Value=rfa_Tb_FamilyTypesData.DeleteFlag;
				parameters[12].Value=rfa_Tb_FamilyTypesData.CreateBy;
				parameters[13].Value=rfa_Tb_FamilyTypesData.CreateDate;
				parameters[14].Value=rfa_Tb_FamilyTypesData.UpdateBy;
				parameters[15].Value=rfa_Tb_FamilyTypesData.UpdateDate;
		  success=ds.DataSave(sql,parameters);
		  return success;
		}

		/// <summary>
		/// Deletes one row by Guid, passed as a typed parameter, and returns DataSave's result.
		/// </summary>
		public bool DeleteData(Guid iD)
		{
		  bool success=false;
		  string sql="";
		  DataService ds=new DataService(AppConfiguration.ConnectionString);
		  sql = "DELETE FROM [Rfa_Tb_FamilyTypes] WHERE ID=@ID";
		  success=ds.DataSave(sql,new SqlParameter[]{new SqlParameter("@ID",SqlDbType.UniqueIdentifier){Value=iD}});
		  return success;
		}

		/// <summary>
		/// Deletes every valid Guid listed in MulId in a single statement.
		/// </summary>
		public bool DeleteMulData()
		{
		  bool success=false;
		  string sql="";
		  DataService ds=new DataService(AppConfiguration.ConnectionString);
		  List<string> names=new List<string>();
		  List<SqlParameter> idParameters=new List<SqlParameter>();
		  // A null MulId counts as empty. Each entry is trimmed of spaces and then of single
		  // quotes, so a quoted, padded Guid string still parses; entries Guid.TryParse rejects
		  // are dropped.
		  foreach(string item in (mulId??"").Split(','))
		  {
			Guid value;
			if(Guid.TryParse(item.Trim().Trim('\''),out value))
			{
			  // Names are numbered by how many came before, so three valid entries give @ID0, @ID1
			  // and @ID2, unique even for duplicate Guids.
			  string name="@ID"+names.Count;
			  names.Add(name);
			  idParameters.Add(new SqlParameter(name,SqlDbType.UniqueIdentifier){Value=value});
			}
		  }
		  // If nothing parsed, the method returns false without calling the database.
		  if(names.Count==0)
		  {
			return success;
		  }
		  // For three valid entries this builds "DELETE ... WHERE ID in (@ID0,@ID1,@ID2)", and the
		  // matching parameters carry the Guid values.
		  sql = "DELETE FROM [Rfa_Tb_FamilyTypes] WHERE ID in ("+string.Join(",",names)+")";
		  success=ds.DataSave(sql,idParameters.ToArray());
		  return success;
		}


    }
}
