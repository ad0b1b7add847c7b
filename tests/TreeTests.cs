/*
 * Exercises the category-tree business layer against the database. Each test starts from emptied
 * tree-node, root-directory and family tables holding only the roots Arch (1) and MEP (2), and
 * builds a small tree through Build. The tests then drive node creation, loading into a WinForms
 * TreeView, keyboard reordering, renumbering, renaming, family moves, deletion and copying into
 * the sub store. Nodes handed to the biz carry their kind and database id in Name, as "root"+id or
 * "node"+id. Shape flattens a loaded view into one string, so a whole layout is checked with a
 * single assertion.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BRAVETIX.Common;
using RFASTORE.EF;
using Xunit;

namespace BRAVETIX.RfaStore.Biz.Tests
{
    /// <summary>
    /// The category tree through Rfa_TreeNodeBiz and a real TreeView.
    /// </summary>
    [Collection("store")]
    public class TreeTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this reset runs before each one; the
        /// "store" collection makes tests sharing this database run one at a time.
        /// </summary>
        public TreeTests()
        {
            StandInFixture.Clear("Rfa_Tb_TreeNode", "Rfa_Tb_RootDirectory", "Rfa_Tb_Family");
            StandInFixture.Exec("INSERT INTO Rfa_Tb_RootDirectory (ID, RootName, DeleteFlag) VALUES (1, 'Arch', 0), (2, 'MEP', 0)");
        }

        /// <summary>
        /// Only Name is read by the biz here: "root1" marks the parent as root directory 1, and
        /// Text is a placeholder.
        /// </summary>
        private static TreeNode Root(int id)
        {
            return new TreeNode("root") { Name = "root" + id };
        }

        private static TreeNode Node(int id)
        {
            return new TreeNode("node") { Name = "node" + id };
        }

        private static string Shape(TreeNodeCollection nodes)
        {
            // Children go in parentheses after their parent and siblings are separated by spaces,
            // e.g. "root1=Arch(node5=Doors node6=Windows) root2=MEP".
            return string.Join(" ", nodes.Cast<TreeNode>().Select(n => n.Name + "=" + n.Text + (n.Nodes.Count > 0 ? "(" + Shape(n.Nodes) + ")" : "")).ToArray());
        }

        /// <summary>Doors(o1), Windows(o2) under root 1, with Single(o3) and Double(o4) under Doors.</summary>
        private static int[] Build(Rfa_TreeNodeBiz biz)
        {
            // A root parent takes its path from the root name passed here; for child nodes below,
            // "ignored" has no effect because the first test shows the path built from the
            // parent's stored path.
            int doors = biz.CreateTreeNode(Root(1), "Arch", "Doors");
            int windows = biz.CreateTreeNode(Root(1), "Arch", "Windows");
            int single = biz.CreateTreeNode(Node(doors), "ignored", "Single");
            int dbl = biz.CreateTreeNode(Node(doors), "ignored", "Double");
            return new[] { doors, windows, single, dbl };
        }

        [Fact]
        public void CreateTreeNodeStoresPathParentAndOrder()
        {
            Rfa_TreeNodeBiz biz = new Rfa_TreeNodeBiz(0);
            int[] ids = Build(biz);
            Rfa_Tb_TreeNode doors = new Rfa_MainBiz(0).GetTreeNodeById(ids[0]);
            Rfa_Tb_TreeNode dbl = new Rfa_MainBiz(0).GetTreeNodeById(ids[3]);
            // A top-level category has a null ParentId. OrderIndex runs across the whole build, so
            // Doors gets 1 and Double, the fourth node created, gets 4.
            Assert.Equal(new object[] { 1, null, 1, "Arch->Doors" }, new object[] { doors.RootId, doors.ParentId, doors.OrderIndex, doors.RoadPath });
            Assert.Equal(new object[] { 1, ids[0], 4, "Arch->Doors->Double" }, new object[] { dbl.RootId, dbl.ParentId, dbl.OrderIndex, dbl.RoadPath });
            // A Name with neither the "root" nor the "node" prefix is rejected with -1.
            Assert.Equal(-1, biz.CreateTreeNode(new TreeNode { Name = "item9" }, "x", "y"));
        }

        [Fact]
        public void LoadTreeNodeByNameAndByOrderIndex()
        {
            Rfa_TreeNodeBiz biz = new Rfa_TreeNodeBiz(0);
            int[] ids = Build(biz);
            TreeView view = new TreeView();
            // ByOrderIndex keeps creation order, Single before Double, while ByName below flips
            // them; reloading the same view replaces its contents rather than appending.
            biz.LoadTreeNode(OrderByMode.ByOrderIndex, view);
            string d = "node" + ids[0], w = "node" + ids[1], s = "node" + ids[2], b = "node" + ids[3];
            Assert.Equal("root1=Arch(" + d + "=Doors(" + s + "=Single " + b + "=Double) " + w + "=Windows) root2=MEP", Shape(view.Nodes));
            biz.LoadTreeNode(OrderByMode.ByName, view);
            Assert.Equal("root1=Arch(" + d + "=Doors(" + b + "=Double " + s + "=Single) " + w + "=Windows) root2=MEP", Shape(view.Nodes));

            // ids past 32767 load too
            StandInFixture.Exec("INSERT INTO Rfa_Tb_RootDirectory (ID, RootName, DeleteFlag) VALUES (40000, 'Big', 0)");
            // Rows are inserted directly so both ids lie above the short range; the biz still
            // parses "node40001" to find the parent.
            StandInFixture.Exec("INSERT INTO Rfa_Tb_TreeNode (Id, RootId, Name, OrderIndex, DeleteFlag) VALUES (40001, 40000, 'Wide', 9, 0)");
            int leaf = biz.CreateTreeNode(Node(40001), "", "Leaf");
            biz.LoadTreeNode(OrderByMode.ByName, view);
            // Even with ByName, the assertion expects root 40000 to come last, after MEP.
            Assert.EndsWith(" root40000=Big(node40001=Wide(node" + leaf + "=Leaf))", Shape(view.Nodes));
        }

        [Fact]
        public void SortTreeNodeSwapsWithTheNeighbour()
        {
            Rfa_TreeNodeBiz biz = new Rfa_TreeNodeBiz(0);
            int[] ids = Build(biz);
            TreeView view = new TreeView();
            biz.LoadTreeNode(OrderByMode.ByOrderIndex, view);
            TreeNode doors = view.Nodes[0].Nodes[0];

            // Double is selected; 'u' swaps it with its previous sibling, both in the view and in
            // the stored OrderIndex, where 3 and 4 trade places.
            view.SelectedNode = doors.Nodes[1];
            biz.SortTreeNode(new KeyPressEventArgs('u'), view);
            Assert.Equal(new[] { "Double", "Single" }, doors.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new int?[] { 4, 3 }, new[] { ids[2], ids[3] }.Select(id => new Rfa_MainBiz(0).GetTreeNodeById(id).OrderIndex));
            // Uppercase works too; Double is now first, with no neighbour above, so it stays put.
            biz.SortTreeNode(new KeyPressEventArgs('U'), view);
            Assert.Equal("Double", doors.Nodes[0].Text);

            view.SelectedNode = doors.Nodes[0];
            biz.SortTreeNode(new KeyPressEventArgs('D'), view);
            Assert.Equal(new[] { "Single", "Double" }, doors.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new int?[] { 3, 4 }, new[] { ids[2], ids[3] }.Select(id => new Rfa_MainBiz(0).GetTreeNodeById(id).OrderIndex));
            // Double is now last, so moving it down changes nothing.
            biz.SortTreeNode(new KeyPressEventArgs('d'), view);
            Assert.Equal("Double", doors.Nodes[1].Text);

            // MEP is the last root, and 'U' leaves it at position 1.
            view.SelectedNode = view.Nodes[1];
            biz.SortTreeNode(new KeyPressEventArgs('U'), view);
            Assert.Equal("MEP", view.Nodes[1].Text);
        }

        [Fact]
        public void ResetSortOrderIndexNumbersByName()
        {
            Rfa_TreeNodeBiz biz = new Rfa_TreeNodeBiz(0);
            int[] ids = Build(biz);
            TreeView view = new TreeView();
            // With an empty collection nothing is renumbered and the view stays empty.
            biz.ResetSortOrderIndex(view.Nodes, view);
            Assert.Empty(view.Nodes);
            view.Nodes.Add("x");
            biz.ResetSortOrderIndex(view.Nodes, view);
            // Renumbering walks the tree by name, depth first from 0: Doors 0, Double 1, Single 2,
            // Windows 3. The view is also reloaded, so Doors now lists its children by name.
            Assert.Equal(new int?[] { 0, 3, 2, 1 }, ids.Select(id => new Rfa_MainBiz(0).GetTreeNodeById(id).OrderIndex));
            Assert.Equal(new[] { "Double", "Single" }, view.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
        }

        [Fact]
        public void UpdateTreeNodeRenamesAndRewritesThePath()
        {
            Rfa_TreeNodeBiz biz = new Rfa_TreeNodeBiz(0);
            int[] ids = Build(biz);
            TreeView view = new TreeView();
            biz.LoadTreeNode(OrderByMode.ByOrderIndex, view);
            // This is the Single node in the loaded view; the rename also rewrites its stored
            // path.
            biz.UpdateTreeNode(view.Nodes[0].Nodes[0].Nodes[0], "Swing");
            Rfa_Tb_TreeNode single = new Rfa_MainBiz(0).GetTreeNodeById(ids[2]);
            Assert.Equal(new[] { "Swing", "Arch->Doors->Swing" }, new[] { single.Name, single.RoadPath });
        }

        [Fact]
        public void FamiliesMoveDeleteAndChecks()
        {
            Rfa_TreeNodeBiz biz = new Rfa_TreeNodeBiz(0);
            int[] ids = Build(biz);
            // Single receives Plain, Glass and Old; Double receives Plain.
            FamilyTests.AddFamilies(0, FamilyTests.Family("Plain", ids[2]), FamilyTests.Family("Plain", ids[3]),
                FamilyTests.Family("Glass", ids[2], 2012), FamilyTests.Family("Old", ids[2], 2011));
            Assert.True(biz.HasFamilyOnTreeNode(ids[2]));
            Assert.False(biz.HasFamilyOnTreeNode(ids[0]));
            Assert.True(biz.HasFamilyOnTreeNode(ids[2], "Glass"));
            Assert.False(biz.HasFamilyOnTreeNode(ids[3], "Glass"));
            Assert.Equal(new[] { "Glass", "Old", "Plain" }, biz.GetCustomNamesOnTreeNode(ids[2]).OrderBy(n => n));

            // Families move from Single to Double and get "mover" as UpdateBy. Glass and one Plain
            // move, and the clash between the two Plain entries leaves one with the suffix, while
            // Old stays on Single.
            biz.ChangeTreeNodeId(ids[2], ids[3], "mover");
            Rfa_TreeNodeBiz after = new Rfa_TreeNodeBiz(0);
            Assert.Equal(new[] { "Glass", "Plain", "Plain(转移)" }, after.GetCustomNamesOnTreeNode(ids[3]).OrderBy(n => n));
            Assert.Equal(new[] { "Old" }, after.GetCustomNamesOnTreeNode(ids[2]));
            Assert.Equal("mover", new Rfa_MainBiz(0).GetFamilyByTreeNodeIdAndCustomName(ids[3], "Glass").Single().UpdateBy);

            // Deleting Windows leaves 3 nodes; -1 matches no node and changes nothing, and the
            // roots are untouched.
            after.DeleteTreeNodeById(ids[1]);
            after.DeleteTreeNodeById(-1);
            Assert.Equal(3, new Rfa_TreeNodeBiz(0).GetAllTreeNode().Count);
            Assert.Equal(new[] { "Arch", "MEP" }, new Rfa_TreeNodeBiz(0).GetRootDirectory().Select(r => r.RootName));
        }

        [Fact]
        public void InheritTreeNodeCopiesTheMainTreeIntoTheSubStore()
        {
            int[] ids = Build(new Rfa_TreeNodeBiz(0));
            // a top-level category already in the sub store shifts the new ids away from the main ones,
            // and its own child keeps its parent
            StandInFixture.Exec("INSERT INTO Rfa_Tb_TreeNode (RootId, Name, DeleteFlag) VALUES (2, 'Local', 0)", "Sub_RfaStore");
            // The SELECT runs while Local is the only row, so Local child's ParentId is Local's
            // id.
            StandInFixture.Exec("INSERT INTO Rfa_Tb_TreeNode (RootId, Name, ParentId, DeleteFlag) SELECT 2, 'Local child', Id, 0 FROM Rfa_Tb_TreeNode", "Sub_RfaStore");
            // Copies the main tree into the sub store under new ids, remapping parent links to the
            // copied ids and carrying paths over, while the main store keeps its 4 nodes.
            new Rfa_TreeNodeBiz(1).InheritTreeNode();

            var copied = new Rfa_TreeNodeBiz(1).GetAllTreeNode().ToDictionary(t => t.Name);
            Assert.Equal(new[] { "Doors", "Double", "Local", "Local child", "Single", "Windows" }, copied.Keys.OrderBy(n => n));
            Assert.Equal(copied["Local"].Id, copied["Local child"].ParentId);
            Assert.NotEqual(ids[0], copied["Doors"].Id);
            Assert.Equal(copied["Doors"].Id, copied["Single"].ParentId);
            Assert.Equal(copied["Doors"].Id, copied["Double"].ParentId);
            Assert.Null(copied["Windows"].ParentId);
            Assert.Equal("Arch->Doors->Single", copied["Single"].RoadPath);
            Assert.Equal(4, new Rfa_TreeNodeBiz(0).GetAllTreeNode().Count);
        }
    }
}
