/*
 * Drives the store's business objects from a console: it hands a root directory record to
 * InsertData, creates three tree nodes, loads the tree into a TreeView and prints it as an
 * indented outline. Then it adds a user and reports whether looking up that name and password
 * returns anything.
 */
using System;
using System.Windows.Forms;
using BRAVETIX.Common;
using BRAVETIX.RfaStore.Biz;
using BRAVETIX.RfaStore.DAC;
using RFASTORE.EF;

namespace RfaStoreExample
{
    /// <summary>
    /// 示例：建根目录和分类，载入树并打印，再新增用户并验证登录
    /// </summary>
    class Program
    {
        static void Main()
        {
            Rfa_Tb_RootDirectorySys rootSys = new Rfa_Tb_RootDirectorySys();
            rootSys.Rfa_Tb_RootDirectoryData = new Rfa_Tb_RootDirectoryData { ID = 1, RootName = "Architecture", Remark = "", CreateBy = "admin",
                CreateDate = DateTime.Now.ToString(), UpdateBy = "admin", UpdateDate = DateTime.Now.ToString() };
            rootSys.InsertData();

            Rfa_TreeNodeBiz treeBiz = new Rfa_TreeNodeBiz(0);
            TreeNode root = new TreeNode("Architecture") { Name = "root1" };
            // The returned number is joined to "node" to form the Name of the parent TreeNode for
            // the third call; a return of 5 gives the Name "node5".
            int doors = treeBiz.CreateTreeNode(root, "Architecture", "Doors");
            treeBiz.CreateTreeNode(root, "Architecture", "Windows");
            treeBiz.CreateTreeNode(new TreeNode("Doors") { Name = "node" + doors }, "", "Single Door");

            TreeView view = new TreeView();
            treeBiz.LoadTreeNode(OrderByMode.ByOrderIndex, view);
            Print(view.Nodes, "");

            Rfa_UserBiz userBiz = new Rfa_UserBiz();
            userBiz.AddUserInfo(new Rfa_Tb_User { Id = 1, UserName = "admin", UserPwd = "admin123", CreateDate = DateTime.Now });
            Console.WriteLine("login admin/admin123: " + (userBiz.GetUserInfo("admin", "admin123") != null ? "found" : "not found"));
        }

        /// <summary>
        /// Recursive and depth first: each child prints right after its parent with two more spaces
        /// of indent, so a node two levels down gets four spaces.
        /// </summary>
        static void Print(TreeNodeCollection nodes, string indent)
        {
            foreach (TreeNode node in nodes)
            {
                Console.WriteLine(indent + node.Text + " [" + node.Name + "]");
                Print(node.Nodes, indent + "  ");
            }
        }
    }
}
