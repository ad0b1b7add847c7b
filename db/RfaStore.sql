-- RFA Store schema (SQL Server). Every table lives in dbo.

CREATE TABLE [dbo].[Rfa_Tb_Company] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[CompanyName] nvarchar(100) NULL,
	[CompanyDb] nvarchar(100) NULL,
	[DbAccount] nvarchar(50) NULL,
	[DbPwd] nvarchar(50) NULL,
	[DbIpAddress] nvarchar(50) NULL,
	[ISLimited] int NULL,
	[MaxNumber] int NULL,
	[Status] int NULL,
	[DeleteFlag] int NULL,
	[Remark] nvarchar(200) NULL,
	[CreateBy] nvarchar(50) NULL,
	[CreateDate] datetime NULL,
	[UpdateBy] nvarchar(50) NULL,
	[UpdateDate] datetime NULL
)
GO

CREATE TABLE [dbo].[Rfa_Tb_Department] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[DepartmentName] nvarchar(50) NULL,
	[DepartmentValue] nvarchar(50) NULL,
	[Remark] nvarchar(200) NULL,
	[DeleteFlag] int NULL,
	[CompanyId] int NULL,
	[CreateBy] nvarchar(50) NULL,
	[CreateDate] datetime NULL,
	[UpdateBy] nvarchar(50) NULL,
	[UpdateDate] datetime NULL
)
GO

CREATE TABLE [dbo].[Rfa_Tb_Family] (
	[ID] uniqueidentifier NOT NULL PRIMARY KEY,
	[FamilyName] nvarchar(100) NULL,
	[FileName] nvarchar(100) NULL,
	[FamilyFile] varbinary(max) NULL,
	[UniqueId] nvarchar(50) NULL,
	[Pic3d] varbinary(max) NULL,
	[Pic2d] varbinary(max) NULL,
	[Pic2dv] varbinary(max) NULL,
	[CanAddFamType] int NULL,
	[CustomName] nvarchar(100) NULL,
	[Manufacturer] nvarchar(100) NULL,
	[Voltage] nvarchar(100) NULL,
	[CategoryName] nvarchar(100) NULL,
	[CategoryId] int NULL,
	[DownloadTimes] int NULL,
	[IsRevitFamily] int NULL,
	[DeleteFlag] int NULL,
	[TreeNodeId] int NULL,
	[Remark] nvarchar(200) NULL,
	[CreateBy] nvarchar(50) NULL,
	[CreateDate] datetime NULL,
	[UpdateBy] nvarchar(50) NULL,
	[UpdateDate] datetime NULL
)
GO

CREATE TABLE [dbo].[Rfa_Tb_FamilyType_Content] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[FamilyId] uniqueidentifier NOT NULL,
	[FamilyTypeId] uniqueidentifier NOT NULL,
	[Pic2d] varbinary(max) NULL,
	[Pic3d] varbinary(max) NULL,
	[Pic2dv] varbinary(max) NULL,
	[Remark] nvarchar(200) NULL,
	[CreateBy] nvarchar(50) NULL,
	[CreateDate] datetime NULL,
	[UpdateBy] nvarchar(50) NULL,
	[UpdateDate] datetime NULL
)
GO

CREATE TABLE [dbo].[Rfa_Tb_FamilyTypes] (
	[ID] uniqueidentifier NOT NULL PRIMARY KEY,
	[Name] nvarchar(100) NULL,
	[Material] nvarchar(100) NULL,
	[Discretion] nvarchar(100) NULL,
	[Attributes] nvarchar(100) NULL,
	[TypeCode] nvarchar(100) NULL,
	[Picture3d] varbinary(max) NULL,
	[Picture2d] varbinary(max) NULL,
	[Picture2dv] varbinary(max) NULL,
	[FamilyId] uniqueidentifier NOT NULL,
	[Remark] nvarchar(200) NULL,
	[DeleteFlag] int NULL,
	[CreateBy] nvarchar(50) NULL,
	[CreateDate] datetime NULL,
	[UpdateBy] nvarchar(50) NULL,
	[UpdateDate] datetime NULL
)
GO

CREATE TABLE [dbo].[Rfa_Tb_Family_Content] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[FamilyId] uniqueidentifier NOT NULL,
	[FileContent] varbinary(max) NULL,
	[Pic2d] varbinary(max) NULL,
	[Pic3d] varbinary(max) NULL,
	[Pic2dv] varbinary(max) NULL
)
GO

CREATE TABLE [dbo].[Rfa_Tb_Family_SplitFileContent] (
	[ID] uniqueidentifier NOT NULL PRIMARY KEY,
	[FamilyId] uniqueidentifier NOT NULL
)
GO

CREATE TABLE [dbo].[Rfa_Tb_Jurisdiction] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[JurisdictionName] nvarchar(50) NULL,
	[JurisdictionValue] nvarchar(50) NULL,
	[Remark] nvarchar(200) NULL,
	[DeleteFlag] int NULL,
	[CreateBy] nvarchar(50) NULL,
	[CreateDate] datetime NULL,
	[UpdateBy] nvarchar(50) NULL,
	[UpdateDate] datetime NULL
)
GO

CREATE TABLE [dbo].[Rfa_Tb_ParameterDef] (
	[ID] uniqueidentifier NOT NULL PRIMARY KEY,
	[FamilyId] uniqueidentifier NOT NULL,
	[Name] nvarchar(100) NULL,
	[StorageType] tinyint NULL,
	[Formula] nvarchar(max) NULL,
	[ParameterType] int NULL,
	[GroupId] int NULL,
	[Remark] nvarchar(200) NULL,
	[DeleteFlag] int NULL,
	[CreateBy] nvarchar(50) NULL,
	[CreateDate] datetime NULL,
	[UpdateBy] nvarchar(50) NULL,
	[UpdateDate] datetime NULL
)
GO

CREATE TABLE [dbo].[Rfa_Tb_ParameterValue] (
	[ID] uniqueidentifier NOT NULL PRIMARY KEY,
	[ParamDefId] uniqueidentifier NOT NULL,
	[FamilyTypeId] uniqueidentifier NOT NULL,
	[StorageType] int NULL,
	[StorageValue] nvarchar(max) NULL,
	[Remark] nvarchar(200) NULL,
	[DeleteFlag] int NULL,
	[CreateBy] nvarchar(50) NULL,
	[CreateDate] datetime NULL,
	[UpdateBy] nvarchar(50) NULL,
	[UpdateDate] datetime NULL
)
GO

CREATE TABLE [dbo].[Rfa_Tb_Role] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[RoleName] nvarchar(50) NULL,
	[RoleValue] nvarchar(50) NULL,
	[JurisdictionId] int NULL,
	[Remark] nvarchar(200) NULL,
	[DeleteFlag] int NULL,
	[CreateBy] nvarchar(50) NULL,
	[CreateDate] datetime NULL,
	[UpdateBy] nvarchar(50) NULL,
	[UpdateDate] datetime NULL
)
GO

CREATE TABLE [dbo].[Rfa_Tb_RoleAssignment] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[UserId] int NULL,
	[RoleId] int NULL,
	[Remark] nvarchar(200) NULL,
	[DeleteFlag] int NULL,
	[CreateBy] nvarchar(50) NULL,
	[CreateDate] datetime NULL,
	[UpdateBy] nvarchar(50) NULL,
	[UpdateDate] datetime NULL
)
GO

CREATE TABLE [dbo].[Rfa_Tb_RootDirectory] (
	[ID] int NOT NULL PRIMARY KEY,
	[RootName] nvarchar(100) NULL,
	[DeleteFlag] int NULL,
	[Remark] nvarchar(200) NULL,
	[CreateBy] nvarchar(50) NULL,
	[CreateDate] datetime NULL,
	[UpdateBy] nvarchar(50) NULL,
	[UpdateDate] datetime NULL
)
GO

CREATE TABLE [dbo].[Rfa_Tb_TreeNode] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[RootId] int NULL,
	[Name] nvarchar(100) NULL,
	[ParentId] int NULL,
	[RoadPath] nvarchar(max) NULL,
	[OrderIndex] int NULL,
	[DeleteFlag] int NULL,
	[Remark] nvarchar(200) NULL,
	[CreateBy] nvarchar(50) NULL,
	[CreateDate] datetime NULL,
	[UpdateBy] nvarchar(50) NULL,
	[UpdateDate] datetime NULL
)
GO

CREATE TABLE [dbo].[Rfa_Tb_User] (
	[Id] int NOT NULL PRIMARY KEY,
	[UserName] nvarchar(50) NULL,
	[RealName] nvarchar(50) NULL,
	[UserPwd] nvarchar(50) NULL,
	[Sexs] int NULL,
	[Address] nvarchar(200) NULL,
	[Telephone] nvarchar(50) NULL,
	[Mobile] nvarchar(20) NULL,
	[Email] nvarchar(50) NULL,
	[Status] int NULL,
	[UserType] int NULL,
	[DeleteFlag] int NULL,
	[CompanyId] int NULL,
	[DepartmentId] int NULL,
	[Remark] nvarchar(200) NULL,
	[CreateBy] nvarchar(50) NULL,
	[CreateDate] datetime NULL,
	[UpdateBy] nvarchar(50) NULL,
	[UpdateDate] datetime NULL
)
GO
