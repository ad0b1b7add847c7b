/*
 * Defines the plain classes that EFFactory maps to the store's tables, one per table with the same
 * name. Keys come from the Id or ID property; nullable value types and strings map to nullable
 * columns, while plain int, byte and Guid properties are required. Only the parameter definition
 * and value classes carry references, and these are not virtual, so related rows load only when
 * asked for explicitly.
 */
using System;

namespace RFASTORE.EF
{
    /// <summary>
    /// 实体:Rfa_Tb_Company
    /// </summary>
    public class Rfa_Tb_Company
    {
        /// <summary>
        /// An int key with no setting in EFFactory, so the database assigns it and any value set in
        /// code is ignored on insert.
        /// </summary>
        public int Id { get; set; }
        public string CompanyName { get; set; }
        public string CompanyDb { get; set; }
        public string DbAccount { get; set; }
        public string DbPwd { get; set; }
        public string DbIpAddress { get; set; }
        public int ISLimited { get; set; }
        public int MaxNumber { get; set; }
        public int Status { get; set; }
        public int DeleteFlag { get; set; }
        public string Remark { get; set; }
        public string CreateBy { get; set; }
        /// <summary>
        /// An unset DateTime? stays null and is stored as NULL; a set value must fit the SQL Server
        /// datetime range, which starts in 1753, since that is the default column type for DateTime
        /// in this model.
        /// </summary>
        public DateTime? CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public DateTime? UpdateDate { get; set; }
    }

    /// <summary>
    /// 实体:Rfa_Tb_Department
    /// </summary>
    public class Rfa_Tb_Department
    {
        public int Id { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentValue { get; set; }
        public string Remark { get; set; }
        public int DeleteFlag { get; set; }
        public int CompanyId { get; set; }
        public string CreateBy { get; set; }
        public DateTime? CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public DateTime? UpdateDate { get; set; }
    }

    /// <summary>
    /// 实体:Rfa_Tb_Family
    /// </summary>
    public class Rfa_Tb_Family
    {
        /// <summary>
        /// Caller-supplied Guid key, as set in EFFactory; a new family needs a fresh value such as
        /// Guid.NewGuid() before it is added.
        /// </summary>
        public Guid ID { get; set; }
        public string FamilyName { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// byte[] properties map to varbinary(max) and load with the row, so every query for this
        /// entity reads the file and the three pictures unless it projects other columns.
        /// </summary>
        public byte[] FamilyFile { get; set; }
        public string UniqueId { get; set; }
        public byte[] Pic3d { get; set; }
        public byte[] Pic2d { get; set; }
        public byte[] Pic2dv { get; set; }
        public int CanAddFamType { get; set; }
        public string CustomName { get; set; }
        public string Manufacturer { get; set; }
        public string Voltage { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// These three nullable ints may hold NULL; the other ints of this class are required and
        /// are 0 on a new object.
        /// </summary>
        public int? CategoryId { get; set; }
        public int? DownloadTimes { get; set; }
        public int? IsRevitFamily { get; set; }
        public int DeleteFlag { get; set; }
        /// <summary>
        /// A plain int with no relationship configured, so nothing in the model ties it to a tree
        /// node row.
        /// </summary>
        public int TreeNodeId { get; set; }
        public string Remark { get; set; }
        public string CreateBy { get; set; }
        public DateTime? CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public DateTime? UpdateDate { get; set; }
    }

    /// <summary>
    /// 实体:Rfa_Tb_FamilyType_Content
    /// </summary>
    public class Rfa_Tb_FamilyType_Content
    {
        public int Id { get; set; }
        /// <summary>
        /// FamilyId and FamilyTypeId are required Guid columns with no configured relationship.
        /// </summary>
        public Guid FamilyId { get; set; }
        public Guid FamilyTypeId { get; set; }
        public byte[] Pic2d { get; set; }
        public byte[] Pic3d { get; set; }
        public byte[] Pic2dv { get; set; }
        public string Remark { get; set; }
        public string CreateBy { get; set; }
        public DateTime? CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public DateTime? UpdateDate { get; set; }
    }

    /// <summary>
    /// 实体:Rfa_Tb_FamilyTypes
    /// </summary>
    public class Rfa_Tb_FamilyTypes
    {
        /// <summary>
        /// Caller-supplied Guid key; Rfa_Tb_ParameterValue refers to it through FamilyTypeId as a
        /// required foreign key.
        /// </summary>
        public Guid ID { get; set; }
        public string Name { get; set; }
        public string Material { get; set; }
        public string Discretion { get; set; }
        public string Attributes { get; set; }
        public string TypeCode { get; set; }
        public byte[] Picture3d { get; set; }
        public byte[] Picture2d { get; set; }
        public byte[] Picture2dv { get; set; }
        /// <summary>
        /// A plain Guid column; the model defines no link from here to Rfa_Tb_Family.
        /// </summary>
        public Guid FamilyId { get; set; }
        public string Remark { get; set; }
        public int DeleteFlag { get; set; }
        public string CreateBy { get; set; }
        public DateTime? CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public DateTime? UpdateDate { get; set; }
    }

    /// <summary>
    /// 实体:Rfa_Tb_Family_Content
    /// </summary>
    public class Rfa_Tb_Family_Content
    {
        /// <summary>
        /// A store-generated int key; FileContent and the pictures are varbinary(max) columns read
        /// with the row.
        /// </summary>
        public int Id { get; set; }
        public Guid FamilyId { get; set; }
        public byte[] FileContent { get; set; }
        public byte[] Pic2d { get; set; }
        public byte[] Pic3d { get; set; }
        public byte[] Pic2dv { get; set; }
    }

    /// <summary>
    /// 实体:Rfa_Tb_Family_SplitFileContent
    /// </summary>
    public class Rfa_Tb_Family_SplitFileContent
    {
        /// <summary>
        /// Both Guids are required; ID is caller-supplied and FamilyId is a plain column with no
        /// configured relationship.
        /// </summary>
        public Guid ID { get; set; }
        public Guid FamilyId { get; set; }
    }

    /// <summary>
    /// 实体:Rfa_Tb_Jurisdiction
    /// </summary>
    public class Rfa_Tb_Jurisdiction
    {
        public int Id { get; set; }
        public string JurisdictionName { get; set; }
        public string JurisdictionValue { get; set; }
        public string Remark { get; set; }
        public int DeleteFlag { get; set; }
        public string CreateBy { get; set; }
        public DateTime? CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public DateTime? UpdateDate { get; set; }
    }

    /// <summary>
    /// 实体:Rfa_Tb_ParameterDef
    /// </summary>
    public class Rfa_Tb_ParameterDef
    {
        /// <summary>
        /// Caller-supplied Guid key; Rfa_Tb_ParameterValue points here through ParamDefId.
        /// </summary>
        public Guid ID { get; set; }
        public Guid FamilyId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// A byte maps to a tinyint column, holding 0 to 255.
        /// </summary>
        public byte StorageType { get; set; }
        public string Formula { get; set; }
        public int ParameterType { get; set; }
        public int GroupId { get; set; }
        public string Remark { get; set; }
        public int DeleteFlag { get; set; }
        public string CreateBy { get; set; }
        public DateTime? CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public DateTime? UpdateDate { get; set; }
        /// <summary>
        /// A required reference set up in EFFactory through FamilyId; it stays null after a query
        /// unless loaded, for example with Include, while FamilyId itself is filled with the row.
        /// </summary>
        public Rfa_Tb_Family Rfa_Tb_Family { get; set; }
    }

    /// <summary>
    /// 实体:Rfa_Tb_ParameterValue
    /// </summary>
    public class Rfa_Tb_ParameterValue
    {
        public Guid ID { get; set; }
        /// <summary>
        /// ParamDefId and FamilyTypeId are the foreign keys of the two required references below,
        /// so setting the Guids is enough to link a new value row without loading either parent.
        /// </summary>
        public Guid ParamDefId { get; set; }
        public Guid FamilyTypeId { get; set; }
        public int StorageType { get; set; }
        public string StorageValue { get; set; }
        public string Remark { get; set; }
        public int DeleteFlag { get; set; }
        public string CreateBy { get; set; }
        public DateTime? CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public DateTime? UpdateDate { get; set; }
        public Rfa_Tb_FamilyTypes Rfa_Tb_FamilyTypes { get; set; }
        public Rfa_Tb_ParameterDef Rfa_Tb_ParameterDef { get; set; }
    }

    /// <summary>
    /// 实体:Rfa_Tb_Role
    /// </summary>
    public class Rfa_Tb_Role
    {
        public int Id { get; set; }
        public string RoleName { get; set; }
        public string RoleValue { get; set; }
        public int JurisdictionId { get; set; }
        public string Remark { get; set; }
        public int DeleteFlag { get; set; }
        public string CreateBy { get; set; }
        public DateTime? CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public DateTime? UpdateDate { get; set; }
    }

    /// <summary>
    /// 实体:Rfa_Tb_RoleAssignment
    /// </summary>
    public class Rfa_Tb_RoleAssignment
    {
        public int Id { get; set; }
        /// <summary>
        /// UserId and RoleId are plain required ints; the model sets no link to Rfa_Tb_User or
        /// Rfa_Tb_Role.
        /// </summary>
        public int UserId { get; set; }
        public int RoleId { get; set; }
        public string Remark { get; set; }
        public int DeleteFlag { get; set; }
        public string CreateBy { get; set; }
        public DateTime? CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public DateTime? UpdateDate { get; set; }
    }

    /// <summary>
    /// 实体:Rfa_Tb_RootDirectory
    /// </summary>
    public class Rfa_Tb_RootDirectory
    {
        /// <summary>
        /// Caller-supplied int key per EFFactory, so the database does not number new rows.
        /// </summary>
        public int ID { get; set; }
        public string RootName { get; set; }
        public int DeleteFlag { get; set; }
        public string Remark { get; set; }
        public string CreateBy { get; set; }
        public DateTime? CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public DateTime? UpdateDate { get; set; }
    }

    /// <summary>
    /// 实体:Rfa_Tb_TreeNode
    /// </summary>
    public class Rfa_Tb_TreeNode
    {
        /// <summary>
        /// A store-generated int key, read back onto the object after a successful insert.
        /// </summary>
        public int Id { get; set; }
        public int RootId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// ParentId and OrderIndex may be NULL; ParentId has no configured relationship, so the
        /// model does not check that it names an existing node.
        /// </summary>
        public int? ParentId { get; set; }
        public string RoadPath { get; set; }
        public int? OrderIndex { get; set; }
        public int DeleteFlag { get; set; }
        public string Remark { get; set; }
        public string CreateBy { get; set; }
        public DateTime? CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public DateTime? UpdateDate { get; set; }
    }

    /// <summary>
    /// 实体:Rfa_Tb_User
    /// </summary>
    public class Rfa_Tb_User
    {
        /// <summary>
        /// Caller-supplied int key; the example program sets it to 1 when it adds its user.
        /// </summary>
        public int Id { get; set; }
        public string UserName { get; set; }
        public string RealName { get; set; }
        public string UserPwd { get; set; }
        public int Sexs { get; set; }
        public string Address { get; set; }
        public string Telephone { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public int Status { get; set; }
        public int UserType { get; set; }
        public int DeleteFlag { get; set; }
        /// <summary>
        /// CompanyId and DepartmentId are required ints with no configured relationship.
        /// </summary>
        public int CompanyId { get; set; }
        public int DepartmentId { get; set; }
        public string Remark { get; set; }
        public string CreateBy { get; set; }
        public DateTime? CreateDate { get; set; }
        public string UpdateBy { get; set; }
        public DateTime? UpdateDate { get; set; }
    }
}
