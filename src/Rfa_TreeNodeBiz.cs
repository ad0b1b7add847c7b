/*
 * Builds and maintains a category tree whose rows hold families: root directories and category
 * rows are read through an Entity Framework context, shown in a WinForms TreeView, and edits are
 * written back. Each tree node carries its kind and database id in Name, as "root" or "node"
 * followed by the id. The methods that take a TreeNode split that Name after four characters to
 * find the row. LoadTreeNode fills the view from in-memory lists by recursion. SortTreeNode swaps
 * a node with a sibling on screen and in the stored OrderIndex. The create, rename, move and
 * delete methods change rows and save at once, and InheritTreeNode copies every category row from
 * the userType 0 context into the current one and relinks parents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RFASTORE.EF;
using BRAVETIX.Common;

namespace BRAVETIX.RfaStore.Biz
{
    /// <summary>
    /// 建立树
    /// </summary>
    public class Rfa_TreeNodeBiz
    {
        /// <summary>
        /// Chosen once in the constructor and used by every query and SaveChanges here; rows loaded
        /// through it are tracked, so edits to them are written by the next SaveChanges.
        /// </summary>
        private BRAVETIX_RFASTORECONTEXT _DataContext;
        /// <summary>
        /// Together with the 2012 and 2014 fields, these are the CategoryId values besides null
        /// that ChangeTreeNodeId moves.
        /// </summary>
        public int _revit2013 = 2013;
        public int _revit2012 = 2012;
        public int _revit2014 = 2014;
        public Rfa_TreeNodeBiz(int userType)
        {
            // userType 0 selects the same factory context that InheritTreeNode reads as its
            // source; any other value selects the other factory context.
            if (userType == 0)
            {
                this._DataContext = EFFactory.GetBRAVETIXRfaStoreContext();
            }
            else
            {
                this._DataContext = EFFactory.GetSub_RfaStoreContext();
            }
        }

        /// <summary>
        /// 根据库存生成树
        /// </summary>
        public void LoadTreeNode(OrderByMode order, System.Windows.Forms.TreeView tvwNode)
        {
            tvwNode.Nodes.Clear();
            // Both tables are read into memory once, so the recursion filters lists instead of
            // querying for each node.
            IList<Rfa_Tb_RootDirectory> rootCategory = _DataContext.Rfa_Tb_RootDirectory.ToList();
            IList<Rfa_Tb_TreeNode> categorys = _DataContext.Rfa_Tb_TreeNode.ToList();
            foreach (var rootDirectory in rootCategory)
            {
                System.Windows.Forms.TreeNode treeRoot = new System.Windows.Forms.TreeNode(rootDirectory.RootName);
                // The "root" prefix plus ID is what the recursion and the edit methods parse; for
                // example, ID 3 gives "root3".
                treeRoot.Name = "root" + rootDirectory.ID;
                tvwNode.Nodes.Add(treeRoot);
                LoadTreeNodeRecursively(treeRoot, categorys, order);
            }

            tvwNode.ExpandAll();
        }

         /// <summary>
        /// 获取子分类
         /// </summary>
        /// <param name="treeNode">父分类节点</param>
        /// <param name="catagorys">分类数据源</param>
        private void LoadTreeNodeRecursively(System.Windows.Forms.TreeNode treeNode, IList<Rfa_Tb_TreeNode> catagorys, OrderByMode order)
        {
            
            // Names shorter than four characters have no kind prefix to read, so such nodes get no
            // children.
            if (string.IsNullOrEmpty(treeNode.Name) || treeNode.Name.Length < 4)
            {
                return;
            }

            // A node that already has children is left as it is; freshly made nodes have none, so
            // a full reload always descends.
            if (treeNode.Nodes.Count > 0) { return; }

            // Splits, for example, "node45" into "node" and "45".
            string prefix = treeNode.Name.Substring(0, 4);
            string childName = treeNode.Name.Substring(4);
           
            switch (prefix)
            {
                case "root":
                    {
                        // Non-numeric text throws.
                        int cid = int.Parse(childName);
                        // Top-level categories of a root are rows with no parent whose RootId is
                        // that root's ID; deeper rows are reached only through the "node" case.
                        var childCatagorys = catagorys.Where(x => x.ParentId == null && x.RootId == cid);                        
                        //是否有子节点排序
                        if (order == OrderByMode.ByName)
                        {
                             // Any other OrderByMode keeps the in-memory table order.
                             childCatagorys=childCatagorys.OrderBy(x=>x.Name);
                        }
                        else if (order == OrderByMode.ByOrderIndex)
                        {
                             // Ties in OrderIndex fall back to Name; for example, two rows with
                             // index 2 named "B" and "A" come out as A, then B.
                             childCatagorys=childCatagorys.OrderBy(x => x.OrderIndex).ThenBy(x => x.Name);
                        }

                        foreach (var x in childCatagorys)
                        {
                            System.Windows.Forms.TreeNode chTreeNode = new System.Windows.Forms.TreeNode(x.Name);
                            chTreeNode.Name = "node" + x.Id;
                            treeNode.Nodes.Add(chTreeNode);
                            // Depth-first: each child's subtree is built before its next sibling
                            // is added.
                            LoadTreeNodeRecursively(chTreeNode, catagorys, order);
                        }
                    }
                    break;
                case "node":
                    {
                        int cid = int.Parse(childName);
                        // Children are matched by ParentId alone, whatever their RootId.
                        var childCatagorys = catagorys.Where(x => x.ParentId == cid);

                        if (order == OrderByMode.ByName)
                        {
                            childCatagorys = childCatagorys.OrderBy(x => x.Name);
                        }
                        else if (order == OrderByMode.ByOrderIndex)
                        {
                            // Sorted by OrderIndex alone; LINQ's OrderBy is stable, so equal
                            // indexes keep the table order.
                            childCatagorys = childCatagorys.OrderBy(x => x.OrderIndex);
                        }
                        foreach (var x in childCatagorys)
                        {
                            System.Windows.Forms.TreeNode chTreeNode = new System.Windows.Forms.TreeNode(x.Name);
                            chTreeNode.Name = "node" + x.Id;
                            treeNode.Nodes.Add(chTreeNode);
                            LoadTreeNodeRecursively(chTreeNode, catagorys, order);
                        }
                    }
                    break;
            }
           
        }

        #region 管理分类

        /// <summary>
        /// 树向上,下移动
        /// </summary>
        /// <param name="e"></param>
        /// <param name="tvwNode"></param>
        public void SortTreeNode(System.Windows.Forms.KeyPressEventArgs e,System.Windows.Forms.TreeView tvwNode)
        {
            if (tvwNode.SelectedNode == null) { return; }
            System.Windows.Forms.TreeNode selected = tvwNode.SelectedNode;

            // Only "node" entries can move; roots return here, which also keeps Parent non-null
            // below. The Name must be at least four characters long.
            string prefix = selected.Name.Substring(0, 4);
            if (prefix != "node") { return; }

            // U or u moves the node up and D or d moves it down; other keys do nothing.
            switch (char.ToUpper(e.KeyChar))
            {
                case 'U':
                    {
                        if (selected.PrevNode == null) { break; }
                        System.Windows.Forms.TreeNode preNode = selected.PrevNode;
                        int selIndex = selected.Index;
                        int preIndex = preNode.Index;
                        tvwNode.BeginUpdate();
                        System.Windows.Forms.TreeNode par = selected.Parent;
                        // Removing the node and reinserting it at the previous sibling's index
                        // swaps the two: siblings A, B, C with B selected become B, A, C.
                        par.Nodes.RemoveAt(selIndex);
                        par.Nodes.Insert(preIndex, selected);
                        // Reselecting keeps the moved node selected after it was taken out of the
                        // collection.
                        tvwNode.SelectedNode = selected;
                        SetOrderIndex(selected, preNode, tvwNode);
                        tvwNode.EndUpdate();
                    }
                    break;
                case 'D':
                    {
                        if (selected.NextNode == null) { break; }
                        System.Windows.Forms.TreeNode nextNode = selected.NextNode;
                        int selIndex = selected.Index;
                        int preIndex = selIndex + 1;
                        tvwNode.BeginUpdate();
                        System.Windows.Forms.TreeNode par = selected.Parent;
                        // Moving down removes the next sibling and inserts it at the selected
                        // index: A, B, C with B selected become A, C, B.
                        par.Nodes.RemoveAt(preIndex);
                        par.Nodes.Insert(selIndex, nextNode);
                        tvwNode.SelectedNode = selected;
                        // The stored order is swapped to match the screen, inside BeginUpdate and
                        // EndUpdate, so the view repaints once.
                        SetOrderIndex(selected, nextNode, tvwNode);
                        tvwNode.EndUpdate();
                    }
                    break;
            }
        }

        /// <summary>
        /// 交换两个树节点的排序
        /// </summary>
        /// <param name="node1"></param>
        /// <param name="node2"></param>
        /// <param name="tvwNode"></param>
        private void SetOrderIndex(System.Windows.Forms.TreeNode node1, System.Windows.Forms.TreeNode node2, System.Windows.Forms.TreeView tvwNode)
        {
            // Both nodes must be categories; a root on either side leaves the stored order
            // unchanged.
            string prefix = node1.Name.Substring(0, 4);
            if (prefix != "node") { return; }

            prefix = node2.Name.Substring(0, 4);
            if (prefix != "node") { return; }

            string child = node1.Name.Substring(4);
            string child1 = node2.Name.Substring(4);
            
            int _Id1 = 0;
            // An id that fails to parse stays 0, and the lookup below then finds no matching row.
            int.TryParse(child, out _Id1);

            int _Id2 = 0;
            int.TryParse(child1, out _Id2);
            
            // Any exception, including one from a missing row that leaves r1 or r2 null, is
            // swallowed, so the view keeps its new order even when nothing is saved.
            try
            {
                Rfa_Tb_TreeNode r1 = _DataContext.Rfa_Tb_TreeNode.FirstOrDefault(x => x.Id == _Id1);
                Rfa_Tb_TreeNode r2 = _DataContext.Rfa_Tb_TreeNode.FirstOrDefault(x => x.Id == _Id2);

                int? order1 = r1.OrderIndex;
                int? order2 = r2.OrderIndex;

                // Swaps the two values; for example, 5 and 3 become 3 and 5, and a null value is
                // swapped the same way.
                r1.OrderIndex = order2;
                r2.OrderIndex = order1;
               
                _DataContext.SaveChanges();
            }
            catch { }

        }


        /// <summary>
        /// 重置分类排序
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="tvwNode"></param>
        public void ResetSortOrderIndex(System.Windows.Forms.TreeNodeCollection nodes, System.Windows.Forms.TreeView tvwNode)
        {
            // nodes is checked only for null or empty; the renumbering below covers every category
            // row in the table.
            if (nodes == null) { return; }            
            if (nodes.Count == 0) { return; }


            // Rows are numbered from 0 in name order across all roots; for example, names A, B and
            // C get 0, 1 and 2.
            List<Rfa_Tb_TreeNode> nodelist = _DataContext.Rfa_Tb_TreeNode.OrderBy(x => x.Name).ToList();
            
            int m = 0;   
            foreach (Rfa_Tb_TreeNode ch in nodelist)
                {
                   ch.OrderIndex=m;
                   m++;
                }

                _DataContext.SaveChanges();
                // Reloading by OrderIndex shows the new numbering, which now follows name order.
                LoadTreeNode(OrderByMode.ByOrderIndex, tvwNode);
        }


        /// <summary>
        /// 创建树节点
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="strTreeNodePath"></param>
        /// <param name="strNodeName"></param>
        /// <returns></returns>
        public int CreateTreeNode(System.Windows.Forms.TreeNode treeNode, string strTreeNodePath, string strNodeName)
        {
            // The new category's Id; it stays -1 when the prefix is neither "root" nor "node".
            int newId = -1;
            // treeNode is the parent that receives the new category; its prefix decides whether
            // the new row is top-level or a child.
            string treeNodeType = treeNode.Name.Substring(0, 4);
            string childIndex = treeNode.Name.Substring(4);
            

            Rfa_Tb_TreeNode tempTree = new Rfa_Tb_TreeNode();

            int order = 0;
            // The new row gets one more than the highest OrderIndex in the whole table: a maximum
            // of 7 gives 8, and an empty table gives 1.
            if (_DataContext.Rfa_Tb_TreeNode.Count() > 0)
            {
                order = _DataContext.Rfa_Tb_TreeNode.Max(x => x.OrderIndex).Value;
            }
            switch (treeNodeType)
            {
                case "root":
                    {
                        int pid = 0;
                        // A failed parse leaves pid, and so RootId, at 0.
                        int.TryParse(childIndex, out pid);
                        tempTree.Name = strNodeName;
                        // ParentId is left unset, so LoadTreeNodeRecursively finds this row as a
                        // top-level category of the root.
                        tempTree.RootId = pid;
                        // The path comes from the caller here; for example, "Doors" and "Single"
                        // give "Doors->Single".
                        tempTree.RoadPath = strTreeNodePath + "->" + strNodeName;
                        tempTree.OrderIndex = order + 1;
                        _DataContext.AddToRfa_Tb_TreeNode(tempTree);
                        _DataContext.SaveChanges();
                        // Entity Framework fills in the generated Id during SaveChanges, so the Id
                        // is read only after the save.
                        newId = tempTree.Id;
                    }
                    break;
                case "node":
                    {
                        int cid = 0;
                        int.TryParse(childIndex, out cid);
                        Rfa_Tb_TreeNode parent = _DataContext.Rfa_Tb_TreeNode.FirstOrDefault(x => x.Id == cid);
                        // The child takes the parent's RootId and builds its path from the stored
                        // parent path; strTreeNodePath is not used in this case.
                        tempTree.RootId = parent.RootId;
                        tempTree.ParentId = parent.Id;
                        tempTree.RoadPath = parent.RoadPath + "->" + strNodeName;
                        tempTree.OrderIndex = order + 1;
                        tempTree.Name= strNodeName;
                        _DataContext.AddToRfa_Tb_TreeNode(tempTree);
                        _DataContext.SaveChanges();
                        newId = tempTree.Id;
                    }
                    break;
            }
            return newId;
        }


        /// <summary>
        /// 设置树节点
        /// </summary>
        /// <param name="treeNode"></param>
        public void UpdateTreeNode(System.Windows.Forms.TreeNode treeNode, string strNodeName)
        {
            // The kind prefix is dropped without a check; the rest is parsed as the category id.
            string child = treeNode.Name.Substring(4);

            int id = 0;
            int.TryParse(child, out id);

            Rfa_Tb_TreeNode tempTree = _DataContext.Rfa_Tb_TreeNode.FirstOrDefault(x => x.Id == id);
            // Kept so that descendant paths starting with the old path can be found below.
            string oldPath = tempTree.RoadPath;
            // FullPath uses the tree view's path separator, "\\" by default, and it is turned into
            // "->" to match stored RoadPath values. The node must have a parent.
            tempTree.RoadPath = treeNode.Parent.FullPath.Replace("\\", "->") + "->" + strNodeName;
            tempTree.Name = strNodeName;
            // 子分类路径中的旧名称一并改掉
            foreach (Rfa_Tb_TreeNode item in _DataContext.Rfa_Tb_TreeNode.Where(x => x.RootId == tempTree.RootId).ToList())
            {
                // The "->" in the check keeps "Doors->SingleLeaf" from matching the old path
                // "Doors->Single". Renaming Single to Solo turns "Doors->Single->Glass" into
                // "Doors->Solo->Glass". Only rows under the same root are scanned.
                if (item.RoadPath != null && item.RoadPath.StartsWith(oldPath + "->")) item.RoadPath = tempTree.RoadPath + item.RoadPath.Substring(oldPath.Length);
            }
            // One save writes the renamed row and every rewritten descendant path together.
            _DataContext.SaveChanges();

        }

        /// <summary>
        /// 把树节点族数据转到其他树节点
        /// </summary>
        /// <param name="beforeId"></param>
        /// <param name="afterId"></param>
        public void ChangeTreeNodeId(int beforeId, int afterId, string userName)
        {
            // Only families whose CategoryId is null or equal to one of the three year fields are
            // moved; the others stay on beforeId.
            List<Rfa_Tb_Family> families = _DataContext.Rfa_Tb_Family.Where(x=>x.CategoryId==null || x.CategoryId==_revit2012 || x.CategoryId==_revit2013 || x.CategoryId==_revit2014).Where(x => x.TreeNodeId == beforeId).ToList();
            foreach (Rfa_Tb_Family item in families)
            {
                //同时检查是否包含同名族,增加(转移)         
                Rfa_Tb_Family value = _DataContext.Rfa_Tb_Family.Where(x => x.TreeNodeId == afterId && x.CustomName == item.CustomName).FirstOrDefault();
                // A family whose CustomName already exists under afterId in the database gets the
                // suffix appended; for example, "Door" becomes "Door(转移)".
                if (value != null)
                {
                    item.CustomName = item.CustomName + "(转移)";

                }

                item.TreeNodeId = afterId;
                item.UpdateBy = userName;
                item.UpdateDate = DateTime.Now;

            }

            // Every move in the loop is written in this one save.
            _DataContext.SaveChanges();
        }

        /// <summary>
        /// 通过treeid删除这个树
        /// </summary>
        /// <param name="treeId"></param>
        public void DeleteTreeNodeById(int treeId)
        {
            Rfa_Tb_TreeNode tree = _DataContext.Rfa_Tb_TreeNode.FirstOrDefault(x => x.Id == treeId);
            if (tree != null)
            {
                // Only this row is deleted here; child categories and families that point at it
                // are not changed by this code.
                _DataContext.DeleteObject(tree);
                _DataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 检查树是否拥有族
        /// </summary>
        /// <param name="treeId"></param>
        /// <returns></returns>
        public bool HasFamilyOnTreeNode(int treeId)
        {
            // Counts families of every CategoryId, without the filter that ChangeTreeNodeId
            // applies.
            List<Rfa_Tb_Family> families = _DataContext.Rfa_Tb_Family.Where(x => x.TreeNodeId == treeId ).ToList();           
            if (families.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool HasFamilyOnTreeNode(int treeId,string custName)
        {
            // True when at least one family on the node has this CustomName.
            List<Rfa_Tb_Family> families = _DataContext.Rfa_Tb_Family.Where(x => x.TreeNodeId == treeId && x.CustomName==custName).ToList();
            if (families.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获取树节点上族custName列表
        /// </summary>
        /// <param name="treeId"></param>
        /// <returns></returns>
        public List<string> GetCustomNamesOnTreeNode(int treeId)
        {
            // Distinct names only, so two families with the same CustomName appear once.
            List<string> customNames = _DataContext.Rfa_Tb_Family.Where(x => x.TreeNodeId == treeId).Select(x => x.CustomName).Distinct().ToList();
            return customNames;
        }

        #endregion

       /// <summary>
        /// 根分类
        /// </summary>
        /// <returns></returns>
        public List<Rfa_Tb_RootDirectory> GetRootDirectory()
        {
            List<Rfa_Tb_RootDirectory> rootdirectory = _DataContext.Rfa_Tb_RootDirectory.ToList();
            return rootdirectory;
        }
        
         /// <summary>
        /// 全部分类
        /// </summary>
        /// <returns></returns>
        public List<Rfa_Tb_TreeNode> GetAllTreeNode()
        {
            List<Rfa_Tb_TreeNode> catList = _DataContext.Rfa_Tb_TreeNode.ToList();
            return catList;
        }

        /// <summary>
        /// 继承总库
        /// </summary>
        public void InheritTreeNode()
        {
            // Reads from the same factory context that userType 0 selects and writes the copies
            // into this instance's context.
            BRAVETIX_RFASTORECONTEXT mainContext = EFFactory.GetBRAVETIXRfaStoreContext();
            List<Rfa_Tb_TreeNode> allTreeNodes = mainContext.Rfa_Tb_TreeNode.ToList();
            Dictionary<int, int> treeNodeMapperDic = new Dictionary<int, int>();
            List<Rfa_Tb_TreeNode> copiedTreeNodes = new List<Rfa_Tb_TreeNode>();
            foreach (Rfa_Tb_TreeNode item in allTreeNodes)
            {
                Rfa_Tb_TreeNode _tempTreeNode = new Rfa_Tb_TreeNode();
                _tempTreeNode.Name = item.Name;
                _tempTreeNode.CreateBy = item.CreateBy;
                _tempTreeNode.CreateDate = item.CreateDate;
                _tempTreeNode.DeleteFlag = item.DeleteFlag;
                _tempTreeNode.OrderIndex = item.OrderIndex;
                _tempTreeNode.ParentId = item.ParentId;
                // RootId is copied unchanged, so the copies point at the same root IDs.
                _tempTreeNode.RootId = item.RootId;
                _tempTreeNode.Remark = item.Remark;
                _tempTreeNode.RoadPath = item.RoadPath;
                _tempTreeNode.UpdateBy = item.UpdateBy;
                _tempTreeNode.UpdateDate = item.UpdateDate;
                // Each copy is saved at once, so its generated Id exists before it is added to the
                // map.
                _DataContext.AddToRfa_Tb_TreeNode(_tempTreeNode);
                _DataContext.SaveChanges();
                // Maps each master id to its copy's id; for example, masters 10 and 11 copied as
                // 50 and 51 give 10 to 50 and 11 to 51.
                treeNodeMapperDic.Add(item.Id,_tempTreeNode.Id);
                copiedTreeNodes.Add(_tempTreeNode);
            }

            // Only the rows copied above are remapped; the library's own rows keep their ParentId.
            foreach (Rfa_Tb_TreeNode item in copiedTreeNodes)
            {
                // Top-level copies keep a null ParentId. A ParentId that is not a key in the map
                // throws, so every parent must be a row of the master table. With the map above,
                // copy 51 whose ParentId is 10 gets 50.
                if (item.ParentId != null)
                {
                    // A copied row's ParentId is a master id, and the map gives its copy.
                    item.ParentId = treeNodeMapperDic[(int)item.ParentId];
                }
            }
            // A second save writes the remapped ParentId values.
            _DataContext.SaveChanges();



        }
    }
}
