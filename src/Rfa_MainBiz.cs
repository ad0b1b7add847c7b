/*
 * Gives data access over an Entity Framework object context to a store of families, their types,
 * file contents, split file contents, parameter definitions and parameter values, and a tree of
 * directory nodes under root directories. The constructor picks one of two contexts by user type,
 * and every method then reads or writes through that one context for the object's lifetime. Read
 * methods run LINQ queries that are materialized at once with ToList or FirstOrDefault, and most
 * family list and search queries keep only families whose CategoryId is null, 2012, 2013 or 2014.
 * The AddNew methods, DeleteObject and DeleteSplitFile only stage changes in the context, which
 * SaveChanges then commits. The three cascade delete methods mark a family's related rows and the
 * family, then save everything in one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RFASTORE.EF;

namespace BRAVETIX.RfaStore.Biz
{
    /// <summary>
    /// Entities returned by the getters stay tracked by the same context that the delete methods
    /// use, so they can be passed straight to DeleteObject or the cascade deletes without attaching
    /// them first.
    /// </summary>
    public class Rfa_MainBiz
    {
        /// <summary>
        /// 上下文
        /// </summary>
        private BRAVETIX_RFASTORECONTEXT _dataContext;

        //revit版本
        int _revit2013 = 2013;
        /// <summary>
        /// These three values, together with a null CategoryId, form the filter that most family
        /// queries here apply. GetFamilyById, GetFamilyListById, GetFamilyListByGuids and the
        /// content, type and parameter lookups do not apply it.
        /// </summary>
        int _revit2012 = 2012;
        int _revit2014 = 2014;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="userType">用户类型：0-主库，其他-子库</param>
        public Rfa_MainBiz(int userType)
        {
            // Only 0 selects the main store context. Any other value, negative ones included,
            // selects the sub-store context, and the choice cannot change afterwards.
            if (userType == 0)
            {
                this._dataContext = EFFactory.GetBRAVETIXRfaStoreContext();
            }
            else
            {
                this._dataContext = EFFactory.GetSub_RfaStoreContext();
            }
        }

        /// <summary>
        /// 根据族Id查询
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Rfa_Tb_Family GetFamilyById(Guid id)
        {
            // FirstOrDefault gives null when no family has this ID, so callers must check the
            // result before using it. No CategoryId filter is applied here.
            return _dataContext.Rfa_Tb_Family.FirstOrDefault(x => x.ID == id);             
        }

        /// <summary>
        /// 根据guid查询
        /// </summary>
        /// <param name="fId"></param>
        /// <returns></returns>
        public List<Rfa_Tb_Family> GetFamilyListById(Guid fId)
        {
            // The match is the same as in GetFamilyById, but an absent ID gives an empty list
            // instead of null.
            return _dataContext.Rfa_Tb_Family.Where(x => x.ID == fId).ToList();   
        }

        
        /// <summary>
        /// 族列表查询，根据guids集合
        /// </summary>
        /// <param name="fIds"></param>
        /// <returns></returns>
        public List<Rfa_Tb_Family> GetFamilyListByGuids(List<Guid> fIds)
        {
            // fIds.Contains is translated into an IN test, so fIds must be non-null, and an empty
            // fIds yields an empty list. IDs with no row are left out without notice, and the
            // result is sorted by CategoryName, then by FamilyName within a category.
            return _dataContext.Rfa_Tb_Family.Where(x => fIds.Contains(x.ID)).OrderBy
                            (x => x.CategoryName).ThenBy(x => x.FamilyName).ToList();   
        }

        /// <summary>
        /// 族列表查询
        /// </summary>
        /// <returns></returns>
        public List<Rfa_Tb_Family> GetFamilyListAll()
        {
            // This keeps rows whose CategoryId is null or equals 2012, 2013 or 2014. For example,
            // a family with CategoryId 2015 is excluded here and from every other query that
            // repeats this predicate.
            return _dataContext.Rfa_Tb_Family.Where(x => (x.CategoryId == null) || (x.CategoryId == _revit2012 || x.CategoryId == _revit2013 || x.CategoryId == _revit2014)).ToList();
        }

        /// <summary>
        /// 族列表查询,在创建时间范围内按下载量排序
        /// </summary>
        /// <returns></returns>
        public List<Rfa_Tb_Family> GetFamilyListByDateTime(DateTime from, DateTime to, int nums)
        {
            // Both date bounds are inclusive, and the category filter runs before the date filter
            // and the sort. For example, with from and to spanning one month and nums 5, the
            // result is the five filtered families created in that span with the highest
            // DownloadTimes. With nums 0 the list is empty, and ties in DownloadTimes have no
            // defined order.
            return _dataContext.Rfa_Tb_Family
                .Where(x => (x.CategoryId == null) || (x.CategoryId == _revit2012 || x.CategoryId == _revit2013 || x.CategoryId == _revit2014))
                .Where(x => x.CreateDate >= from && x.CreateDate <= to)
                .OrderByDescending(x => x.DownloadTimes).Take(nums).ToList();   
        }

        /// <summary>
        /// 获取族库中所有族下载量总和
        /// </summary>
        /// <returns></returns>
        public int GetFamilyDownloadTimes()
        {
            int times = 0;

            // DownloadTimes is nullable, so Sum yields null when no row passes the filter, and ??
            // turns that into 0. Rows whose DownloadTimes is null add nothing to the total.
            times = _dataContext.Rfa_Tb_Family.Where(x => (x.CategoryId == null) || (x.CategoryId == _revit2012 || x.CategoryId == _revit2013 || x.CategoryId == _revit2014)).Sum(x => x.DownloadTimes) ?? 0;
            
            return times;
        }
       

        /// <summary>
        /// 自定义名称查询
        /// </summary>
        /// <param name="treeId">目录Id</param>
        /// <returns></returns>
        public List<string> GetCustomNamesOnTreeNode(int treeId)
        {
            // Distinct runs in the query, so each CustomName appears once. Null names collapse
            // into a single null entry, and the order of the list is not set by the query.
            List<string> ret = _dataContext.Rfa_Tb_Family.Where(x => (x.CategoryId == null) || (x.CategoryId == _revit2012 || x.CategoryId == _revit2013 || x.CategoryId == _revit2014))
                .Where(x => x.TreeNodeId == treeId).Select(x => x.CustomName).Distinct().ToList();
            
            return ret;
        }

        /// <summary>
        /// 获取该目录结构下所有族信息
        /// </summary>
        /// <param name="treeId">目录结构Id</param>
        /// <returns></returns>
        public List<Rfa_Tb_Family> GetFamilyByTreeNodeId(int treeId)
        {
            // Only families on this exact node are returned, not those on its descendants.
            // GetFamilyByTreeNodeIdAsParentId covers the whole subtree.
            return _dataContext.Rfa_Tb_Family.Where(x => (x.CategoryId == null) || (x.CategoryId == _revit2012 || x.CategoryId == _revit2013 || x.CategoryId == _revit2014))
                                .Where(x => x.TreeNodeId != null && x.TreeNodeId == treeId).ToList();   
        }

        /// <summary>
        /// 获取该目录结构所有简化族信息
        /// </summary>
        /// <param name="treeId">目录结构Id</param>
        /// <returns></returns>
        public List<Tb_FamilyPart> GetFamilyByTreeNodeId2(int treeId)
        {
            // The projection happens inside the database query, so only ID, FamilyName, CustomName
            // and IsRevitFamily are read, not whole family rows. Each method with the 2 suffix
            // returns this slimmer Tb_FamilyPart form.
            var result = _dataContext.Rfa_Tb_Family.Where(x => (x.CategoryId==null) || (x.CategoryId == _revit2012 || x.CategoryId == _revit2013 || x.CategoryId == _revit2014)).
                Where(x => x.TreeNodeId != null && x.TreeNodeId == treeId).Select(x => 
                    new Tb_FamilyPart() { ID = x.ID, FamilyName = x.FamilyName, CustomName = x.CustomName, IsRevitFamily = (int)x.IsRevitFamily }).ToList();
                        

            return result;
        }

        /// <summary>
        /// 根据目录结构Id和自定义名称获取
        /// </summary>
        /// <param name="treeId"></param>
        /// <param name="cusName"></param>
        /// <returns></returns>
        public List<Rfa_Tb_Family> GetFamilyByTreeNodeIdAndCustomName(int treeId, string cusName)
        {
            // Node and CustomName are both exact matches, not substring tests.
            return _dataContext.Rfa_Tb_Family.Where(x => (x.CategoryId == null) || (x.CategoryId == _revit2012 || x.CategoryId == _revit2013 || x.CategoryId == _revit2014))
                                .Where(x => x.TreeNodeId == treeId && x.CustomName == cusName).ToList();   
        }

        /// <summary>
        /// 根据目录结构Id和自定义名称获取
        /// </summary>
        /// <param name="treeId"></param>
        /// <param name="cusName"></param>
        /// <returns></returns>
        public List<Tb_FamilyPart> GetFamilyByTreeNodeIdAndCustomName2(int treeId, string cusName)
        {
            // The filter is the same as in GetFamilyByTreeNodeIdAndCustomName, projected to
            // Tb_FamilyPart.
            var result = _dataContext.Rfa_Tb_Family.Where(x => (x.CategoryId == null) || (x.CategoryId == _revit2012 || x.CategoryId == _revit2013 || x.CategoryId == _revit2014))
                                .Where(x => x.TreeNodeId == treeId && x.CustomName == cusName).Select(x =>
                        new Tb_FamilyPart() { ID = x.ID, FamilyName = x.FamilyName, CustomName = x.CustomName, IsRevitFamily = (int)x.IsRevitFamily }
                    ).ToList();

            return result;
        }
        
        /// <summary>
        /// 获取所有子目录下族信息（包括本级）
        /// </summary>
        /// <param name="treeId">父目录Id</param>
        /// <returns></returns>
        public List<Rfa_Tb_Family> GetFamilyByTreeNodeIdAsParentId(int treeId)
        {
            // The list starts empty because GetAllTreeNodesByParentId only appends to it. After
            // the call it holds treeId and every descendant ID.
            List<int> treeIds = new List<int>();

            GetAllTreeNodesByParentId(ref treeIds, treeId);

            // The collected IDs are sent as one IN list. The subtree walk costs one query per
            // node, and the families are then fetched in this single query.
            return _dataContext.Rfa_Tb_Family.Where(x => (x.CategoryId == null) || (x.CategoryId == _revit2012 || x.CategoryId == _revit2013 || x.CategoryId == _revit2014))
                                .Where(x => x.TreeNodeId != null && treeIds.Contains(x.TreeNodeId)).ToList();   
        }

        /// <summary>
        /// 获取所有子目录下族信息（包括本级）
        /// </summary>
        /// <param name="treeId">父目录Id</param>
        /// <returns></returns>
        public List<Tb_FamilyPart> GetFamilyByTreeNodeIdAsParentId2(int treeId)
        {
            // This does the same subtree walk as GetFamilyByTreeNodeIdAsParentId, but projects the
            // result to Tb_FamilyPart.
            List<int> treeIds = new List<int>();

            GetAllTreeNodesByParentId(ref treeIds, treeId);

            var result = _dataContext.Rfa_Tb_Family.Where(x => (x.CategoryId == null) || (x.CategoryId == _revit2012 || x.CategoryId == _revit2013 || x.CategoryId == _revit2014))
                                .Where(x => x.TreeNodeId != null && treeIds.Contains(x.TreeNodeId)).Select(x =>
                        new Tb_FamilyPart() { ID = x.ID, FamilyName = x.FamilyName, CustomName = x.CustomName, IsRevitFamily = (int)x.IsRevitFamily }
                    ).ToList();

            return result;
        }

        /// <summary>
        /// 获取所有父节点下子节点Id
        /// </summary>
        /// <param name="treeIds"></param>
        /// <param name="treeId"></param>
        public void GetAllTreeNodesByParentId(ref List<int> treeIds, int treeId)
        {
            // The node is added before its children are visited, so IDs come out in depth-first
            // pre-order and treeId is always present, even if no node has that ID. Example: node 1
            // has children 2 and 3, and 2 has child 4. If the children come back as 2 then 3, the
            // list becomes [1, 2, 4, 3].
            treeIds.Add(treeId);

            // ToList runs this child query completely before the loop recurses, so each level's
            // reader is finished before the next query starts. Each visited node costs one
            // database round trip.
            List<int> ids = _dataContext.Rfa_Tb_TreeNode.Where(x => x.ParentId == treeId).Select(x => x.Id).ToList();

            foreach (int id in ids)
            {
                // The same list instance is passed down every level, so all descendants append to
                // one shared result.
                GetAllTreeNodesByParentId(ref treeIds,id);
            }
        }

        /// <summary>
        /// 根据目录结构Id、自定义名称、族名获取族
        /// </summary>
        /// <param name="treeId"></param>
        /// <param name="cusName"></param>
        /// <returns></returns>
        public List<Rfa_Tb_Family> GetFamilyByTreeNodeIdAndCustomNameAndFamilyName(int treeId, string cusName, string famName)
        {
            // All three values must match exactly. Any mismatch in node, CustomName or FamilyName
            // excludes the family.
            return _dataContext.Rfa_Tb_Family.Where(x => (x.CategoryId == null) || (x.CategoryId == _revit2012 || x.CategoryId == _revit2013 || x.CategoryId == _revit2014))
                                .Where(x => x.TreeNodeId == treeId && x.CustomName == cusName && x.FamilyName == famName).ToList();   
        }

        /// <summary>
        /// 获取在某些目录下的族集合
        /// </summary>
        /// <param name="listTreeNodeIds"></param>
        /// <returns></returns>
        public List<Rfa_Tb_Family> GetFamilyByTreeNodesAndCustomName(List<int> listTreeNodeIds, string cusName)
        {
            // This first finds the tree nodes whose Name equals cusName. A family can then match
            // by its own CustomName, or by sitting on a node with that name.
            List<int> lstNodes = _dataContext.Rfa_Tb_TreeNode.Where(x => x.Name == cusName).Select(x => x.Id).ToList();

            // Example: cusName Door, node 7 is named Door, and listTreeNodeIds is [7, 9]. Families
            // on node 7 match whatever their CustomName, families on node 9 match only if their
            // CustomName is Door, and families on any other node never match.
            return _dataContext.Rfa_Tb_Family.Where(x => (x.CategoryId == null) || (x.CategoryId == _revit2012 || x.CategoryId == _revit2013 || x.CategoryId == _revit2014)).Where(x => x.CustomName == cusName || lstNodes.Contains(x.TreeNodeId))
                        .Where(x => listTreeNodeIds.Contains(x.TreeNodeId)).ToList();   
        }

        
        /// <summary>
        /// 根据名称和型号获取族
        /// </summary>
        /// <param name="listTreeIds">不同种类的目录结构（如：建筑-楼梯，建筑-坡道）</param>
        /// <param name="mc">自定义名称</param>
        /// <param name="xh">族名称</param>
        /// <param name="zzs">制造商</param>
        /// <returns></returns>
        public List<Rfa_Tb_Family> GetFamilyByConditions(List<int> listTreeIds, string mc, string xh, string zzs)
        {
            // The four tests are joined with AND, and each string test is a substring match. A
            // family must sit on a listed node and contain mc in CustomName, xh in FamilyName and
            // zzs in Manufacturer.
            return _dataContext.Rfa_Tb_Family.Where(x => (x.CategoryId == null) || (x.CategoryId == _revit2012 || x.CategoryId == _revit2013 || x.CategoryId == _revit2014))
                                .Where(x => listTreeIds.Contains(x.TreeNodeId) && x.CustomName.Contains(mc) && x.FamilyName.Contains(xh) && x.Manufacturer.Contains(zzs)).ToList();   
        }

        /// <summary>
        /// 根据名称和型号获取族
        /// </summary>
        /// <param name="listTreeIds">不同种类的目录结构（如：建筑-楼梯，建筑-坡道）</param>
        /// <param name="mc">自定义名称</param>
        /// <param name="xh">族名称</param>
        /// <returns></returns>
        public List<Rfa_Tb_Family> GetFamilyByConditionsOr(List<int> listTreeIds, string mc, string xh)
        {
            // The node test is required, and then either substring test is enough. For example, a
            // family whose FamilyName contains xh matches even if its CustomName does not contain
            // mc.
            return _dataContext.Rfa_Tb_Family.Where(x => (x.CategoryId == null) || (x.CategoryId == _revit2012 || x.CategoryId == _revit2013 || x.CategoryId == _revit2014))
                                .Where(x => listTreeIds.Contains(x.TreeNodeId) && (x.CustomName.Contains(mc) || x.FamilyName.Contains(xh))).ToList();   
        }

        /// <summary>
        /// 根据名称和型号获取族类型
        /// </summary>
        /// <param name="listTreeIds">不同种类的目录结构（如：建筑-楼梯，建筑-坡道）</param>
        /// <param name="famIds">族Id集合</param>
        /// <param name="gg">族类型名称</param>
        /// <returns></returns>
        public List<Rfa_Tb_FamilyTypes> GetFamilyTypesByConditionsOr(List<int> listTreeIds, List<Guid> famIds, string gg)
        {
            // This first step gathers the IDs of filtered families on the listed nodes. The type
            // query below then uses those IDs.
            List<Guid> listFam = _dataContext.Rfa_Tb_Family.Where(x => (x.CategoryId == null) || (x.CategoryId == _revit2012 || x.CategoryId == _revit2013 || x.CategoryId == _revit2014))
                                .Where(x => listTreeIds.Contains(x.TreeNodeId)).Select(x => x.ID).ToList();   

            // && binds tighter than ||, so the test reads as (family in listFam and Name contains
            // gg) or family in famIds. A type whose family is in famIds is returned whatever its
            // name or node, and one whose family is only in listFam must also contain gg.
            return _dataContext.Rfa_Tb_FamilyTypes.Where(x => listFam.Contains(x.FamilyId)
                                    && x.Name.Contains(gg) || famIds.Contains(x.FamilyId)).ToList();         
        }

        /// <summary>
        /// 根据族Id和型号名称获取类型
        /// </summary>
        /// <param name="famIds">族Id集合</param>
        /// <param name="gg">类型名称</param>
        /// <returns></returns>
        public List<Rfa_Tb_FamilyTypes> GetFamilyTypesByConditions(List<Guid> famIds, string gg,string bm)
        {
            // All three conditions must hold: the family is in famIds, Name contains gg and
            // TypeCode contains bm. Unlike GetFamilyTypesByConditionsOr, no node or category
            // filter is involved.
            return _dataContext.Rfa_Tb_FamilyTypes.Where(x => famIds.Contains(x.FamilyId) && x.Name.Contains(gg) && x.TypeCode.Contains(bm)).ToList();
            }

        /// <summary>
        /// 根据famId获取族内容
        /// </summary>
        /// <param name="fmId"></param>
        /// <returns></returns>
        public Rfa_Tb_Family_Content GetFamilyContentByFamilyId(Guid fmId)
        {
            // Only the first content row for the family is returned, or null if there is none.
            // GetFamilyContentListByFamilyIds returns all rows for many families.
            return _dataContext.Rfa_Tb_Family_Content.FirstOrDefault(x => x.FamilyId == fmId);
        }

        /// <summary>
        /// 根据famId获取族拆分文件内容
        /// </summary>
        /// <param name="fmId"></param>
        /// <returns></returns>
        public List<Rfa_Tb_Family_SplitFileContent> GetFamilySplitFileContentByFamilyId(Guid fmId)
        {
            // A family can have many split file rows, so this returns a list, which is empty when
            // there are none.
            return _dataContext.Rfa_Tb_Family_SplitFileContent.Where(x => x.FamilyId == fmId).ToList();
        }

        /// <summary>
        /// 根据fmIds获取族内容
        /// </summary>
        /// <param name="fmIds"></param>
        /// <returns></returns>
        public List<Rfa_Tb_Family_Content> GetFamilyContentListByFamilyIds(List<Guid> fmIds)
        {
            // This and the following ID-set lookups translate fmIds.Contains into an IN test, so
            // fmIds must be non-null. None of them applies the CategoryId filter.
            return _dataContext.Rfa_Tb_Family_Content.Where(x => fmIds.Contains(x.FamilyId)).ToList();
        }

        /// <summary>
        /// 根据famIds获取族拆分文件内容
        /// </summary>
        /// <param name="fmIds"></param>
        /// <returns></returns>
        public List<Rfa_Tb_Family_SplitFileContent> GetFamilySplitFileContentListByFamilyIds(List<Guid> fmIds)
        {
            return _dataContext.Rfa_Tb_Family_SplitFileContent.Where(x => fmIds.Contains(x.FamilyId)).ToList();
        }

        /// <summary>
        /// 根据famIds获取族类型集合
        /// </summary>
        /// <param name="fmIds"></param>
        /// <returns></returns>
        public List<Rfa_Tb_FamilyTypes> GetFamilyTypesListByFamilyIds(List<Guid> fmIds)
        {
            return _dataContext.Rfa_Tb_FamilyTypes.Where(x => fmIds.Contains(x.FamilyId)).ToList();
        }

        /// <summary>
        /// 根据famIds获取族类型内容集合
        /// </summary>
        /// <param name="fmIds"></param>
        /// <returns></returns>
        public List<Rfa_Tb_FamilyType_Content> GetFamilyTypeContentListByFamilyIds(List<Guid> fmIds)
        {
            return _dataContext.Rfa_Tb_FamilyType_Content.Where(x => fmIds.Contains(x.FamilyId)).ToList();
        }

        /// <summary>
        /// 根据famIds获取族参数定义
        /// </summary>
        /// <param name="fmIds"></param>
        /// <returns></returns>
        public List<Rfa_Tb_ParameterDef> GetParameterDefListByFamilyIds(List<Guid> fmIds)
        {
            // Definitions are matched through their Rfa_Tb_Family navigation's ID rather than
            // through their own FamilyId, which GetParameterDefByFamilyId uses.
            return _dataContext.Rfa_Tb_ParameterDef.Where(x => fmIds.Contains(x.Rfa_Tb_Family.ID)).ToList();
        }

         /// <summary>
        /// 根据famIds获取族参数值
        /// </summary>
        /// <param name="fmIds"></param>
        /// <returns></returns>
        public List<Rfa_Tb_ParameterValue> GetParameterValueListByFamilyIds(List<Guid> fmIds)
        {
            // Values are linked to families through their type. A value is returned when its
            // Rfa_Tb_FamilyTypes belongs to one of fmIds.
            return _dataContext.Rfa_Tb_ParameterValue.Where(x => fmIds.Contains(x.Rfa_Tb_FamilyTypes.FamilyId)).ToList();
        }

        /// <summary>
        /// 根据famId获取族类型内容集合
        /// </summary>
        /// <param name="fmId"></param>
        /// <returns></returns>
        public List<Rfa_Tb_FamilyType_Content> GetFamilyTypeContentByFamilyId(Guid fmId)
        {
            return _dataContext.Rfa_Tb_FamilyType_Content.Where(x => x.FamilyId == fmId).ToList();
        }

        /// <summary>
        /// 根据famId获取族参数定义集合
        /// </summary>
        /// <param name="fmId"></param>
        /// <returns></returns>
        public List<Rfa_Tb_ParameterDef> GetParameterDefByFamilyId(Guid fmId)
        {
            return _dataContext.Rfa_Tb_ParameterDef.Where(x => x.FamilyId == fmId).ToList();
        }

        /// <summary>
        /// 根据famTypeIds获取族参数值
        /// </summary>
        /// <param name="famTypeIds"></param>
        /// <returns></returns>
        public List<Rfa_Tb_ParameterValue> GetParameterValueByFamilyTypeId(List<Guid> famTypeIds)
        {
            // This matches on each value's own FamilyTypeId, so values for several types come back
            // in one query.
            return _dataContext.Rfa_Tb_ParameterValue.Where(x => famTypeIds.Contains(x.FamilyTypeId)).ToList();
        }

        /// <summary>
        /// 根据typeId获取族参数值
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public List<Rfa_Tb_ParameterValue> GetParameterValueByTypeId(Guid typeId)
        {
            return _dataContext.Rfa_Tb_ParameterValue.Where(x => x.FamilyTypeId == typeId).ToList();
        }

        /// <summary>
        /// 根据famId获取族参数值
        /// </summary>
        /// <param name="famId"></param>
        /// <returns></returns>
        public List<Rfa_Tb_ParameterValue> GetParameterValueByFamilyId(Guid famId)
        {
            // Here the family is reached through the value's parameter definition, not its type,
            // unlike GetParameterValueListByFamilyIds.
            return _dataContext.Rfa_Tb_ParameterValue.Where(x => x.Rfa_Tb_ParameterDef.FamilyId == famId).ToList();
        }
        
        /// <summary>
        /// 根据famId获取族类型
        /// </summary>
        /// <param name="fmId"></param>
        /// <returns></returns>
        public List<Rfa_Tb_FamilyTypes> GetFamilyTypesByFamilyId(Guid fmId)
        {
            return _dataContext.Rfa_Tb_FamilyTypes.Where(x => x.FamilyId == fmId).ToList();
        }

        /// <summary>
        /// 根据Id获取族类型
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<Rfa_Tb_FamilyTypes> GetFamilyTypesById(Guid id)
        {
            // A single ID still yields a list, which is empty when the ID is absent.
            return _dataContext.Rfa_Tb_FamilyTypes.Where(x => x.ID == id).ToList();
        }
        
        /// <summary>
        /// 根据typeID获取族类型内容
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public Rfa_Tb_FamilyType_Content GetFamilyTypeContentByTypeId(Guid typeId)
        {
            // Returns null when the type has no content row. DeleteFamilyTypeAndOthers accepts
            // that null.
            return _dataContext.Rfa_Tb_FamilyType_Content.FirstOrDefault(x => x.FamilyTypeId == typeId);
        }


        /// <summary>
        /// 获取根目录结构
        /// </summary>
        /// <returns></returns>
        public List<Rfa_Tb_RootDirectory> GetRootDirectoryListAll()
        {
            // Returns every root directory, with no filter or ordering.
            return _dataContext.Rfa_Tb_RootDirectory.ToList();
        }

        /// <summary>
        /// 获取某根目录下的所有目录结构
        /// </summary>
        /// <param name="noParent">是否获取无父节点的目录结构</param>
        /// <returns></returns>
        public List<Rfa_Tb_TreeNode> GetTreeNodeListByRootId(int rootId,bool noParent)
        {
            // This first query keeps every node under the root, top-level or not.
            List<Rfa_Tb_TreeNode> treeNodes = _dataContext.Rfa_Tb_TreeNode.Where(x => x.RootId == rootId).ToList();

            if (noParent)
            {
                // When noParent is true, the list is replaced by a second query that keeps only
                // top-level nodes of the root, those with ParentId null.
                treeNodes = _dataContext.Rfa_Tb_TreeNode.Where(x => x.ParentId == null && x.RootId == rootId).ToList();
            }

            return treeNodes;
        }

        /// <summary>
        /// 获取某节点下的子节点目录结构
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public List<Rfa_Tb_TreeNode> GetTreeNodeListByParentId(int pId)
        {
            // Children are ordered by OrderIndex, then by Name where OrderIndex is equal.
            // Top-level nodes have ParentId null, so they never appear here.
            return _dataContext.Rfa_Tb_TreeNode.Where(x => x.ParentId != null && x.ParentId == pId).OrderBy(x => x.OrderIndex).ThenBy(x => x.Name).ToList();                
        }

        /// <summary>
        /// 获取某节点信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Rfa_Tb_TreeNode GetTreeNodeById(int id)
        {
            return _dataContext.Rfa_Tb_TreeNode.FirstOrDefault(x => x.Id == id);
        }


        /// <summary>
        /// 删除对象    
        /// </summary>
        /// <param name="obj"></param>
        public void DeleteObject(object obj)
        {
            // This only marks obj as deleted in the context, and nothing leaves the database until
            // SaveChanges. obj must be an entity tracked by this context, such as one returned by
            // this class's getters.
            this._dataContext.DeleteObject(obj);            
        }

        /// <summary>
        /// 删除族拆分文件内容
        /// </summary>
        public void DeleteSplitFile(Rfa_Tb_Family_SplitFileContent tb_sf)
        {
            // A null argument is ignored. The row is removed only on the next SaveChanges.
            if (tb_sf != null)
            {
                this._dataContext.DeleteObject(tb_sf);
            }
        }

        /// <summary>
        /// 删除族拆分文件内容集合
        /// </summary>
        public void DeleteSplitFile(List<Rfa_Tb_Family_SplitFileContent> listSf)
        {
            // A null list is ignored. Each item is marked, and the deletes take effect on the next
            // SaveChanges.
            if (listSf != null)
            {
                foreach (Rfa_Tb_Family_SplitFileContent sf in listSf)
                {
                    this._dataContext.DeleteObject(sf);
                }
            }
        }

        /// <summary>
        /// 删除某族及参数定义，参数法值，族类型内容，族类型，族内容，族拆分内容
        /// </summary>
        /// <param name="tb_paramValue"></param>
        /// <param name="tb_paramDef"></param>
        /// <param name="tb_famType_Content"></param>
        /// <param name="tb_famTypes"></param>
        /// <param name="tb_famContent"></param>
        /// <param name="tb_family"></param>
        /// <param name="lstSplits"></param>
        public void DeleteFamilyAndOthers(List<Rfa_Tb_ParameterValue> tb_paramValue, List<Rfa_Tb_ParameterDef> tb_paramDef, List<Rfa_Tb_FamilyType_Content> tb_famType_Content, List<Rfa_Tb_FamilyTypes> tb_famTypes, Rfa_Tb_Family_Content tb_famContent, Rfa_Tb_Family tb_family, List<Rfa_Tb_Family_SplitFileContent> lstSplits)
        {
            // The first four lists are looped without null checks, so they must be non-null,
            // though empty is fine. tb_famContent and lstSplits may be null. Dependent rows are
            // marked before the family itself.
            foreach(Rfa_Tb_ParameterValue paramValue in tb_paramValue)
            {
                this._dataContext.DeleteObject(paramValue);
            }

            foreach (Rfa_Tb_ParameterDef paramDef in tb_paramDef)
            {
                this._dataContext.DeleteObject(paramDef);
            }

            foreach (Rfa_Tb_FamilyType_Content famTypeContent in tb_famType_Content)
            {
                this._dataContext.DeleteObject(famTypeContent);
            }

            foreach (Rfa_Tb_FamilyTypes famType in tb_famTypes)
            {
                this._dataContext.DeleteObject(famType);
            }


            if (tb_famContent != null)
            {
                this._dataContext.DeleteObject(tb_famContent);
            }

            if (lstSplits != null)
            {
                foreach (Rfa_Tb_Family_SplitFileContent splitFile in lstSplits)
                {
                    this._dataContext.DeleteObject(splitFile);
                }
            }

            // The family is marked last, after every row that refers to it.
            this._dataContext.DeleteObject(tb_family);

            // Because SaveChanges runs in a transaction, either all of these deletes apply or, if
            // it throws, none do. It also commits any other change pending in the shared context,
            // such as earlier AddNew calls.
            this._dataContext.SaveChanges();
        }

        /// <summary>
        /// 级联删除族集合
        /// </summary>
        /// <param name="tb_paramValue"></param>
        /// <param name="tb_paramDef"></param>
        /// <param name="tb_famType_Content"></param>
        /// <param name="tb_famTypes"></param>
        /// <param name="tb_famContent"></param>
        /// <param name="tb_family"></param>
        /// <param name="lstSplits"></param>
        public void DeleteFamilyListAndOthers(List<Rfa_Tb_ParameterValue> tb_paramValue, List<Rfa_Tb_ParameterDef> tb_paramDef, List<Rfa_Tb_FamilyType_Content> tb_famType_Content, List<Rfa_Tb_FamilyTypes> tb_famTypes, List<Rfa_Tb_Family_Content> tb_famContent, List<Rfa_Tb_Family> tb_family, List<Rfa_Tb_Family_SplitFileContent> lstSplits)
        {
            // This uses the same pattern as DeleteFamilyAndOthers, but each list holds the rows of
            // all target families combined. Only tb_famContent and lstSplits may be null.
            foreach (Rfa_Tb_ParameterValue paramValue in tb_paramValue)
            {
                this._dataContext.DeleteObject(paramValue);
            }

            foreach (Rfa_Tb_ParameterDef paramDef in tb_paramDef)
            {
                this._dataContext.DeleteObject(paramDef);
            }

            foreach (Rfa_Tb_FamilyType_Content famTypeContent in tb_famType_Content)
            {
                this._dataContext.DeleteObject(famTypeContent);
            }

            foreach (Rfa_Tb_FamilyTypes famType in tb_famTypes)
            {
                this._dataContext.DeleteObject(famType);
            }

            if (tb_famContent != null)
            {
                foreach (Rfa_Tb_Family_Content famContent in tb_famContent)
                {
                    this._dataContext.DeleteObject(famContent);
                }
            }

            if (lstSplits != null){
                foreach (Rfa_Tb_Family_SplitFileContent splitFile in lstSplits)
                {
                    this._dataContext.DeleteObject(splitFile);
                }  
            }

            // tb_family is looped without a null check, so it must be non-null.
            foreach (Rfa_Tb_Family family in tb_family)
            {
                this._dataContext.DeleteObject(family);
            }
            

            // One save commits the deletes for all families together.
            this._dataContext.SaveChanges();
        }

        /// <summary>
        /// 删除族类型及其参数值和类型内容
        /// </summary>
        /// <param name="tb_paramValue"></param>
        /// <param name="tb_famType_Content"></param>
        /// <param name="tb_famType"></param>
        public void DeleteFamilyTypeAndOthers(List<Rfa_Tb_ParameterValue> tb_paramValue,Rfa_Tb_FamilyType_Content tb_famType_Content, Rfa_Tb_FamilyTypes tb_famType)
        {
            // tb_paramValue must be non-null. tb_famType_Content may be null, as when
            // GetFamilyTypeContentByTypeId found nothing.
            foreach (Rfa_Tb_ParameterValue paramValue in tb_paramValue)
            {
                this._dataContext.DeleteObject(paramValue);
            }

            if(tb_famType_Content!=null)
            {
                this._dataContext.DeleteObject(tb_famType_Content);
            }
            

            // The type is marked after its values and content.
            this._dataContext.DeleteObject(tb_famType);

            // This commits the type deletion together with any other pending changes in the
            // context.
            this._dataContext.SaveChanges();
        }

        /// <summary>
        /// 保存修改
        /// </summary>
        public int SaveChanges()
        {
            // Returns the count reported by the context's SaveChanges. This is the commit step for
            // the AddNew methods, DeleteObject and DeleteSplitFile, none of which save on their
            // own.
            return this._dataContext.SaveChanges();
        }

        /// <summary>
        /// 增加新族
        /// </summary>
        /// <param name="fam"></param>
        public void AddNewFamily(Rfa_Tb_Family fam)
        {
            // This only queues an insert. The row is written on SaveChanges, and until then the
            // query methods here, which read the database, do not return it.
            this._dataContext.AddToRfa_Tb_Family(fam);
        }

        /// <summary>
        /// 增加新族内容
        /// </summary>
        /// <param name="fc"></param>
        public void AddNewFamilyContent(Rfa_Tb_Family_Content fc)
        {
            // Like AddNewFamily, this only queues the row until SaveChanges.
            this._dataContext.AddToRfa_Tb_Family_Content(fc);
        }

        /// <summary>
        /// 新增族拆分内容信息
        /// </summary>
        /// <param name="fc"></param>
        public void AddNewFamilySplitFileContent(Rfa_Tb_Family_SplitFileContent fc)
        {
            this._dataContext.AddToRfa_Tb_Family_SplitFileContent(fc);
        }

        /// <summary>
        /// 增加族类型
        /// </summary>
        /// <param name="newFamType"></param>
        public void AddNewFamilyTypes(Rfa_Tb_FamilyTypes newFamType)
        {
            this._dataContext.AddToRfa_Tb_FamilyTypes(newFamType);
        }

        /// <summary>
        /// 增加族类型的内容
        /// </summary>
        /// <param name="newFamTypeContent"></param>
        public void AddNewFamilyTypeContent(Rfa_Tb_FamilyType_Content newFamTypeContent)
        {
            this._dataContext.AddToRfa_Tb_FamilyType_Content(newFamTypeContent);
        }

        /// <summary>
        /// 增加参数法值
        /// </summary>
        /// <param name="newParamValue"></param>
        public void AddNewParameterValue(Rfa_Tb_ParameterValue newParamValue)
        {
            // A parameter value refers to both a family type and a parameter definition, as the
            // navigations used in the queries above show. Adding the type, the definition and the
            // value before a single SaveChanges saves them together.
            this._dataContext.AddToRfa_Tb_ParameterValue(newParamValue);
        }

        /// <summary>
        /// 增加参数定义
        /// </summary>
        /// <param name="newParamDef"></param>
        public void AddNewParameterDef(Rfa_Tb_ParameterDef newParamDef)
        {
            // This only queues the definition. Call SaveChanges to write it.
            this._dataContext.AddToRfa_Tb_ParameterDef(newParamDef);
        }

    }
}
