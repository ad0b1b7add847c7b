using RFASTORE.EF;
using System.Linq;

namespace BRAVETIX.RfaStore.Biz
{
    public class TestSys
    {

        #region 数据库上下文对象
        /// <summary>
        /// 数据库上下文对象
        /// </summary>
        private RFASTORE.EF.BRAVETIX_RFASTORECONTEXT _DataContext;

        /// <summary>
        /// 获取访问ORM数据库访问模型
        /// </summary>
        public RFASTORE.EF.BRAVETIX_RFASTORECONTEXT DataContext
        {
            // Created lazily on first access and then reused for the life of this object.
            get
            {
                if (_DataContext == null)
                {
                    _DataContext = RFASTORE.EF.EFFactory.GetBRAVETIXRfaStoreContext();

                }
                return _DataContext;
            }
        }


        #endregion

        /// <summary>
        /// Returns the first user whose Status matches _Status, or null when no user matches.
        /// </summary>
        public RFASTORE.EF.Rfa_Tb_User GetTest(int _Status)
        {
            return DataContext.Rfa_Tb_User.FirstOrDefault(o => o.Status == _Status);
        }
        public void InsertTest(RFASTORE.EF.Rfa_Tb_User user)
        {
            // AddToRfa_Tb_User queues the insert and SaveChanges writes it; if saving fails, the
            // insert is dropped from the shared context and the exception is thrown.
            DataContext.AddToRfa_Tb_User(user);
            DataContext.SaveChanges();
        }
    }
}
