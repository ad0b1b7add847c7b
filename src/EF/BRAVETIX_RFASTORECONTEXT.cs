/*
 * Wraps an Entity Framework ObjectContext over the store's tables. Each table is an ObjectSet
 * created on first use, the AddTo methods queue new rows, and SaveChanges writes them. EFFactory
 * builds instances from one compiled model and a SQL Server connection. When a save fails, the
 * override returns the context to a state where later saves can still succeed.
 */
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;

namespace RFASTORE.EF
{
    /// <summary>
    /// RFA族库的对象上下文：每张表一个 ObjectSet，由 EFFactory 创建
    /// </summary>
    public class BRAVETIX_RFASTORECONTEXT : ObjectContext
    {
        /// <summary>
        /// DbCompiledModel.CreateObjectContext, which EFFactory uses, needs a constructor taking a
        /// single EntityConnection, so this signature must stay.
        /// </summary>
        public BRAVETIX_RFASTORECONTEXT(EntityConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// 保存失败时撤销未保存的新增和删除再抛出异常，免得它们留在上下文里让之后的每次保存都失败；
        /// 修改保留，可再次保存
        /// </summary>
        public override int SaveChanges(SaveOptions options)
        {
            // The parameterless SaveChanges of ObjectContext calls this overload, so both paths
            // get the cleanup. Example: after adding user A, deleting user B and editing user C, a
            // failed save leaves A detached, B tracked as Unchanged and C still Modified, so a
            // retry writes only C's change.
            try
            {
                return base.SaveChanges(options);
            }
            catch
            {
                foreach (ObjectStateEntry entry in ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Deleted))
                {
                    // A detached object is no longer tracked, so to try again the caller must add
                    // it anew; a row put back to Unchanged must be deleted again.
                    entry.ChangeState(entry.State == EntityState.Added ? EntityState.Detached : EntityState.Unchanged);
                }
                // throw; rethrows the original exception with its stack trace once the cleanup is
                // done.
                throw;
            }
        }

        /// <summary>
        /// Each set is created on first access and cached in its field for the life of this
        /// context; the same pattern repeats for every table below.
        /// </summary>
        private ObjectSet<Rfa_Tb_Company> _Rfa_Tb_Company;
        public ObjectSet<Rfa_Tb_Company> Rfa_Tb_Company
        {
            get { return _Rfa_Tb_Company ?? (_Rfa_Tb_Company = CreateObjectSet<Rfa_Tb_Company>()); }
        }

        private ObjectSet<Rfa_Tb_Department> _Rfa_Tb_Department;
        public ObjectSet<Rfa_Tb_Department> Rfa_Tb_Department
        {
            get { return _Rfa_Tb_Department ?? (_Rfa_Tb_Department = CreateObjectSet<Rfa_Tb_Department>()); }
        }

        private ObjectSet<Rfa_Tb_Family> _Rfa_Tb_Family;
        public ObjectSet<Rfa_Tb_Family> Rfa_Tb_Family
        {
            get { return _Rfa_Tb_Family ?? (_Rfa_Tb_Family = CreateObjectSet<Rfa_Tb_Family>()); }
        }

        private ObjectSet<Rfa_Tb_FamilyType_Content> _Rfa_Tb_FamilyType_Content;
        public ObjectSet<Rfa_Tb_FamilyType_Content> Rfa_Tb_FamilyType_Content
        {
            get { return _Rfa_Tb_FamilyType_Content ?? (_Rfa_Tb_FamilyType_Content = CreateObjectSet<Rfa_Tb_FamilyType_Content>()); }
        }

        private ObjectSet<Rfa_Tb_FamilyTypes> _Rfa_Tb_FamilyTypes;
        public ObjectSet<Rfa_Tb_FamilyTypes> Rfa_Tb_FamilyTypes
        {
            get { return _Rfa_Tb_FamilyTypes ?? (_Rfa_Tb_FamilyTypes = CreateObjectSet<Rfa_Tb_FamilyTypes>()); }
        }

        private ObjectSet<Rfa_Tb_Family_Content> _Rfa_Tb_Family_Content;
        public ObjectSet<Rfa_Tb_Family_Content> Rfa_Tb_Family_Content
        {
            get { return _Rfa_Tb_Family_Content ?? (_Rfa_Tb_Family_Content = CreateObjectSet<Rfa_Tb_Family_Content>()); }
        }

        /// <summary>
        /// Its entity has only ID and FamilyId, both Guids, and the ID is supplied by the caller.
        /// </summary>
        private ObjectSet<Rfa_Tb_Family_SplitFileContent> _Rfa_Tb_Family_SplitFileContent;
        public ObjectSet<Rfa_Tb_Family_SplitFileContent> Rfa_Tb_Family_SplitFileContent
        {
            get { return _Rfa_Tb_Family_SplitFileContent ?? (_Rfa_Tb_Family_SplitFileContent = CreateObjectSet<Rfa_Tb_Family_SplitFileContent>()); }
        }

        private ObjectSet<Rfa_Tb_Jurisdiction> _Rfa_Tb_Jurisdiction;
        public ObjectSet<Rfa_Tb_Jurisdiction> Rfa_Tb_Jurisdiction
        {
            get { return _Rfa_Tb_Jurisdiction ?? (_Rfa_Tb_Jurisdiction = CreateObjectSet<Rfa_Tb_Jurisdiction>()); }
        }

        private ObjectSet<Rfa_Tb_ParameterDef> _Rfa_Tb_ParameterDef;
        public ObjectSet<Rfa_Tb_ParameterDef> Rfa_Tb_ParameterDef
        {
            get { return _Rfa_Tb_ParameterDef ?? (_Rfa_Tb_ParameterDef = CreateObjectSet<Rfa_Tb_ParameterDef>()); }
        }

        private ObjectSet<Rfa_Tb_ParameterValue> _Rfa_Tb_ParameterValue;
        public ObjectSet<Rfa_Tb_ParameterValue> Rfa_Tb_ParameterValue
        {
            get { return _Rfa_Tb_ParameterValue ?? (_Rfa_Tb_ParameterValue = CreateObjectSet<Rfa_Tb_ParameterValue>()); }
        }

        private ObjectSet<Rfa_Tb_Role> _Rfa_Tb_Role;
        public ObjectSet<Rfa_Tb_Role> Rfa_Tb_Role
        {
            get { return _Rfa_Tb_Role ?? (_Rfa_Tb_Role = CreateObjectSet<Rfa_Tb_Role>()); }
        }

        private ObjectSet<Rfa_Tb_RoleAssignment> _Rfa_Tb_RoleAssignment;
        public ObjectSet<Rfa_Tb_RoleAssignment> Rfa_Tb_RoleAssignment
        {
            get { return _Rfa_Tb_RoleAssignment ?? (_Rfa_Tb_RoleAssignment = CreateObjectSet<Rfa_Tb_RoleAssignment>()); }
        }

        private ObjectSet<Rfa_Tb_RootDirectory> _Rfa_Tb_RootDirectory;
        public ObjectSet<Rfa_Tb_RootDirectory> Rfa_Tb_RootDirectory
        {
            get { return _Rfa_Tb_RootDirectory ?? (_Rfa_Tb_RootDirectory = CreateObjectSet<Rfa_Tb_RootDirectory>()); }
        }

        private ObjectSet<Rfa_Tb_TreeNode> _Rfa_Tb_TreeNode;
        public ObjectSet<Rfa_Tb_TreeNode> Rfa_Tb_TreeNode
        {
            get { return _Rfa_Tb_TreeNode ?? (_Rfa_Tb_TreeNode = CreateObjectSet<Rfa_Tb_TreeNode>()); }
        }

        private ObjectSet<Rfa_Tb_User> _Rfa_Tb_User;
        public ObjectSet<Rfa_Tb_User> Rfa_Tb_User
        {
            get { return _Rfa_Tb_User ?? (_Rfa_Tb_User = CreateObjectSet<Rfa_Tb_User>()); }
        }

        /// <summary>
        /// AddObject only marks the entity Added; no row is written until SaveChanges.
        /// </summary>
        public void AddToRfa_Tb_Company(Rfa_Tb_Company entity)
        {
            Rfa_Tb_Company.AddObject(entity);
        }

        public void AddToRfa_Tb_Department(Rfa_Tb_Department entity)
        {
            Rfa_Tb_Department.AddObject(entity);
        }

        /// <summary>
        /// Family's Guid ID is caller-supplied, so it must be set to a new value before the entity
        /// is added.
        /// </summary>
        public void AddToRfa_Tb_Family(Rfa_Tb_Family entity)
        {
            Rfa_Tb_Family.AddObject(entity);
        }

        public void AddToRfa_Tb_FamilyType_Content(Rfa_Tb_FamilyType_Content entity)
        {
            Rfa_Tb_FamilyType_Content.AddObject(entity);
        }

        public void AddToRfa_Tb_FamilyTypes(Rfa_Tb_FamilyTypes entity)
        {
            Rfa_Tb_FamilyTypes.AddObject(entity);
        }

        public void AddToRfa_Tb_Family_Content(Rfa_Tb_Family_Content entity)
        {
            Rfa_Tb_Family_Content.AddObject(entity);
        }

        public void AddToRfa_Tb_Family_SplitFileContent(Rfa_Tb_Family_SplitFileContent entity)
        {
            Rfa_Tb_Family_SplitFileContent.AddObject(entity);
        }

        public void AddToRfa_Tb_Jurisdiction(Rfa_Tb_Jurisdiction entity)
        {
            Rfa_Tb_Jurisdiction.AddObject(entity);
        }

        public void AddToRfa_Tb_ParameterDef(Rfa_Tb_ParameterDef entity)
        {
            Rfa_Tb_ParameterDef.AddObject(entity);
        }

        /// <summary>
        /// EF orders inserts by the required foreign keys set in EFFactory, so a value row added in
        /// the same save as its parameter definition and family type is inserted after them.
        /// </summary>
        public void AddToRfa_Tb_ParameterValue(Rfa_Tb_ParameterValue entity)
        {
            Rfa_Tb_ParameterValue.AddObject(entity);
        }

        public void AddToRfa_Tb_RoleAssignment(Rfa_Tb_RoleAssignment entity)
        {
            Rfa_Tb_RoleAssignment.AddObject(entity);
        }

        public void AddToRfa_Tb_TreeNode(Rfa_Tb_TreeNode entity)
        {
            Rfa_Tb_TreeNode.AddObject(entity);
        }

        /// <summary>
        /// User's Id is not store-generated, so the caller must set it; an Id that already exists
        /// in the table makes the insert fail, and the override above then detaches the new user.
        /// </summary>
        public void AddToRfa_Tb_User(Rfa_Tb_User entity)
        {
            Rfa_Tb_User.AddObject(entity);
        }
    }
}
