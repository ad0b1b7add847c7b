/*
 * Tests the family store business layer against the databases the "store" collection fixture
 * provides. Before every test the constructor empties the family tables in both stores. The
 * helpers write through an Rfa_MainBiz: Family builds an unsaved entity, and AddFamilies and
 * AddWhole add entities and call SaveChanges. Most checks then read through a separate Rfa_MainBiz
 * or Rfa_Tb_ParameterBiz instance, not the writer. Tests cover lookups, category and folder
 * filtering, OR/AND search conditions and cascaded deletes, and several end by counting rows in
 * every listed table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RFASTORE.EF;
using Xunit;

namespace BRAVETIX.RfaStore.Biz.Tests
{
    [Collection("store")]
    public class FamilyTests
    {
        /// <summary>
        /// Dependent tables come before the tables they point to: values before definitions,
        /// content before types and families, families before tree nodes and root directories.
        /// Clear and the row-count checks walk this array in order, so keep a new table in that
        /// child-before-parent position.
        /// </summary>
        public static readonly string[] FamilyTables = { "Rfa_Tb_ParameterValue", "Rfa_Tb_ParameterDef", "Rfa_Tb_FamilyType_Content",
            "Rfa_Tb_FamilyTypes", "Rfa_Tb_Family_Content", "Rfa_Tb_Family_SplitFileContent", "Rfa_Tb_Family", "Rfa_Tb_TreeNode", "Rfa_Tb_RootDirectory" };

        /// <summary>
        /// xUnit builds a new instance of the class for each test, so this runs before every test
        /// and each test starts with all nine tables empty in both RfaStore and Sub_RfaStore.
        /// </summary>
        public FamilyTests()
        {
            StandInFixture.Clear(FamilyTables);
        }

        /// <summary>
        /// The ID is a fresh Guid on each call, so callers know the key before saving. CustomName
        /// is set equal to name, so a search on either field finds the family. The flag field is
        /// set to 1, the manufacturer is always "maker", and a null created value falls back to a
        /// fixed default.
        /// </summary>
        public static Rfa_Tb_Family Family(string name, int treeNodeId, int? categoryId = null, int? downloads = 0, DateTime? created = null)
        {
            return new Rfa_Tb_Family { ID = Guid.NewGuid(), FamilyName = name, CustomName = name, Manufacturer = "maker", CategoryName = "Doors",
                TreeNodeId = treeNodeId, CategoryId = categoryId, DownloadTimes = downloads, IsRevitFamily = 1, CreateDate = created ?? new DateTime(2024, 1, 1) };
        }

        /// <summary>
        /// userType picks the store: 0 writes the main store and 1 the sub store, as
        /// UserTypeOtherThanZeroReadsTheSubStore checks. All families are added before one
        /// SaveChanges. The returned list holds the caller's own objects, whose IDs were set by
        /// Family before the save.
        /// </summary>
        public static List<Rfa_Tb_Family> AddFamilies(int userType, params Rfa_Tb_Family[] families)
        {
            Rfa_MainBiz biz = new Rfa_MainBiz(userType);
            foreach (Rfa_Tb_Family f in families) biz.AddNewFamily(f);
            biz.SaveChanges();
            return families.ToList();
        }

        /// <summary>Adds a family with content, a split file, a type with content, a parameter and its value.</summary>
        private static Rfa_Tb_Family AddWhole(Rfa_MainBiz biz, string name)
        {
            // Tree node 1 is used for every whole family;
            // FamilyTypesByConditionsOrTakesTheOrBranch relies on that when it searches node 1.
            Rfa_Tb_Family fam = Family(name, 1);
            // Both keys are made before any row is added, so the type content and parameter value
            // can point at the type and definition in the same unsaved batch.
            Guid typeId = Guid.NewGuid(), defId = Guid.NewGuid();
            biz.AddNewFamily(fam);
            biz.AddNewFamilyContent(new Rfa_Tb_Family_Content { FamilyId = fam.ID, FileContent = new byte[] { 1, 2, 3 } });
            biz.AddNewFamilySplitFileContent(new Rfa_Tb_Family_SplitFileContent { ID = Guid.NewGuid(), FamilyId = fam.ID });
            biz.AddNewFamilyTypes(new Rfa_Tb_FamilyTypes { ID = typeId, FamilyId = fam.ID, Name = name + "-T1", TypeCode = "C1" });
            biz.AddNewFamilyTypeContent(new Rfa_Tb_FamilyType_Content { FamilyId = fam.ID, FamilyTypeId = typeId, Pic2d = new byte[] { 9 } });
            biz.AddNewParameterDef(new Rfa_Tb_ParameterDef { ID = defId, FamilyId = fam.ID, Name = "Width", StorageType = 2 });
            biz.AddNewParameterValue(new Rfa_Tb_ParameterValue { ID = Guid.NewGuid(), ParamDefId = defId, FamilyTypeId = typeId, StorageValue = "900" });
            // One save commits seven rows, one each in every FamilyTables entry except
            // Rfa_Tb_TreeNode and Rfa_Tb_RootDirectory.
            biz.SaveChanges();
            return fam;
        }

        [Fact]
        public void AddFamilyWithItsPartsAndDeleteIt()
        {
            Rfa_MainBiz biz = new Rfa_MainBiz(0);
            Guid id = AddWhole(biz, "Door").ID;

            // Reading through a second instance checks what was saved, rather than what the
            // writing instance holds.
            Rfa_MainBiz reader = new Rfa_MainBiz(0);
            Rfa_Tb_Family fam = reader.GetFamilyById(id);
            Assert.Equal("Door", fam.FamilyName);
            // xUnit compares byte arrays element by element, so this checks the stored file
            // content and not the array reference.
            Assert.Equal(new byte[] { 1, 2, 3 }, reader.GetFamilyContentByFamilyId(id).FileContent);
            // Assert.Single fails unless exactly one type exists, and it returns that type for the
            // lookups below.
            Rfa_Tb_FamilyTypes type = Assert.Single(reader.GetFamilyTypesByFamilyId(id));
            Assert.Equal(new byte[] { 9 }, reader.GetFamilyTypeContentByTypeId(type.ID).Pic2d);
            Assert.Single(reader.GetFamilyTypesById(type.ID));
            Assert.Equal("900", Assert.Single(reader.GetParameterValueByFamilyId(id)).StorageValue);
            Assert.Single(reader.GetParameterValueListByFamilyIds(new List<Guid> { id }));
            Assert.Single(reader.GetParameterDefListByFamilyIds(new List<Guid> { id }));
            Assert.Single(reader.GetParameterValueByFamilyTypeId(new List<Guid> { type.ID }));

            // the content and split files are marked here, so the delete below takes null for them
            reader.DeleteObject(reader.GetFamilyContentByFamilyId(id));
            // Marks the family's split file row for deletion, the same way the content row was
            // marked on the line above.
            reader.DeleteSplitFile(reader.GetFamilySplitFileContentByFamilyId(id));
            // The test expects a null split file to be accepted without an exception.
            reader.DeleteSplitFile((Rfa_Tb_Family_SplitFileContent)null);
            // Arguments run values, definitions, type content, types, content, family, split
            // files. No SaveChanges is called between the marks above and this call, so the test
            // expects this call to commit those marks as well.
            reader.DeleteFamilyAndOthers(reader.GetParameterValueByTypeId(type.ID), reader.GetParameterDefByFamilyId(id),
                reader.GetFamilyTypeContentByFamilyId(id), reader.GetFamilyTypesByFamilyId(id), null, fam, null);
            Assert.Null(new Rfa_MainBiz(0).GetFamilyById(id));
            // Also counts the tree node and root directory tables, which this test never fills, so
            // any stray row left by the delete fails the test.
            foreach (string table in FamilyTables)
                Assert.Equal(0, StandInFixture.Scalar("SELECT COUNT(*) FROM " + table));
        }

        [Fact]
        public void DeleteFamilyListAndOthersLeavesNoRow()
        {
            Rfa_MainBiz biz = new Rfa_MainBiz(0);
            List<Guid> ids = new List<Guid> { AddWhole(biz, "A").ID, AddWhole(biz, "B").ID };
            Rfa_MainBiz reader = new Rfa_MainBiz(0);
            // Same cascade as DeleteFamilyAndOthers but over lists for two families. Content and
            // split files are passed as lists here, not marked beforehand, so all seven kinds of
            // row go through this single call.
            reader.DeleteFamilyListAndOthers(reader.GetParameterValueListByFamilyIds(ids), reader.GetParameterDefListByFamilyIds(ids),
                reader.GetFamilyTypeContentListByFamilyIds(ids), reader.GetFamilyTypesListByFamilyIds(ids), reader.GetFamilyContentListByFamilyIds(ids),
                reader.GetFamilyListByGuids(ids), reader.GetFamilySplitFileContentListByFamilyIds(ids));
            foreach (string table in FamilyTables)
                Assert.Equal(0, StandInFixture.Scalar("SELECT COUNT(*) FROM " + table));
        }

        [Fact]
        public void DeleteFamilyTypeAndOthersKeepsTheFamily()
        {
            Rfa_MainBiz biz = new Rfa_MainBiz(0);
            Guid id = AddWhole(biz, "A").ID;
            // Single throws unless AddWhole produced exactly one type for the family.
            Rfa_Tb_FamilyTypes type = biz.GetFamilyTypesByFamilyId(id).Single();
            // Deletes only the type, its content and its parameter values, and uses the same
            // instance that did the writing.
            biz.DeleteFamilyTypeAndOthers(biz.GetParameterValueByTypeId(type.ID), biz.GetFamilyTypeContentByTypeId(type.ID), type);
            Rfa_MainBiz reader = new Rfa_MainBiz(0);
            Assert.Empty(reader.GetFamilyTypesByFamilyId(id));
            Assert.Empty(reader.GetParameterValueByFamilyId(id));
            // The family row must survive the type delete; only the type-level rows are gone.
            Assert.NotNull(reader.GetFamilyById(id));
        }

        [Fact]
        public void FamilyQueriesHideOtherRevitVersions()
        {
            // Five families share node 7. The one with a null CategoryId and the ones with 2012,
            // 2013 and 2014 are expected to show, and the one with 2011 to be hidden.
            List<Rfa_Tb_Family> all = AddFamilies(0, Family("N", 7, null), Family("V11", 7, 2011), Family("V12", 7, 2012), Family("V13", 7, 2013), Family("V14", 7, 2014));
            Rfa_MainBiz biz = new Rfa_MainBiz(0);
            string[] visible = { "N", "V12", "V13", "V14" };
            // Each list is sorted by name before comparing, because the test makes no claim about
            // the order the queries return.
            Assert.Equal(visible, biz.GetFamilyListAll().Select(f => f.FamilyName).OrderBy(n => n));
            Assert.Equal(visible, biz.GetFamilyByTreeNodeId(7).Select(f => f.FamilyName).OrderBy(n => n));
            Assert.Equal(visible, biz.GetCustomNamesOnTreeNode(7).OrderBy(n => n));
            // Empty strings for all three text conditions are expected to filter nothing, leaving
            // just the node condition.
            Assert.Equal(visible, biz.GetFamilyByConditions(new List<int> { 7 }, "", "", "").Select(f => f.FamilyName).OrderBy(n => n));
            // Even an exact custom-name lookup must not return the family with CategoryId 2011.
            Assert.Empty(biz.GetFamilyByTreeNodeIdAndCustomName(7, "V11"));
            Assert.Single(biz.GetFamilyByTreeNodeIdAndCustomName(7, "V12"));
            Assert.Single(biz.GetFamilyByTreeNodeIdAndCustomName2(7, "V13"));
            Assert.Single(biz.GetFamilyByTreeNodeIdAndCustomNameAndFamilyName(7, "V14", "V14"));
            // Lookup by IDs is not filtered by category: all five come back, the hidden one
            // included.
            Assert.Equal(5, biz.GetFamilyListByGuids(all.Select(f => f.ID).ToList()).Count);
        }

        [Fact]
        public void FamilyPartsAndConditions()
        {
            List<Rfa_Tb_Family> fams = AddFamilies(0, Family("Window", 3), Family("Door", 3), Family("Desk", 4));
            Rfa_MainBiz biz = new Rfa_MainBiz(0);
            // The node-4 query returns the Tb_FamilyPart projection, which still carries the ID,
            // name and flag of the one family on node 4.
            Tb_FamilyPart part = biz.GetFamilyByTreeNodeId2(4).Single();
            Assert.Equal(fams[2].ID, part.ID);
            Assert.Equal("Desk", part.FamilyName);
            Assert.Equal(1, part.IsRevitFamily);

            // Desk matches on its custom name, Door on its family name alone
            Assert.Equal(new[] { "Desk", "Door" }, biz.GetFamilyByConditionsOr(new List<int> { 3, 4 }, "Des", "Doo").Select(f => f.FamilyName).OrderBy(n => n));
            // Every family's manufacturer is "maker", so "mak" matches all three. Only Window
            // contains "Win", so the conditions narrow the result to one and must all hold
            // together.
            Assert.Single(biz.GetFamilyByConditions(new List<int> { 3, 4 }, "Win", "Win", "mak"));
            // Searches both nodes at once; only Desk has the custom name "Desk".
            Assert.Equal("Desk", biz.GetFamilyByTreeNodesAndCustomName(new List<int> { 3, 4 }, "Desk").Single().FamilyName);
        }

        [Fact]
        public void FamilyTypesByConditionsOrTakesTheOrBranch()
        {
            Rfa_MainBiz biz = new Rfa_MainBiz(0);
            Rfa_Tb_Family inFolder = AddWhole(biz, "In"), elsewhere = AddWhole(biz, "Out");
            // Moves Out to node 99 directly in SQL, so it can be reached only through the ID list
            // below.
            StandInFixture.Exec("UPDATE Rfa_Tb_Family SET TreeNodeId = 99 WHERE FamilyName = 'Out'");
            Rfa_MainBiz reader = new Rfa_MainBiz(0);
            // Out-T1 does not contain "In-" but comes back because its family is in the ID list,
            // so the ID branch ignores the name. In-T1 comes back through node 1.
            List<Rfa_Tb_FamilyTypes> types = reader.GetFamilyTypesByConditionsOr(new List<int> { 1 }, new List<Guid> { elsewhere.ID }, "In-");
            Assert.Equal(new[] { "In-T1", "Out-T1" }, types.Select(t => t.Name).OrderBy(n => n));
            // Node 1 holds In, but with the name "nothing" and no IDs the result is empty, so a
            // family found by node must also match the name.
            Assert.Empty(reader.GetFamilyTypesByConditionsOr(new List<int> { 1 }, new List<Guid>(), "nothing"));
            // Both types have TypeCode "C1" and so match "C"; the name "In-" leaves only In-T1.
            Assert.Single(reader.GetFamilyTypesByConditions(new List<Guid> { inFolder.ID, elsewhere.ID }, "In-", "C"));
        }

        [Fact]
        public void FamiliesByDateTimeAndDownloadTimes()
        {
            // With no families the total download count is expected to be 0, not an error.
            Assert.Equal(0, new Rfa_MainBiz(0).GetFamilyDownloadTimes());
            DateTime from = new DateTime(2024, 3, 1), to = new DateTime(2024, 3, 31, 23, 59, 59);
            // Before is one second before the range and Hidden has CategoryId 2011. First and Last
            // sit exactly on the two bounds and Middle lies inside.
            AddFamilies(0, Family("First", 1, null, 5, from), Family("Last", 1, 2012, 9, to), Family("Middle", 1, 2013, 1, from.AddDays(3)),
                Family("Before", 1, null, 50, from.AddSeconds(-1)), Family("Hidden", 1, 2011, 70, from));
            Rfa_MainBiz biz = new Rfa_MainBiz(0);
            // Within the range, First (5), Last (9) and Middle (1) remain. Sorting by downloads
            // descending and taking 2 gives Last then First, even though Middle is newer than
            // First.
            Assert.Equal(new[] { "Last", "First" }, biz.GetFamilyListByDateTime(from, to, 2).Select(f => f.FamilyName));
            // Both bounds are inclusive and Hidden and Before stay out, so a limit of 10 returns
            // exactly 3.
            Assert.Equal(3, biz.GetFamilyListByDateTime(from, to, 10).Count);
            // Sums every visible family whatever its date: 5 + 9 + 1 + 50 = 65. Hidden's 70 is
            // left out.
            Assert.Equal(65, biz.GetFamilyDownloadTimes());
        }

        [Fact]
        public void FamiliesUnderANodeReachGrandchildren()
        {
            StandInFixture.Exec("INSERT INTO Rfa_Tb_TreeNode (RootId, Name, ParentId, OrderIndex, DeleteFlag) VALUES (1, 'top', NULL, 1, 0)");
            // MAX(Id) gives the identity value just assigned, since the tables were cleared before
            // the test.
            int top = Convert.ToInt32(StandInFixture.Scalar("SELECT MAX(Id) FROM Rfa_Tb_TreeNode"));
            StandInFixture.Exec("INSERT INTO Rfa_Tb_TreeNode (RootId, Name, ParentId, OrderIndex) VALUES (1, 'child', " + top + ", 2)");
            // Assumes identity values are consecutive, so the child and grandchild are top + 1 and
            // top + 2.
            int child = top + 1;
            StandInFixture.Exec("INSERT INTO Rfa_Tb_TreeNode (RootId, Name, ParentId, OrderIndex) VALUES (1, 'grandchild', " + child + ", 3)");
            // Away sits on node 500, which is not under top, so it must be left out.
            AddFamilies(0, Family("AtTop", top), Family("AtChild", child), Family("AtGrandchild", child + 1), Family("Away", 500));
            Rfa_MainBiz biz = new Rfa_MainBiz(0);
            string[] expected = { "AtChild", "AtGrandchild", "AtTop" };
            Assert.Equal(expected, biz.GetFamilyByTreeNodeIdAsParentId(top).Select(f => f.FamilyName).OrderBy(n => n));
            // Both variants must reach the grandchild two levels below top.
            Assert.Equal(expected, biz.GetFamilyByTreeNodeIdAsParentId2(top).Select(f => f.FamilyName).OrderBy(n => n));
            // Starting from the grandchild, which has no children, returns only its own family.
            Assert.Equal(new[] { "AtGrandchild" }, biz.GetFamilyByTreeNodeIdAsParentId(child + 1).Select(f => f.FamilyName));
        }

        [Fact]
        public void DirectoryQueries()
        {
            StandInFixture.Exec("INSERT INTO Rfa_Tb_RootDirectory (ID, RootName, DeleteFlag) VALUES (1, 'Arch', 0)");
            StandInFixture.Exec("INSERT INTO Rfa_Tb_TreeNode (RootId, Name, ParentId, OrderIndex, DeleteFlag) VALUES (1, 'top', NULL, 1, 0)");
            int top = Convert.ToInt32(StandInFixture.Scalar("SELECT MAX(Id) FROM Rfa_Tb_TreeNode"));
            // Three children of top with order indexes 5, 5 and 4; b is inserted before a.
            StandInFixture.Exec("INSERT INTO Rfa_Tb_TreeNode (RootId, Name, ParentId, OrderIndex, DeleteFlag) VALUES (1, 'b', " + top + ", 5, 0), (1, 'a', " + top + ", 5, 0), (1, 'c', " + top + ", 4, 0)");
            Rfa_MainBiz biz = new Rfa_MainBiz(0);
            Assert.Equal("Arch", biz.GetRootDirectoryListAll().Single().RootName);
            // With false, all four nodes under root 1 are returned; with true, only top, the one
            // without a parent.
            Assert.Equal(4, biz.GetTreeNodeListByRootId(1, false).Count);
            Assert.Equal("top", biz.GetTreeNodeListByRootId(1, true).Single().Name);
            // c comes first with index 4. a and b tie at 5 and come back as a, b, against
            // insertion order, so ties are sorted by name.
            Assert.Equal(new[] { "c", "a", "b" }, biz.GetTreeNodeListByParentId(top).Select(t => t.Name));
            Assert.Equal("top", biz.GetTreeNodeById(top).Name);
        }

        [Fact]
        public void UserTypeOtherThanZeroReadsTheSubStore()
        {
            // User type 1 writes to Sub_RfaStore and 0 to RfaStore, so each store holds exactly
            // one family.
            AddFamilies(1, Family("InSub", 1));
            AddFamilies(0, Family("InMain", 1));
            Assert.Equal("InSub", new Rfa_MainBiz(1).GetFamilyListAll().Single().FamilyName);
            Assert.Equal("InMain", new Rfa_MainBiz(0).GetFamilyListAll().Single().FamilyName);
            Rfa_Tb_Family sub = new Rfa_MainBiz(1).GetFamilyListAll().Single();
            // Rfa_Tb_ParameterBiz follows the same rule: user type 1 finds the sub-store family
            // and user type 0 does not.
            Assert.NotNull(new Rfa_Tb_ParameterBiz(1).GetFamilyByFamilyId(sub.ID));
            Assert.Null(new Rfa_Tb_ParameterBiz(0).GetFamilyByFamilyId(sub.ID));
        }

        [Fact]
        public void ParameterDefinitionsAndValues()
        {
            Rfa_Tb_Family fam = AddWhole(new Rfa_MainBiz(0), "Door");
            Rfa_Tb_ParameterBiz biz = new Rfa_Tb_ParameterBiz(0);
            Rfa_Tb_FamilyTypes type = biz.GetFamilyTypesByFamilyId(fam.ID).Single();
            Assert.Equal(type.Name, biz.GetFamilyTypesByFamilyTypeId(type.ID).Name);
            Assert.Equal(new byte[] { 9 }, biz.GetFamilyType_ContentByFamilyTypeId(type.ID).Pic2d);
            // At this point AddWhole's Width is the only definition for the family.
            Rfa_Tb_ParameterDef width = biz.GetParameterDefByFamilyId1(fam.ID).Single();

            // Height is added before Depth, and both get GroupId 1, while Width has none set.
            biz.AddNewParameterDef(new Rfa_Tb_ParameterDef { ID = Guid.NewGuid(), FamilyId = fam.ID, Name = "Height", GroupId = 1 });
            Rfa_Tb_ParameterDef depth = new Rfa_Tb_ParameterDef { ID = Guid.NewGuid(), FamilyId = fam.ID, Name = "Depth", GroupId = 1 };
            biz.AddNewParameterDef(depth);
            biz.AddNewParameterValue(new Rfa_Tb_ParameterValue { ID = Guid.NewGuid(), ParamDefId = depth.ID, FamilyTypeId = type.ID, StorageValue = "40" });
            biz.SaveChanges();

            Rfa_Tb_ParameterBiz reader = new Rfa_Tb_ParameterBiz(0);
            // Depth comes before Height although it was added after it, so the reader sorts rather
            // than keeping insertion order, and Width comes first.
            Assert.Equal(new[] { "Width", "Depth", "Height" }, reader.GetParameterDefByFamilyId(fam.ID).Select(d => d.Name));
            Assert.Equal("Depth", reader.GetParameterDefByParamDefId(depth.ID).Name);
            Assert.Equal("40", reader.GetParameterValueByWhere(depth.ID, type.ID).StorageValue);
            // BindParameterVaule finds a value by definition and type, like
            // GetParameterValueByWhere above.
            Assert.Equal("900", reader.BindParameterVaule(width.ID, type.ID).StorageValue);
            Assert.Single(reader.GetParameterValueByParamDefId(width.ID));

            reader.DeleteObject(reader.BindParameterVaule(depth.ID, type.ID));
            reader.SaveChanges();
            Rfa_Tb_ParameterBiz after = new Rfa_Tb_ParameterBiz(0);
            // For a missing value, BindParameterVaule returns null while GetParameterValueByWhere
            // throws InvalidOperationException, so callers must handle the two differently.
            Assert.Null(after.BindParameterVaule(depth.ID, type.ID));
            Assert.Throws<InvalidOperationException>(() => after.GetParameterValueByWhere(depth.ID, type.ID));
        }
    }
}
