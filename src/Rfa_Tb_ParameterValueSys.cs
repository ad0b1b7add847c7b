/*
 * Reads and writes rows of the Rfa_Tb_ParameterValue table, whose ID, ParamDefId and FamilyTypeId
 * are Guids. Every method opens a new DataService on AppConfiguration.ConnectionString. The
 * rfa_Tb_ParameterValueData field holds the state the methods share. InsertData and UpdateData
 * take every value they send from the entity set through the property.
 * GetRfa_Tb_ParameterValueData looks up that entity's ID and writes the loaded row back into the
 * same field. GetRfa_Tb_ParameterValueDs returns the whole table, DeleteData removes one row by
 * Guid, and DeleteMulData removes the rows listed in the string set through MulId.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BRAVETIX.DataAccess;
using BRAVETIX.RfaStore.DAC;

namespace BRAVETIX.RfaStore.Biz
{
	/// <summary>
	/// Rfa_Tb_ParameterValueSys
	/// </summary>
	public class Rfa_Tb_ParameterValueSys
	{
		/// <summary>
		/// Comma-separated list of Guid values, which may be wrapped in single quotes; MulId is its
		/// only writer and DeleteMulData its only reader.
		/// </summary>
		private string mulId;
		private int pageIndex=1;
		private int recordCount;
		private int pageCount;
		//类参考
		private Rfa_Tb_ParameterValueData rfa_Tb_ParameterValueData;

		public Rfa_Tb_ParameterValueSys()
		{
		}
		public string MulId
		{
			set{mulId=value;}
		}
		
		public int PageIndex
		{
			set{pageIndex=value;}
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
		/// The entity used by the load, insert and update methods; after
		/// GetRfa_Tb_ParameterValueData finds no row, this returns null.
		/// </summary>
		public Rfa_Tb_ParameterValueData Rfa_Tb_ParameterValueData
		{
			get{return rfa_Tb_ParameterValueData;}
			set{rfa_Tb_ParameterValueData=value;}
		}
		/// <summary>
		/// 获得Rfa_Tb_ParameterValue数据集
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet GetRfa_Tb_ParameterValueDs()
		{
			string SQLString="";
			SQLString="SELECT " 
				+"Rfa_Tb_ParameterValue.ID,"
				+"Rfa_Tb_ParameterValue.ParamDefId,"
				+"Rfa_Tb_ParameterValue.FamilyTypeId,"
				+"Rfa_Tb_ParameterValue.StorageType,"
				+"Rfa_Tb_ParameterValue.StorageValue,"
				+"Rfa_Tb_ParameterValue.Remark,"
				+"Rfa_Tb_ParameterValue.DeleteFlag,"
				+"Rfa_Tb_ParameterValue.CreateBy,"
				+"Rfa_Tb_ParameterValue.CreateDate,"
				+"Rfa_Tb_ParameterValue.UpdateBy,"
				+"Rfa_Tb_ParameterValue.UpdateDate "
				+"FROM [Rfa_Tb_ParameterValue]";
			DataService dataservice=new DataService(AppConfiguration.ConnectionString);
			return dataservice.oDataSet(SQLString);
		}
		/// <summary>
		/// 根据实体对象获得Rfa_Tb_ParameterValue
		/// </summary>
		/// <returns>Rfa_Tb_ParameterValueData</returns>
		public Rfa_Tb_ParameterValueData GetRfa_Tb_ParameterValueData()
		{
			string SQLString="";
			SQLString="SELECT "
				+"Rfa_Tb_ParameterValue.ID,"
				+"Rfa_Tb_ParameterValue.ParamDefId,"
				+"Rfa_Tb_ParameterValue.FamilyTypeId,"
				+"Rfa_Tb_ParameterValue.StorageType,"
				+"Rfa_Tb_ParameterValue.StorageValue,"
				+"Rfa_Tb_ParameterValue.Remark,"
				+"Rfa_Tb_ParameterValue.DeleteFlag,"
				+"Rfa_Tb_ParameterValue.CreateBy,"
				+"Rfa_Tb_ParameterValue.CreateDate,"
				+"Rfa_Tb_ParameterValue.UpdateBy,"
				+"Rfa_Tb_ParameterValue.UpdateDate "
				+"FROM [Rfa_Tb_ParameterValue]";
			// With no entity set, keys stays empty and no WHERE is added, so a new object is
			// filled from the first row of the whole table, and the query fixes no order for that
			// row.
			SqlParameter[] keys=new SqlParameter[0];
			if(rfa_Tb_ParameterValueData!=null)
			{
				SQLString+=" WHERE ID=@ID";
				keys=new SqlParameter[]{new SqlParameter("@ID",rfa_Tb_ParameterValueData.ID)};
			}
			DataService dataservice=new DataService(AppConfiguration.ConnectionString);
			using(DataSet ds=dataservice.oDataSet(SQLString,keys))
			{
				// A caller-supplied object is reused, and filled from the row of its ID.
				if(rfa_Tb_ParameterValueData==null)
				{
					rfa_Tb_ParameterValueData=new Rfa_Tb_ParameterValueData();
				}
				//记录不为空
				if(ds.Tables[0].Rows.Count>0)
				{
					// ID, ParamDefId and FamilyTypeId go through Guid.Parse on the cell text,
					// StorageType and DeleteFlag through int.Parse, and the two dates keep the
					// text that ToString gives.
					rfa_Tb_ParameterValueData. ID =Guid.Parse(ds.Tables[0].Rows[0]["ID"].ToString());
					rfa_Tb_ParameterValueData. ParamDefId =Guid.Parse(ds.Tables[0].Rows[0]["ParamDefId"].ToString());
					rfa_Tb_ParameterValueData. FamilyTypeId =Guid.Parse(ds.Tables[0].Rows[0]["FamilyTypeId"].ToString());
					rfa_Tb_ParameterValueData. StorageType =int.Parse(ds.Tables[0].Rows[0]["StorageType"].ToString());
					rfa_Tb_ParameterValueData. StorageValue =ds.Tables[0].Rows[0]["StorageValue"].ToString();
					rfa_Tb_ParameterValueData. Remark =ds.Tables[0].Rows[0]["Remark"].ToString();
					rfa_Tb_ParameterValueData. DeleteFlag =int.Parse(ds.Tables[0].Rows[0]["DeleteFlag"].ToString());
					rfa_Tb_ParameterValueData. CreateBy =ds.Tables[0].Rows[0]["CreateBy"].ToString();
					rfa_Tb_ParameterValueData. CreateDate =ds.Tables[0].Rows[0]["CreateDate"].ToString();
					rfa_Tb_ParameterValueData. UpdateBy =ds.Tables[0].Rows[0]["UpdateBy"].ToString();
					rfa_Tb_ParameterValueData. UpdateDate =ds.Tables[0].Rows[0]["UpdateDate"].ToString();
				}
				//记录为空
				else
				{
					// No matching row clears the field itself, so the property reads null
					// afterwards and a new entity must be set before InsertData or UpdateData.
					rfa_Tb_ParameterValueData=null;
				}
			}
			return rfa_Tb_ParameterValueData;
		}
		/// <summary>
		/// 增加一条记录
		/// </summary>
		/// <returns>is true or false</returns>
		public bool InsertData()
		{
			bool flag=false;
			string SQLString="";
			DataService dataservice=new DataService(AppConfiguration.ConnectionString);
			// ID is in the column list, so the Guid the caller put on the entity becomes the key
			// of the new row.
			SQLString="INSERT INTO [Rfa_Tb_ParameterValue](ID,ParamDefId,FamilyTypeId,StorageType,StorageValue,Remark,DeleteFlag,CreateBy,CreateDate,UpdateBy,UpdateDate) VALUES(@ID,@ParamDefId,@FamilyTypeId,@StorageType,@StorageValue,@Remark,@DeleteFlag,@CreateBy,@CreateDate,@UpdateBy,@UpdateDate)";
			// Values are assigned by index below, so this array and the assignments must stay in
			// the same order; StorageValue has no Size here, so its length follows the value,
			// while the sized strings are capped at 50 or 200 characters.
			SqlParameter[] parameter =new SqlParameter[]
			{
				new SqlParameter("@ID", SqlDbType.UniqueIdentifier)
				,new SqlParameter("@ParamDefId", SqlDbType.UniqueIdentifier)
				,new SqlParameter("@FamilyTypeId", SqlDbType.UniqueIdentifier)
				,new SqlParameter("@StorageType", SqlDbType.Int,4)
				,new SqlParameter("@StorageValue", SqlDbType.NVarChar)
				,new SqlParameter("@Remark", SqlDbType.NVarChar,200)
				,new SqlParameter("@DeleteFlag", SqlDbType.Int,4)
				,new SqlParameter("@CreateBy", SqlDbType.NVarChar,50)
				,new SqlParameter("@CreateDate", SqlDbType.DateTime)
				,new SqlParameter("@UpdateBy", SqlDbType.NVarChar,50)
				,new SqlParameter("@UpdateDate", SqlDbType.DateTime)};
			parameter[0].Value = rfa_Tb_ParameterValueData.ID;
			parameter[1].Value = rfa_Tb_ParameterValueData.ParamDefId;
			parameter[2].Value = rfa_Tb_ParameterValueData.FamilyTypeId;
			parameter[3].Value = rfa_Tb_ParameterValueData.StorageType;
			parameter[4].Value = rfa_Tb_ParameterValueData.StorageValue;
			parameter[5].Value = rfa_Tb_ParameterValueData.Remark;
			parameter[6].Value = rfa_Tb_ParameterValueData.DeleteFlag;
			parameter[7].Value = rfa_Tb_ParameterValueData.CreateBy;
			// CreateDate and UpdateDate hold text on the entity, so that text has to convert to a
			// date for these DateTime parameters.
			parameter[8].Value = rfa_Tb_ParameterValueData.CreateDate;
			parameter[9].Value = rfa_Tb_ParameterValueData.UpdateBy;
			parameter[10].Value = rfa_Tb_ParameterValueData.UpdateDate;

			// The result is whatever DataSave reports for the statement; the method adds no check
			// of its own.
			flag=dataservice.DataSave(SQLString,parameter);
			return flag;
		}
		/// <summary>
		/// 修改一条记录
		/// </summary>
		/// <returns>is true or false</returns>
		public bool UpdateData()
		{
			bool flag=false;
			string SQLString="";
			DataService dataservice=new DataService(AppConfiguration.ConnectionString);
			// ID appears in both SET and WHERE with the same parameter, so the key never changes,
			// while every other column, CreateBy and CreateDate included, is replaced from the
			// entity; load the entity fully before changing its fields.
			SQLString="UPDATE [Rfa_Tb_ParameterValue] SET ID=@ID,ParamDefId=@ParamDefId,FamilyTypeId=@FamilyTypeId,StorageType=@StorageType,StorageValue=@StorageValue,Remark=@Remark,DeleteFlag=@DeleteFlag,CreateBy=@CreateBy,CreateDate=@CreateDate,UpdateBy=@UpdateBy,UpdateDate=@UpdateDate WHERE ID=@ID";
			SqlParameter[] parameter =new SqlParameter[]
			{
				new SqlParameter("@ID", SqlDbType.UniqueIdentifier)
				,new SqlParameter("@ParamDefId", SqlDbType.UniqueIdentifier)
				,new SqlParameter("@FamilyTypeId", SqlDbType.UniqueIdentifier)
				,new SqlParameter("@StorageType", SqlDbType.Int,4)
				,new SqlParameter("@StorageValue", SqlDbType.NVarChar)
				,new SqlParameter("@Remark", SqlDbType.NVarChar,200)
				,new SqlParameter("@DeleteFlag", SqlDbType.Int,4)
				,new SqlParameter("@CreateBy", SqlDbType.NVarChar,50)
				,new SqlParameter("@CreateDate", SqlDbType.DateTime)
				,new SqlParameter("@UpdateBy", SqlDbType.NVarChar,50)
				,new SqlParameter("@UpdateDate", SqlDbType.DateTime)};
			parameter[0].Value = rfa_Tb_ParameterValueData.ID;
			parameter[1].Value = rfa_Tb_ParameterValueData.ParamDefId;
			parameter[2].Value = rfa_Tb_ParameterValueData.FamilyTypeId;
			parameter[3].Value = rfa_Tb_ParameterValueData.StorageType;
			parameter[4].Value = rfa_Tb_ParameterValueData.StorageValue;
			parameter[5].Value = rfa_Tb_ParameterValueData.Remark;
			parameter[6].Value = rfa_Tb_ParameterValueData.DeleteFlag;
			parameter[7].Value = rfa_Tb_ParameterValueData.CreateBy;
			parameter[8].Value = rfa_Tb_ParameterValueData.CreateDate;
			parameter[9].Value = rfa_Tb_ParameterValueData.UpdateBy;
			parameter[10].Value = rfa_Tb_ParameterValueData.UpdateDate;

			flag=dataservice.DataSave(SQLString,parameter);
			return flag;
		}
		/// <summary>
		/// 删除一条记录
		/// </summary>
		/// <returns>is true or false</returns>
		public bool DeleteData(Guid iD)
		{
			bool flag=false;
			string SQLString="";
			DataService dataservice=new DataService(AppConfiguration.ConnectionString);
			SQLString="DELETE FROM [Rfa_Tb_ParameterValue] WHERE ID=@ID";
			// The Guid is bound as a UniqueIdentifier parameter rather than joined into the
			// statement text.
			flag=dataservice.DataSave(SQLString,new SqlParameter[]{new SqlParameter("@ID",SqlDbType.UniqueIdentifier){Value=iD}});
			return flag;
		}
		/// <summary>
		/// 删除多条记录
		/// </summary>
		/// <returns>is true or false</returns>
		public bool DeleteMulData()
		{
			bool flag=false;
			string SQLString="";
			DataService dataservice=new DataService(AppConfiguration.ConnectionString);
			List<string> names=new List<string>();
			List<SqlParameter> parameters=new List<SqlParameter>();
			// A null MulId counts as an empty list, and blank entries between commas are skipped.
			foreach(string item in (mulId??"").Split(','))
			{
				// Spaces are trimmed, then single quotes, then spaces again, so an entry written
				// as " 'G' " parses the same as G.
				string text=item.Trim().Trim('\'').Trim();
				if(text.Length==0)
				{
					continue;
				}
				Guid id;
				if(!Guid.TryParse(text,out id))
				{
					// One entry that Guid.TryParse rejects returns false before any statement
					// runs, so no row is deleted.
					return flag;
				}
				// Names come from the count of Guids already bound, so the first valid entry is
				// @ID0, the next @ID1, and so on.
				string name="@ID"+names.Count;
				names.Add(name);
				SqlParameter param=new SqlParameter(name, SqlDbType.UniqueIdentifier);
				param.Value=id;
				parameters.Add(param);
			}
			if(names.Count==0)
			{
				// A list with no usable entry returns false without reaching the database.
				return flag;
			}
			// With two valid Guids the statement ends in WHERE ID in (@ID0,@ID1), and each name is
			// bound to its Guid.
			SQLString="DELETE FROM [Rfa_Tb_ParameterValue] WHERE ID in ("+string.Join(",",names.ToArray())+")";
			flag=dataservice.DataSave(SQLString,parameters.ToArray());
			return flag;
		}
	}
}
