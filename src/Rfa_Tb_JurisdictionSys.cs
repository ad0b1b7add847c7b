/*
 * Reads and writes rows of the Rfa_Tb_Jurisdiction table through DataService, and every method
 * opens a new one on AppConfiguration.ConnectionString. The rfa_Tb_JurisdictionData field holds
 * the state the methods share. InsertData and UpdateData take every value they send from the
 * entity set through the property. GetRfa_Tb_JurisdictionData uses that entity's Id as the key and
 * writes the loaded row back into the same field. GetRfa_Tb_JurisdictionDs returns the whole
 * table, DeleteData removes one row by Id, and DeleteMulData removes the rows listed in the string
 * set through MulId.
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
	/// Rfa_Tb_JurisdictionSys
	/// </summary>
	public class Rfa_Tb_JurisdictionSys
	{
		/// <summary>
		/// Comma-separated list of Id values; MulId is its only writer and DeleteMulData its only
		/// reader.
		/// </summary>
		private string mulId;
		private int pageIndex=1;
		private int recordCount;
		private int pageCount;
		//类参考
		private Rfa_Tb_JurisdictionData rfa_Tb_JurisdictionData;

		public Rfa_Tb_JurisdictionSys()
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
		/// The entity used by the load, insert and update methods; after GetRfa_Tb_JurisdictionData
		/// finds no row, this returns null.
		/// </summary>
		public Rfa_Tb_JurisdictionData Rfa_Tb_JurisdictionData
		{
			get{return rfa_Tb_JurisdictionData;}
			set{rfa_Tb_JurisdictionData=value;}
		}
		/// <summary>
		/// 获得Rfa_Tb_Jurisdiction数据集
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet GetRfa_Tb_JurisdictionDs()
		{
			string SQLString="";
			SQLString="SELECT " 
				+"Rfa_Tb_Jurisdiction.Id,"
				+"Rfa_Tb_Jurisdiction.JurisdictionName,"
				+"Rfa_Tb_Jurisdiction.JurisdictionValue,"
				+"Rfa_Tb_Jurisdiction.Remark,"
				+"Rfa_Tb_Jurisdiction.DeleteFlag,"
				+"Rfa_Tb_Jurisdiction.CreateBy,"
				+"Rfa_Tb_Jurisdiction.CreateDate,"
				+"Rfa_Tb_Jurisdiction.UpdateBy,"
				+"Rfa_Tb_Jurisdiction.UpdateDate "
				+"FROM [Rfa_Tb_Jurisdiction]";
			DataService dataservice=new DataService(AppConfiguration.ConnectionString);
			return dataservice.oDataSet(SQLString);
		}
		/// <summary>
		/// 根据实体对象获得Rfa_Tb_Jurisdiction
		/// </summary>
		/// <returns>Rfa_Tb_JurisdictionData</returns>
		public Rfa_Tb_JurisdictionData GetRfa_Tb_JurisdictionData()
		{
			string SQLString="";
			SQLString="SELECT "
				+"Rfa_Tb_Jurisdiction.Id,"
				+"Rfa_Tb_Jurisdiction.JurisdictionName,"
				+"Rfa_Tb_Jurisdiction.JurisdictionValue,"
				+"Rfa_Tb_Jurisdiction.Remark,"
				+"Rfa_Tb_Jurisdiction.DeleteFlag,"
				+"Rfa_Tb_Jurisdiction.CreateBy,"
				+"Rfa_Tb_Jurisdiction.CreateDate,"
				+"Rfa_Tb_Jurisdiction.UpdateBy,"
				+"Rfa_Tb_Jurisdiction.UpdateDate "
				+"FROM [Rfa_Tb_Jurisdiction]";
			// With no entity set, keys stays empty and no WHERE is added, so a new object is
			// filled from the first row of the whole table, and the query fixes no order for that
			// row.
			SqlParameter[] keys=new SqlParameter[0];
			if(rfa_Tb_JurisdictionData!=null)
			{
				// 已设置实体对象时按其主键取这一条
				SQLString+=" WHERE Id=@Id";
				keys=new SqlParameter[]{new SqlParameter("@Id",rfa_Tb_JurisdictionData.Id)};
			}
			DataService dataservice=new DataService(AppConfiguration.ConnectionString);
			using(DataSet ds=dataservice.oDataSet(SQLString,keys))
			{
				// A caller-supplied object is reused, and every column shown is then overwritten
				// from the row of its Id.
				if(rfa_Tb_JurisdictionData==null)
				{
					rfa_Tb_JurisdictionData=new Rfa_Tb_JurisdictionData();
				}
				//记录不为空
				if(ds.Tables[0].Rows.Count>0)
				{
					// Id and DeleteFlag go through int.Parse on the cell text, while CreateDate
					// and UpdateDate keep the text that ToString gives for the stored value.
					rfa_Tb_JurisdictionData. Id =int.Parse(ds.Tables[0].Rows[0]["Id"].ToString());
					rfa_Tb_JurisdictionData. JurisdictionName =ds.Tables[0].Rows[0]["JurisdictionName"].ToString();
					rfa_Tb_JurisdictionData. JurisdictionValue =ds.Tables[0].Rows[0]["JurisdictionValue"].ToString();
					rfa_Tb_JurisdictionData. Remark =ds.Tables[0].Rows[0]["Remark"].ToString();
					rfa_Tb_JurisdictionData. DeleteFlag =int.Parse(ds.Tables[0].Rows[0]["DeleteFlag"].ToString());
					rfa_Tb_JurisdictionData. CreateBy =ds.Tables[0].Rows[0]["CreateBy"].ToString();
					rfa_Tb_JurisdictionData. CreateDate =ds.Tables[0].Rows[0]["CreateDate"].ToString();
					rfa_Tb_JurisdictionData. UpdateBy =ds.Tables[0].Rows[0]["UpdateBy"].ToString();
					rfa_Tb_JurisdictionData. UpdateDate =ds.Tables[0].Rows[0]["UpdateDate"].ToString();
				}
				//记录为空
				else
				{
					// No matching row clears the field itself, not just the return value, so the
					// property reads null afterwards and a new entity must be set before
					// InsertData or UpdateData.
					rfa_Tb_JurisdictionData=null;
				}
			}
			return rfa_Tb_JurisdictionData;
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
			SQLString="INSERT INTO [Rfa_Tb_Jurisdiction](JurisdictionName,JurisdictionValue,Remark,DeleteFlag,CreateBy,CreateDate,UpdateBy,UpdateDate) VALUES(@JurisdictionName,@JurisdictionValue,@Remark,@DeleteFlag,@CreateBy,@CreateDate,@UpdateBy,@UpdateDate)";
			// Values are assigned by index below, so this array and the assignments must stay in
			// the same order; a Size of 50 or 200 caps how many characters of a longer string are
			// sent.
			SqlParameter[] parameter =new SqlParameter[]
			{
				new SqlParameter("@Id", SqlDbType.Int,4)
				,new SqlParameter("@JurisdictionName", SqlDbType.NVarChar,50)
				,new SqlParameter("@JurisdictionValue", SqlDbType.NVarChar,50)
				,new SqlParameter("@Remark", SqlDbType.NVarChar,200)
				,new SqlParameter("@DeleteFlag", SqlDbType.Int,4)
				,new SqlParameter("@CreateBy", SqlDbType.NVarChar,50)
				,new SqlParameter("@CreateDate", SqlDbType.DateTime)
				,new SqlParameter("@UpdateBy", SqlDbType.NVarChar,50)
				,new SqlParameter("@UpdateDate", SqlDbType.DateTime)};
			parameter[0].Value = rfa_Tb_JurisdictionData.Id;
			parameter[1].Value = rfa_Tb_JurisdictionData.JurisdictionName;
			parameter[2].Value = rfa_Tb_JurisdictionData.JurisdictionValue;
			parameter[3].Value = rfa_Tb_JurisdictionData.Remark;
			parameter[4].Value = rfa_Tb_JurisdictionData.DeleteFlag;
			parameter[5].Value = rfa_Tb_JurisdictionData.CreateBy;
			// CreateDate and UpdateDate hold text on the entity, so that text has to convert to a
			// date for these DateTime parameters.
			parameter[6].Value = rfa_Tb_JurisdictionData.CreateDate;
			parameter[7].Value = rfa_Tb_JurisdictionData.UpdateBy;
			parameter[8].Value = rfa_Tb_JurisdictionData.UpdateDate;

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
			// Every column except Id is replaced from the entity, CreateBy and CreateDate
			// included, so load the entity fully, for example with GetRfa_Tb_JurisdictionData,
			// before changing its fields.
			SQLString="UPDATE [Rfa_Tb_Jurisdiction] SET JurisdictionName=@JurisdictionName,JurisdictionValue=@JurisdictionValue,Remark=@Remark,DeleteFlag=@DeleteFlag,CreateBy=@CreateBy,CreateDate=@CreateDate,UpdateBy=@UpdateBy,UpdateDate=@UpdateDate WHERE Id=@Id";
			SqlParameter[] parameter =new SqlParameter[]
			{
				new SqlParameter("@Id", SqlDbType.Int,4)
				,new SqlParameter("@JurisdictionName", SqlDbType.NVarChar,50)
				,new SqlParameter("@JurisdictionValue", SqlDbType.NVarChar,50)
				,new SqlParameter("@Remark", SqlDbType.NVarChar,200)
				,new SqlParameter("@DeleteFlag", SqlDbType.Int,4)
				,new SqlParameter("@CreateBy", SqlDbType.NVarChar,50)
				,new SqlParameter("@CreateDate", SqlDbType.DateTime)
				,new SqlParameter("@UpdateBy", SqlDbType.NVarChar,50)
				,new SqlParameter("@UpdateDate", SqlDbType.DateTime)};
			parameter[0].Value = rfa_Tb_JurisdictionData.Id;
			parameter[1].Value = rfa_Tb_JurisdictionData.JurisdictionName;
			parameter[2].Value = rfa_Tb_JurisdictionData.JurisdictionValue;
			parameter[3].Value = rfa_Tb_JurisdictionData.Remark;
			parameter[4].Value = rfa_Tb_JurisdictionData.DeleteFlag;
			parameter[5].Value = rfa_Tb_JurisdictionData.CreateBy;
			parameter[6].Value = rfa_Tb_JurisdictionData.CreateDate;
			parameter[7].Value = rfa_Tb_JurisdictionData.UpdateBy;
			parameter[8].Value = rfa_Tb_JurisdictionData.UpdateDate;

			flag=dataservice.DataSave(SQLString,parameter);
			return flag;
		}
		/// <summary>
		/// 删除一条记录
		/// </summary>
		/// <returns>is true or false</returns>
		public bool DeleteData(int id)
		{
			bool flag=false;
			string SQLString="";
			DataService dataservice=new DataService(AppConfiguration.ConnectionString);
			// id is an int, so the joined text holds only digits and an optional minus sign; for
			// id 7 the statement ends in WHERE Id=7.
			SQLString="DELETE FROM [Rfa_Tb_Jurisdiction] WHERE Id="+id;
			flag=dataservice.DataSave(SQLString);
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
			// A null MulId counts as an empty list. For example, " 3, ,12" skips the blank entry
			// and binds 3 to @Id0 and 12 to @Id1, which gives WHERE Id in (@Id0,@Id1).
			foreach(string item in (mulId??"").Split(','))
			{
				string text=item.Trim();
				if(text.Length==0)
				{
					continue;
				}
				int id;
				if(!int.TryParse(text,out id))
				{
					// One entry that is not an int, as in "3,x", returns false before any
					// statement runs, so no row is deleted.
					return flag;
				}
				// Each name comes from the count of ids already bound, so names stay unique; a
				// repeated id such as "5,5" is bound twice but matches its row once.
				string name="@Id"+names.Count;
				names.Add(name);
				SqlParameter param=new SqlParameter(name, SqlDbType.Int);
				param.Value=id;
				parameters.Add(param);
			}
			if(names.Count==0)
			{
				// A list with no usable entry returns false without reaching the database.
				return flag;
			}
			SQLString="DELETE FROM [Rfa_Tb_Jurisdiction] WHERE Id in ("+string.Join(",",names.ToArray())+")";
			flag=dataservice.DataSave(SQLString,parameters.ToArray());
			return flag;
		}
	}
}
