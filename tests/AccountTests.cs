using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity.Core;
using RFASTORE.EF;
using Xunit;

namespace BRAVETIX.RfaStore.Biz.Tests
{
    /// <summary>
    /// Users, roles, permissions, role assignments, departments and companies through Entity Framework.
    /// </summary>
    [Collection("store")]
    public class AccountTests
    {
        /// <summary>
        /// xUnit builds a new instance for every [Fact], so this runs before each test and no test
        /// sees rows left by another.
        /// </summary>
        public AccountTests()
        {
            StandInFixture.Clear("Rfa_Tb_User", "Rfa_Tb_Role", "Rfa_Tb_Jurisdiction", "Rfa_Tb_RoleAssignment", "Rfa_Tb_Department", "Rfa_Tb_Company");
        }

        private static Rfa_Tb_User User(int id, string name, int companyId, int departmentId, int userType)
        {
            return new Rfa_Tb_User { Id = id, UserName = name, UserPwd = name + "-pw", Email = name + "@rfa.test", CompanyId = companyId,
                DepartmentId = departmentId, UserType = userType, CreateDate = DateTime.Now };
        }

        private static void AddUsers(params Rfa_Tb_User[] users)
        {
            Rfa_UserBiz biz = new Rfa_UserBiz();
            foreach (Rfa_Tb_User u in users) biz.AddUserInfo(u);
        }

        [Fact]
        public void AddFindUpdateAndDeleteUsers()
        {
            // The three users fall in companies 10, 10 and 11, in departments 100, 101 and 101,
            // and have user types 0, 1 and 2. The lookups below filter on these values.
            AddUsers(User(1, "zhang", 10, 100, 0), User(2, "li", 10, 101, 1), User(3, "wang", 11, 101, 2));
            Rfa_UserBiz biz = new Rfa_UserBiz();
            Assert.Equal(2, biz.GetUserInfo("li", "li-pw").Id);
            Assert.Null(biz.GetUserInfo("li", "zhang-pw"));
            Assert.Equal("wang", biz.GetUserInfo(3).UserName);
            Assert.Equal(1, biz.GetUserInfoByName("zhang").Id);
            Assert.Equal(3, biz.GetUserInfoByEmail("wang@rfa.test").Id);
            // The expected ids show that GetAllUserInfo("zhang") returns every user except zhang.
            // The order is not fixed, so the ids are sorted before comparing.
            Assert.Equal(new[] { 2, 3 }, biz.GetAllUserInfo("zhang").Select(u => u.Id).OrderBy(i => i));
            Assert.Equal(new[] { 2 }, biz.GetUserListByUserType(1).Select(u => u.Id));

            Rfa_Tb_User li = biz.GetUserInfo(2);
            // Inside the block, renaming li to the existing "zhang" must fail. The name is set
            // back to "li" before the next UpdateUserInfo, which is then expected to save.
            StandInFixture.WithUniqueIndex("Rfa_Tb_User", "UserName", () =>
            {
                li.UserName = "zhang";
                Assert.Throws<UpdateException>(() => biz.UpdateUserInfo(li));
            });
            li.UserName = "li";
            li.RealName = "Li Lei";
            biz.UpdateUserInfo(li);
            biz.DeleteUserInof(1);
            // A new object reads back the update to user 2 and the deletion of user 1.
            Rfa_UserBiz after = new Rfa_UserBiz();
            Assert.Equal("Li Lei", after.GetUserInfo(2).RealName);
            Assert.Null(after.GetUserInfoByName("zhang"));
        }

        [Fact]
        public void UserLookupRules()
        {
            AddUsers(User(1, "zhang", 10, 100, 0), User(2, "li", 10, 101, 1), User(3, "wang", 11, 101, 2));
            Rfa_UserBiz biz = new Rfa_UserBiz();
            Assert.Null(biz.GetUserInfo("", ""));
            Assert.Null(biz.GetUserInfo("zhang", ""));
            // a company picks its users of at least the given type; -1 falls back to the department
            Assert.Equal(new[] { 2 }, biz.GetUserListInfoByCompanyAndDepartment(10, 0, 1).Select(u => u.Id));
            // Traced: company -1 switches to department 101, which holds users 2 (type 1) and 3
            // (type 2). Both come back even with type 9, so the type limit does not narrow this
            // path.
            Assert.Equal(new[] { 2, 3 }, biz.GetUserListInfoByCompanyAndDepartment(-1, 101, 9).Select(u => u.Id).OrderBy(i => i));
            // With no company and department 0, the result is null rather than an empty list.
            Assert.Null(biz.GetUserListInfoByCompanyAndDepartment(-1, 0, 0));
            // An unknown id throws for GetUserInfo by id, while the name and email lookups return
            // null for a miss.
            Assert.Throws<InvalidOperationException>(() => biz.GetUserInfo(99));
            Assert.Throws<InvalidOperationException>(() => biz.DeleteUserInof(99));
            // a user whose id is taken is not added, the failure is thrown, and the next add still saves
            Assert.Throws<UpdateException>(() => biz.AddUserInfo(User(2, "dup", 0, 0, 0)));
            biz.AddUserInfo(User(4, "zhao", 0, 0, 0));
            // "dup" cannot be found, so the failed add left nothing behind.
            Assert.Null(new Rfa_UserBiz().GetUserInfoByName("dup"));
            Assert.Equal(4, new Rfa_UserBiz().GetUserInfoByName("zhao").Id);
        }

        [Fact]
        public void LoginOverADictionary()
        {
            Rfa_UserBiz biz = new Rfa_UserBiz();
            // Login reads from this dictionary, keyed by user name, instead of the database.
            Dictionary<string, Rfa_Tb_User> users = new Dictionary<string, Rfa_Tb_User>
            {
                { "zhang", User(1, "zhang", 0, 0, 0) },
                { "li", User(2, "li", 0, 0, 0) }
            };
            // Login returns 1 for a matching name and password and 0 otherwise, including when the
            // dictionary is null.
            Assert.Equal(1, biz.Login(users, "li", "li-pw"));
            Assert.Equal(0, biz.Login(users, "li", "zhang-pw"));
            Assert.Equal(0, biz.Login(null, "li", "li-pw"));
        }

        [Fact]
        public void AddFindUpdateAndDeleteRoles()
        {
            Rfa_RoleBiz biz = new Rfa_RoleBiz();
            biz.AddNewRole(new Rfa_Tb_Role { RoleName = "Admin", JurisdictionId = 1 });
            biz.AddNewRole(new Rfa_Tb_Role { RoleName = "Admin", JurisdictionId = 2 });
            biz.AddNewRole(new Rfa_Tb_Role { RoleName = "Viewer", JurisdictionId = 2 });
            // The jurisdiction is added through its own business class so that
            // Rfa_RoleBiz.GetJurisdictionListAll can be checked below.
            new Rfa_JurisdictionBiz().AddNewJurisdiction(new Rfa_Tb_Jurisdiction { JurisdictionName = "Read" });

            Rfa_RoleBiz reader = new Rfa_RoleBiz();
            List<Rfa_Tb_Role> roles = reader.GetRoleListAll();
            Assert.Equal(3, roles.Count);
            // The indexes assume GetRoleListAll keeps insert order: roles[0] and roles[1] are the
            // two "Admin" roles and roles[2] is "Viewer".
            Rfa_Tb_Role first = reader.GetRoleById(roles[0].Id);
            Assert.Equal(2, reader.GetRoleListByRoleName("Admin").Count);
            // Looking up "Admin" while excluding the id of the first one leaves exactly the other
            // Admin, roles[1].
            Assert.Equal(roles[1].Id, reader.GetRoleListByNotIdAndName("Admin", first.Id).Single().Id);
            Assert.Equal("Read", reader.GetJurisdictionListAll().Single().JurisdictionName);

            // The role is changed on the object the reader returned and saved with SaveChanges,
            // with no explicit update call.
            first.RoleValue = "root";
            reader.SaveChanges();
            reader.DeleteRole(reader.GetRoleById(roles[2].Id));
            Rfa_RoleBiz after = new Rfa_RoleBiz();
            Assert.Equal("root", after.GetRoleById(first.Id).RoleValue);
            // A missing role gives null, unlike the user lookup by id, which throws.
            Assert.Null(after.GetRoleById(roles[2].Id));
        }

        [Fact]
        public void AddFindUpdateAndDeleteJurisdictions()
        {
            Rfa_JurisdictionBiz biz = new Rfa_JurisdictionBiz();
            biz.AddNewJurisdiction(new Rfa_Tb_Jurisdiction { JurisdictionName = "Read" });
            biz.AddNewJurisdiction(new Rfa_Tb_Jurisdiction { JurisdictionName = "Write" });
            // The role is added so that Rfa_JurisdictionBiz.GetRoleListAll and GetRoleByRoleId can
            // be checked.
            new Rfa_RoleBiz().AddNewRole(new Rfa_Tb_Role { RoleName = "Admin" });

            Rfa_JurisdictionBiz reader = new Rfa_JurisdictionBiz();
            List<Rfa_Tb_Jurisdiction> all = reader.GetJurisdictionListAll();
            Assert.Equal(new[] { "Read", "Write" }, all.Select(j => j.JurisdictionName));
            // Excluding the id of "Read" leaves only "Write".
            Assert.Equal("Write", reader.GetJurisdictionListByIdNot(all[0].Id).Single().JurisdictionName);
            Rfa_Tb_Role role = reader.GetRoleListAll().Single();
            Assert.Equal("Admin", reader.GetRoleByRoleId(role.Id).RoleName);

            // This uses the same pattern as the roles test: edit a fetched entity, then call
            // SaveChanges on the same object.
            reader.GetJurisdictionById(all[0].Id).JurisdictionValue = "r";
            reader.SaveChanges();
            reader.DeleteJurisdiction(reader.GetJurisdictionById(all[1].Id));
            Rfa_JurisdictionBiz after = new Rfa_JurisdictionBiz();
            Assert.Equal("r", after.GetJurisdictionListAll().Single().JurisdictionValue);
            Assert.Null(after.GetJurisdictionById(all[1].Id));
        }

        [Fact]
        public void AddFindUpdateAndDeleteRoleAssignments()
        {
            // Unlike the other tests, all three users are in company 10 here.
            AddUsers(User(1, "zhang", 10, 100, 0), User(2, "li", 10, 101, 1), User(3, "wang", 10, 101, 2));
            new Rfa_RoleBiz().AddNewRole(new Rfa_Tb_Role { RoleName = "Admin", JurisdictionId = 1 });
            new Rfa_RoleBiz().AddNewRole(new Rfa_Tb_Role { RoleName = "Viewer", JurisdictionId = 2 });
            Rfa_JurisdictionBiz jurisdictions = new Rfa_JurisdictionBiz();
            jurisdictions.AddNewJurisdiction(new Rfa_Tb_Jurisdiction { JurisdictionName = "Read" });
            jurisdictions.AddNewJurisdiction(new Rfa_Tb_Jurisdiction { JurisdictionName = "Write" });

            Rfa_RoleAssignmentBiz biz = new Rfa_RoleAssignmentBiz();
            // In insert order, roles[0] is "Admin" and roles[1] is "Viewer". Assignments are made
            // for user 1 with a single item and for users 2 and 3 with a list.
            List<Rfa_Tb_Role> roles = biz.GetAllRoles();
            biz.AddRoleAssignment(new Rfa_Tb_RoleAssignment { UserId = 1, RoleId = roles[0].Id });
            biz.AddRoleAssignment(new List<Rfa_Tb_RoleAssignment>
            {
                new Rfa_Tb_RoleAssignment { UserId = 2, RoleId = roles[1].Id },
                new Rfa_Tb_RoleAssignment { UserId = 3, RoleId = roles[1].Id }
            });

            Rfa_RoleAssignmentBiz reader = new Rfa_RoleAssignmentBiz();
            Assert.Equal(3, reader.GetAllRoleAssignment().Count);
            List<Rfa_Tb_RoleAssignment> viewers = reader.GetAllRoleAssignmentByRoleID(roles[1].Id);
            Assert.Equal(new[] { 2, 3 }, viewers.Select(r => r.UserId).OrderBy(i => i));
            Rfa_Tb_RoleAssignment first = reader.GetAllRoleAssignmentByUserID(1).Single();
            Assert.Equal(roles[0].Id, reader.GetRoleAssignmentByID(first.Id).RoleId);
            // A negative id gives null rather than throwing.
            Assert.Null(reader.GetRoleAssignmentByID(-5));

            first.Remark = "moved";
            reader.UpdateRoleAssignment(first);
            // The list was read through this same reader. RoleAssignmentFailuresReachTheCaller
            // shows that deleting entities obtained from another instance throws.
            reader.DeleteRoleAssignment(viewers);
            Rfa_RoleAssignmentBiz after = new Rfa_RoleAssignmentBiz();
            Assert.Equal("moved", after.GetAllRoleAssignment().Single().Remark);
            // Each delete here uses entities that "after" fetched itself. Deleting Viewer should
            // leave only Admin.
            after.DeleteRoleAssignment(after.GetRoleAssignmentByID(first.Id));
            after.DeleteRole(after.GetRoleInfoByRoleId(roles[1].Id));
            Rfa_RoleAssignmentBiz last = new Rfa_RoleAssignmentBiz();
            Assert.Empty(last.GetAllRoleAssignment());
            Assert.Equal("Admin", last.GetAllRoles().Single().RoleName);
        }

        [Fact]
        public void RoleAssignmentFailuresReachTheCaller()
        {
            new Rfa_RoleBiz().AddNewRole(new Rfa_Tb_Role { RoleName = "Admin" });
            Rfa_RoleAssignmentBiz biz = new Rfa_RoleAssignmentBiz();
            Rfa_Tb_Role role = biz.GetAllRoles().Single();
            biz.AddRoleAssignment(new Rfa_Tb_RoleAssignment { UserId = 1, RoleId = role.Id });
            Rfa_Tb_RoleAssignment first = biz.GetAllRoleAssignmentByUserID(1).Single();
            // While the unique (UserId, RoleId) index exists, every add or update that repeats a
            // pair must throw.
            StandInFixture.WithUniqueIndex("Rfa_Tb_RoleAssignment", "UserId, RoleId", () =>
            {
                Assert.Throws<UpdateException>(() => biz.AddRoleAssignment(new Rfa_Tb_RoleAssignment { UserId = 1, RoleId = role.Id }));
                // The second item in the batch collides. The final check shows that user 2, the
                // first item, was not saved either.
                Assert.Throws<UpdateException>(() => biz.AddRoleAssignment(new List<Rfa_Tb_RoleAssignment>
                {
                    new Rfa_Tb_RoleAssignment { UserId = 2, RoleId = role.Id },
                    new Rfa_Tb_RoleAssignment { UserId = 1, RoleId = role.Id }
                }));
                // A pair that does not repeat still saves on the same object after the earlier
                // failures.
                biz.AddRoleAssignment(new Rfa_Tb_RoleAssignment { UserId = 3, RoleId = role.Id });
                first.UserId = 3;
                // After the failed update, SaveRoleAssignment throws too, so the rejected change
                // stays pending on biz. UserId is set back to 1 before the block ends.
                Assert.Throws<UpdateException>(() => biz.UpdateRoleAssignment(first));
                Assert.Throws<UpdateException>(() => biz.SaveRoleAssignment());
                first.UserId = 1;
            });
            // A null list reaches the caller as NullReferenceException.
            Assert.Throws<NullReferenceException>(() => biz.AddRoleAssignment((List<Rfa_Tb_RoleAssignment>)null));
            Rfa_RoleAssignmentBiz other = new Rfa_RoleAssignmentBiz();
            // Each of these passes entities fetched by "other" to biz, which throws
            // InvalidOperationException instead of deleting them.
            Assert.Throws<InvalidOperationException>(() => biz.DeleteRoleAssignment(other.GetRoleAssignmentByID(first.Id)));
            Assert.Throws<InvalidOperationException>(() => biz.DeleteRoleAssignment(other.GetAllRoleAssignment()));
            Assert.Throws<InvalidOperationException>(() => biz.DeleteRole(other.GetRoleInfoByRoleId(role.Id)));
            // Only users 1 and 3 remain: every rejected add and delete above left the table
            // unchanged.
            Assert.Equal(new[] { 1, 3 }, new Rfa_RoleAssignmentBiz().GetAllRoleAssignment().Select(r => r.UserId).OrderBy(i => i));
        }

        [Fact]
        public void RoleAssignmentLookups()
        {
            // The users are in companies 10, 10 and 11 and have types 0, 1 and 1.
            AddUsers(User(1, "zhang", 10, 100, 0), User(2, "li", 10, 101, 1), User(3, "wang", 11, 101, 1));
            new Rfa_RoleBiz().AddNewRole(new Rfa_Tb_Role { RoleName = "Admin", JurisdictionId = 1 });
            Rfa_JurisdictionBiz jurisdictions = new Rfa_JurisdictionBiz();
            jurisdictions.AddNewJurisdiction(new Rfa_Tb_Jurisdiction { JurisdictionName = "Read" });
            jurisdictions.AddNewJurisdiction(new Rfa_Tb_Jurisdiction { JurisdictionName = "Write" });
            List<int> ids = jurisdictions.GetJurisdictionListAll().Select(j => j.Id).ToList();

            Rfa_RoleAssignmentBiz biz = new Rfa_RoleAssignmentBiz();
            Assert.Equal("li", biz.GetUserInfoById(2).UserName);
            Assert.Equal(3, biz.GetUserInfoByName("wang").Id);
            // company users leave out user type 0
            Assert.Equal(new[] { 2 }, biz.GetUserListByCompanyId(10).Select(u => u.Id));
            Assert.Equal(new[] { 2, 3 }, biz.GetUserListByUserType(1).Select(u => u.Id).OrderBy(i => i));
            // Only the "Admin" role comes back for user type 1, and none for type 2.
            Assert.Equal("Admin", biz.GetRoleListByUserType(1).Single().RoleName);
            Assert.Empty(biz.GetRoleListByUserType(2));
            // An id with no jurisdiction, such as 999, is skipped, and an empty id list gives an
            // empty result.
            Assert.Equal("Write", biz.GetJurisdictionListByRoleValues(new List<int> { ids[1], 999 }).Single().JurisdictionName);
            Assert.Empty(biz.GetJurisdictionListByRoleValues(new List<int>()));
            Assert.Equal("Read", biz.GetJurisdictionInfoById(ids[0]).JurisdictionName);
        }

        [Fact]
        public void AddFindUpdateAndDeleteDepartments()
        {
            Rfa_DepartmentBiz biz = new Rfa_DepartmentBiz();
            biz.AddDepartmentInfo(new Rfa_Tb_Department { DepartmentName = "Design", DepartmentValue = "d", CompanyId = 4, UpdateBy = "creator" });
            biz.AddDepartmentInfo(new Rfa_Tb_Department { DepartmentName = "Sales", DepartmentValue = "s", CompanyId = 4 });
            // A null department is accepted without an exception.
            biz.AddDepartmentInfo(null);

            Rfa_DepartmentBiz reader = new Rfa_DepartmentBiz();
            // The filter is Entity SQL text, in which "it" names the row being tested.
            Assert.Equal(4, reader.GetDepartmentList("it.DepartmentName = 'Sales'").Single().CompanyId);
            Rfa_Tb_Department design = reader.GetDepartmentInfoByName("Design");
            Assert.Equal("Design", reader.GetDepartmentInfo(design.Id).DepartmentName);
            Assert.Null(reader.GetDepartmentInfoByName("None"));
            // An unknown id throws here, and an unknown name gives null.
            Assert.Throws<InvalidOperationException>(() => reader.GetDepartmentInfo(-1));

            // Only DepartmentName, Remark and UpdateBy are copied over, and UpdateDate is set.
            // DepartmentValue "ignored" and CompanyId 9 are dropped, so the stored "d" and 4
            // remain.
            new Rfa_DepartmentBiz().UpdateDepartmentInfo(new Rfa_Tb_Department { Id = design.Id, DepartmentName = "Drawing", Remark = "r", UpdateBy = "editor", DepartmentValue = "ignored", CompanyId = 9 });
            Rfa_Tb_Department updated = new Rfa_DepartmentBiz().GetDepartmentInfo(design.Id);
            Assert.Equal(new object[] { "Drawing", "r", "editor", "d", 4 }, new object[] { updated.DepartmentName, updated.Remark, updated.UpdateBy, updated.DepartmentValue, updated.CompanyId });
            Assert.NotNull(updated.UpdateDate);
            // Updating an id that does not exist ends in NullReferenceException.
            Assert.Throws<NullReferenceException>(() => new Rfa_DepartmentBiz().UpdateDepartmentInfo(new Rfa_Tb_Department { Id = -1 }));
            StandInFixture.WithUniqueIndex("Rfa_Tb_Department", "DepartmentName", () =>
                Assert.Throws<UpdateException>(() => biz.AddDepartmentInfo(new Rfa_Tb_Department { DepartmentName = "Sales" })));

            new Rfa_DepartmentBiz().DeleteDepartmentInof(design.Id);
            Assert.Throws<InvalidOperationException>(() => biz.DeleteDepartmentInof(-1));
            biz.AddDepartmentInfo(new Rfa_Tb_Department { DepartmentName = "Support" });
            // A null filter returns every department. "Design" was deleted, which leaves "Sales"
            // and then "Support" in insert order.
            Assert.Equal(new[] { "Sales", "Support" }, new Rfa_DepartmentBiz().GetDepartmentList(null).Select(d => d.DepartmentName));
        }

        [Fact]
        public void AddFindUpdateAndDeleteCompanies()
        {
            Rfa_CompanyBiz biz = new Rfa_CompanyBiz();
            biz.AddCompanyInfo(new Rfa_Tb_Company { CompanyName = "Acme", CompanyDb = "AcmeDb", MaxNumber = 5, CreateBy = "creator" });
            biz.AddCompanyInfo(new Rfa_Tb_Company { CompanyName = "Bolt", CompanyDb = "BoltDb" });

            Rfa_CompanyBiz reader = new Rfa_CompanyBiz();
            Assert.Equal("BoltDb", reader.GetCompanyList("it.CompanyName = 'Bolt'").Single().CompanyDb);
            Rfa_Tb_Company acme = reader.GetCompanyInfoByName("Acme");
            Assert.Equal("AcmeDb", reader.GetCompanyInfo(acme.Id).CompanyDb);
            // An unknown company id gives null, whereas the same lookup for departments throws.
            Assert.Null(reader.GetCompanyInfo(-1));

            // Every field except MaxNumber and CreateBy is copied, so the stored 5 and "creator"
            // survive, as the assert below lists.
            new Rfa_CompanyBiz().UpdateCompanyInfo(new Rfa_Tb_Company { Id = acme.Id, CompanyName = "Acme Ltd", CompanyDb = "Db2", DbAccount = "sa", DbPwd = "pw",
                DbIpAddress = "127.0.0.1", Status = 1, Remark = "r", UpdateBy = "editor", MaxNumber = 99, CreateBy = "ignored" });
            Rfa_Tb_Company updated = new Rfa_CompanyBiz().GetCompanyInfo(acme.Id);
            Assert.Equal(new object[] { "Acme Ltd", "Db2", "sa", "pw", "127.0.0.1", 1, "r", "editor", 5, "creator" },
                new object[] { updated.CompanyName, updated.CompanyDb, updated.DbAccount, updated.DbPwd, updated.DbIpAddress, updated.Status, updated.Remark, updated.UpdateBy, updated.MaxNumber, updated.CreateBy });
            // Updating an id that does not exist ends in NullReferenceException.
            Assert.Throws<NullReferenceException>(() => new Rfa_CompanyBiz().UpdateCompanyInfo(new Rfa_Tb_Company { Id = -1, CompanyName = "Nobody" }));
            StandInFixture.WithUniqueIndex("Rfa_Tb_Company", "CompanyName", () =>
                Assert.Throws<UpdateException>(() => biz.AddCompanyInfo(new Rfa_Tb_Company { CompanyName = "Bolt" })));

            new Rfa_CompanyBiz().DeleteCompanyInof(acme.Id);
            Assert.Throws<InvalidOperationException>(() => biz.DeleteCompanyInof(-1));
            biz.AddCompanyInfo(new Rfa_Tb_Company { CompanyName = "Cord" });
            // An empty filter string, like null for departments, returns every company.
            Assert.Equal(new[] { "Bolt", "Cord" }, new Rfa_CompanyBiz().GetCompanyList("").Select(c => c.CompanyName));
        }

        [Fact]
        public void TestSysFindsAUserByStatus()
        {
            TestSys sys = new TestSys();
            sys.InsertTest(new Rfa_Tb_User { Id = 1, UserName = "active", Status = 1 });
            sys.InsertTest(new Rfa_Tb_User { Id = 2, UserName = "locked", Status = 0 });
            // GetTest takes a status and returns a user with that status. It gives null when no
            // user has it, as for status 5.
            Assert.Equal("active", new TestSys().GetTest(1).UserName);
            Assert.Equal("locked", new TestSys().GetTest(0).UserName);
            Assert.Null(new TestSys().GetTest(5));
        }
    }
}
