using System;
using System.Data.SqlClient;
using System.Data.Entity;

using BRAVETIX.DataAccess;
using BRAVETIX.Common;
using BRAVETIX.RfaStore.DAC;


namespace BRAVETIX.RfaStore.Biz
{
    /// <summary>
    /// 族组件类
    /// </summary>
    public class Tb_FamilyPart
    {
        /// <summary>
        /// ID is a Guid here, unlike the int Id keys of the role and user tables.
        /// </summary>
        public System.Guid ID;
        public string FamilyName;
        public string CustomName;
        public int IsRevitFamily;
    }//end of class Tb_FamilyPart
}//end of ns
