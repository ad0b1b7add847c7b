/*
 * Builds Entity Framework contexts for two databases, the main store and a sub-store, each named
 * by a connection string in the host's configuration. The Code First model is built and compiled
 * once, on first use, and shared by every context; each call wraps a new SqlConnection.
 */
using System;
using System.Configuration;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.SqlClient;

namespace RFASTORE.EF
{
    /// <summary>
    /// 创建对象上下文：主库用连接串 RfaStore，子库用连接串 Sub_RfaStore
    /// </summary>
    public static class EFFactory
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode runs BuildModel only once even under concurrent first
        /// calls, and caches any exception, so a model error repeats on every later call.
        /// </summary>
        private static readonly Lazy<DbCompiledModel> _Model = new Lazy<DbCompiledModel>(BuildModel);

        /// <summary>
        /// 主库上下文
        /// </summary>
        public static BRAVETIX_RFASTORECONTEXT GetBRAVETIXRfaStoreContext()
        {
            return CreateContext("RfaStore");
        }

        /// <summary>
        /// 子库上下文
        /// </summary>
        public static BRAVETIX_RFASTORECONTEXT GetSub_RfaStoreContext()
        {
            return CreateContext("Sub_RfaStore");
        }

        private static BRAVETIX_RFASTORECONTEXT CreateContext(string connectionName)
        {
            // A connection name missing from the configuration makes ConnectionStrings return null
            // and this line throw NullReferenceException.
            SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings[connectionName].ConnectionString);
            return _Model.Value.CreateObjectContext<BRAVETIX_RFASTORECONTEXT>(connection);
        }

        /// <summary>
        /// 表名与类名相同，位于 dbo；主键由调用方给出的表不自增
        /// </summary>
        private static DbCompiledModel BuildModel()
        {
            DbModelBuilder builder = new DbModelBuilder();
            // Without pluralizing, table and entity set names equal the class names, e.g.
            // dbo.Rfa_Tb_User rather than dbo.Rfa_Tb_Users.
            builder.HasDefaultSchema("dbo");
            builder.Conventions.Remove<PluralizingTableNameConvention>();
            builder.Conventions.Remove<PluralizingEntitySetNameConvention>();

            // These take their key from the Id naming convention, and a single int key is then
            // generated by the database.
            builder.Entity<Rfa_Tb_Company>();
            builder.Entity<Rfa_Tb_Department>();
            builder.Entity<Rfa_Tb_Jurisdiction>();
            builder.Entity<Rfa_Tb_Role>();
            builder.Entity<Rfa_Tb_RoleAssignment>();
            builder.Entity<Rfa_Tb_TreeNode>();
            builder.Entity<Rfa_Tb_Family_Content>();
            builder.Entity<Rfa_Tb_FamilyType_Content>();
            // These keys are sent as the caller sets them, so new rows need unique values chosen
            // in code.
            builder.Entity<Rfa_Tb_User>().Property(x => x.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            builder.Entity<Rfa_Tb_RootDirectory>().Property(x => x.ID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            builder.Entity<Rfa_Tb_Family>().Property(x => x.ID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            builder.Entity<Rfa_Tb_FamilyTypes>().Property(x => x.ID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            builder.Entity<Rfa_Tb_Family_SplitFileContent>().Property(x => x.ID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            builder.Entity<Rfa_Tb_ParameterDef>().Property(x => x.ID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            builder.Entity<Rfa_Tb_ParameterValue>().Property(x => x.ID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // These three required foreign keys get no collection on the principal side, and by
            // convention required links are modelled with cascade delete.
            builder.Entity<Rfa_Tb_ParameterDef>().HasRequired(x => x.Rfa_Tb_Family).WithMany().HasForeignKey(x => x.FamilyId);
            builder.Entity<Rfa_Tb_ParameterValue>().HasRequired(x => x.Rfa_Tb_FamilyTypes).WithMany().HasForeignKey(x => x.FamilyTypeId);
            builder.Entity<Rfa_Tb_ParameterValue>().HasRequired(x => x.Rfa_Tb_ParameterDef).WithMany().HasForeignKey(x => x.ParamDefId);

            // The "2008" manifest token picks SQL Server 2008 type mappings and lets the model
            // build without opening a database.
            return builder.Build(new DbProviderInfo("System.Data.SqlClient", "2008")).Compile();
        }
    }
}
