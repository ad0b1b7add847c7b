/*
 * Runs each Rfa_Tb_*Sys class through DataService against the main store: clear its table, insert
 * two or three rows, list them, read one, update, delete one, then delete the rest through MulId.
 * Each Sys object works on the data object set on its property, so the tests set that property
 * before each insert and update. A Sys built with no key returns the table's first row. With the
 * key of another row it returns that row, and for identity keys the tests reach the second row as
 * first Id + 1. The last test checks how DataService reports a statement the server rejects.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BRAVETIX.DataAccess;
using BRAVETIX.RfaStore.DAC;
using Xunit;

namespace BRAVETIX.RfaStore.Biz.Tests
{
    /// <summary>
    /// The Rfa_Tb_*Sys classes through DataService: insert two rows, list, read one, update,
    /// delete one, then delete several with a blank entry in the list.
    /// </summary>
    [Collection("store")]
    public class SysTests
    {
        /// <summary>
        /// Kept as text because the data classes take their date fields as strings.
        /// </summary>
        private const string Date = "2024-05-06 07:08:09";

        private static DataRowCollection Rows(DataSet ds)
        {
            return ds.Tables[0].Rows;
        }

        private static object[] Column(DataSet ds, string column)
        {
            return Rows(ds).Cast<DataRow>().Select(r => r[column]).ToArray();
        }

        private static string Ids(DataSet ds, string column)
        {
            // Joining with ",," puts an empty entry between every two IDs; for Ids 5 and 6 it
            // gives "5,,6". DeleteMulData is expected to skip the blanks.
            return string.Join(",,", Column(ds, column).Select(v => v.ToString()).ToArray());
        }

        [Fact]
        public void CompanySys()
        {
            // Clear empties the table in both stores, but these classes only use the main one.
            StandInFixture.Clear("Rfa_Tb_Company");
            Rfa_Tb_CompanySys sys = new Rfa_Tb_CompanySys();
            foreach (string name in new[] { "Acme", "Bolt" })
            {
                sys.Rfa_Tb_CompanyData = new Rfa_Tb_CompanyData { CompanyName = name, CompanyDb = "db", DbAccount = "sa", DbPwd = "pw", ISLimited = 1, MaxNumber = 5, Remark = "", CreateBy = "t", CreateDate = Date, UpdateBy = "t", UpdateDate = Date };
                // InsertData is expected to return true for each row written.
                Assert.True(sys.InsertData());
            }
            DataSet ds = sys.GetRfa_Tb_CompanyDs();
            Assert.Equal(new object[] { "Acme", "Bolt" }, Column(ds, "CompanyName"));
            Rfa_Tb_CompanyData data = new Rfa_Tb_CompanySys().GetRfa_Tb_CompanyData();
            Assert.Equal(5, data.MaxNumber);
            // DELETE does not reset an identity column, but values stay consecutive after the
            // clear, so the second row's Id is the first Id + 1.
            Assert.Equal("Bolt", new Rfa_Tb_CompanySys { Rfa_Tb_CompanyData = new Rfa_Tb_CompanyData { Id = data.Id + 1 } }.GetRfa_Tb_CompanyData().CompanyName);
            data.CompanyName = "Acme Ltd";
            sys.Rfa_Tb_CompanyData = data;
            Assert.True(sys.UpdateData());
            // A Sys with no key set reads the first row, which is the one just renamed.
            Assert.Equal("Acme Ltd", new Rfa_Tb_CompanySys().GetRfa_Tb_CompanyData().CompanyName);
            Assert.True(sys.DeleteData(data.Id));
            // Deleting the same Id again is expected to return false, since no row matches.
            Assert.False(sys.DeleteData(data.Id));
            Assert.Equal(1, Rows(sys.GetRfa_Tb_CompanyDs()).Count);
            // A single remaining Id followed by ",abc". DeleteMulData is expected to return true
            // and delete the real Id despite the trailing entry.
            sys.MulId = Ids(sys.GetRfa_Tb_CompanyDs(), "Id") + ",abc";
            Assert.True(sys.DeleteMulData());
            Assert.Equal(0, Rows(sys.GetRfa_Tb_CompanyDs()).Count);
        }

        [Fact]
        public void DepartmentSys()
        {
            StandInFixture.Clear("Rfa_Tb_Department");
            Rfa_Tb_DepartmentSys sys = new Rfa_Tb_DepartmentSys();
            foreach (string name in new[] { "Design", "Sales" })
            {
                sys.Rfa_Tb_DepartmentData = new Rfa_Tb_DepartmentData { DepartmentName = name, DepartmentValue = "v", Remark = "", CompanyId = 2, CreateBy = "t", CreateDate = Date, UpdateBy = "t", UpdateDate = Date };
                Assert.True(sys.InsertData());
            }
            Assert.Equal(new object[] { "Design", "Sales" }, Column(sys.GetRfa_Tb_DepartmentDs(), "DepartmentName"));
            Rfa_Tb_DepartmentData data = new Rfa_Tb_DepartmentSys().GetRfa_Tb_DepartmentData();
            Assert.Equal(2, data.CompanyId);
            // Same Id + 1 step as CompanySys: the second department follows the first in identity
            // order.
            Assert.Equal("Sales", new Rfa_Tb_DepartmentSys { Rfa_Tb_DepartmentData = new Rfa_Tb_DepartmentData { Id = data.Id + 1 } }.GetRfa_Tb_DepartmentData().DepartmentName);
            data.DepartmentName = "Design 2";
            sys.Rfa_Tb_DepartmentData = data;
            Assert.True(sys.UpdateData());
            Assert.Equal("Design 2", new Rfa_Tb_DepartmentSys().GetRfa_Tb_DepartmentData().DepartmentName);
            Assert.True(sys.DeleteData(data.Id));
            // The list ends in an entry ",x" that matches no Id; only the real Id may be deleted.
            sys.MulId = Ids(sys.GetRfa_Tb_DepartmentDs(), "Id") + ",x";
            Assert.True(sys.DeleteMulData());
            Assert.Equal(0, Rows(sys.GetRfa_Tb_DepartmentDs()).Count);
        }

        [Fact]
        public void FamilySys()
        {
            StandInFixture.Clear("Rfa_Tb_Family");
            Rfa_Tb_FamilySys sys = new Rfa_Tb_FamilySys();
            Guid[] ids = { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() };
            foreach (Guid id in ids)
            {
                // Array.IndexOf gives names F0, F1, F2 in insertion order. FamilyFile is the only
                // non-empty byte array.
                sys.Rfa_Tb_FamilyData = new Rfa_Tb_FamilyData { ID = id, FamilyName = "F" + Array.IndexOf(ids, id), FileName = "f.rfa", FamilyFile = new byte[] { 1, 2 }, UniqueId = "u", Pic3d = new byte[0], Pic2d = new byte[0], Pic2dv = new byte[0], CustomName = "c", Manufacturer = "m", Voltage = "", CategoryName = "Doors", CategoryId = 2012, TreeNodeId = 4, Remark = "", CreateBy = "t", CreateDate = Date, UpdateBy = "t", UpdateDate = Date };
                Assert.True(sys.InsertData());
            }
            DataSet ds = sys.GetRfa_Tb_FamilyDs();
            // Rows are expected back in insertion order, not sorted by the random GUIDs.
            Assert.Equal(ids.Cast<object>(), Column(ds, "ID"));
            // The file bytes come back as a byte[] in the DataSet column.
            Assert.Equal(new byte[] { 1, 2 }, Rows(ds)[0]["FamilyFile"]);
            Rfa_Tb_FamilyData data = new Rfa_Tb_FamilySys().GetRfa_Tb_FamilyData();
            Assert.Equal("F0", data.FamilyName);
            Assert.Equal(4, data.TreeNodeId);
            Assert.Equal(ids[0], data.ID);
            Assert.Equal(new byte[] { 1, 2 }, data.FamilyFile);
            // a record loaded by its ID is written back whole, file included
            Rfa_Tb_FamilySys loaded = new Rfa_Tb_FamilySys { Rfa_Tb_FamilyData = new Rfa_Tb_FamilyData { ID = ids[1] } };
            // Setting only the ID is enough to load the whole record into the object held by
            // loaded.
            Assert.Equal("F1", loaded.GetRfa_Tb_FamilyData().FamilyName);
            loaded.Rfa_Tb_FamilyData.Remark = "checked";
            Assert.True(loaded.UpdateData());
            DataRow second = Rows(sys.GetRfa_Tb_FamilyDs())[1];
            Assert.Equal(new object[] { "checked", new byte[] { 1, 2 } }, new[] { second["Remark"], second["FamilyFile"] });
            // sys still holds the data object of the last insert, ids[2], so the rename lands on
            // row 2.
            sys.Rfa_Tb_FamilyData.FamilyName = "Renamed";
            Assert.True(sys.UpdateData());
            Assert.Equal("Renamed", Rows(sys.GetRfa_Tb_FamilyDs())[2]["FamilyName"]);
            Assert.True(sys.DeleteData(ids[0]));
            // Two GUIDs joined with an empty entry between them, like the output of Ids.
            sys.MulId = ids[1] + ",," + ids[2];
            Assert.True(sys.DeleteMulData());
            Assert.Equal(0, Rows(sys.GetRfa_Tb_FamilyDs()).Count);
        }

        [Fact]
        public void FamilyType_ContentSys()
        {
            StandInFixture.Clear("Rfa_Tb_FamilyType_Content");
            Rfa_Tb_FamilyType_ContentSys sys = new Rfa_Tb_FamilyType_ContentSys();
            Guid familyId = Guid.NewGuid();
            foreach (string remark in new[] { "one", "two" })
            {
                // Both rows share one FamilyId, each with its own new type Id.
                sys.Rfa_Tb_FamilyType_ContentData = new Rfa_Tb_FamilyType_ContentData { FamilyId = familyId, FamilyTypeId = Guid.NewGuid(), Pic2d = new byte[] { 7 }, Pic3d = new byte[0], Pic2dv = new byte[0], Remark = remark, CreateBy = "t", CreateDate = Date, UpdateBy = "t", UpdateDate = Date };
                Assert.True(sys.InsertData());
            }
            DataSet ds = sys.GetRfa_Tb_FamilyType_ContentDs();
            Assert.Equal(new object[] { familyId, familyId }, Column(ds, "FamilyId"));
            Rfa_Tb_FamilyType_ContentData data = new Rfa_Tb_FamilyType_ContentSys().GetRfa_Tb_FamilyType_ContentData();
            Assert.Equal("one", data.Remark);
            Assert.Equal(new object[] { familyId, new byte[] { 7 } }, new object[] { data.FamilyId, data.Pic2d });
            Assert.Equal("two", new Rfa_Tb_FamilyType_ContentSys { Rfa_Tb_FamilyType_ContentData = new Rfa_Tb_FamilyType_ContentData { Id = data.Id + 1 } }.GetRfa_Tb_FamilyType_ContentData().Remark);
            // The held object is the second insert's. Giving it the first row's Id makes the
            // update write its remaining columns onto the first row, with only Remark changed.
            sys.Rfa_Tb_FamilyType_ContentData.Id = data.Id;
            sys.Rfa_Tb_FamilyType_ContentData.Remark = "first";
            Assert.True(sys.UpdateData());
            Assert.Equal("first", new Rfa_Tb_FamilyType_ContentSys().GetRfa_Tb_FamilyType_ContentData().Remark);
            Assert.True(sys.DeleteData(data.Id));
            // The trailing entry is a quoted x; DeleteMulData is expected to succeed anyway.
            sys.MulId = Ids(sys.GetRfa_Tb_FamilyType_ContentDs(), "Id") + ",'x'";
            Assert.True(sys.DeleteMulData());
            Assert.Equal(0, Rows(sys.GetRfa_Tb_FamilyType_ContentDs()).Count);
        }

        [Fact]
        public void FamilyTypesSys()
        {
            StandInFixture.Clear("Rfa_Tb_FamilyTypes");
            Rfa_Tb_FamilyTypesSys sys = new Rfa_Tb_FamilyTypesSys();
            Guid[] ids = { Guid.NewGuid(), Guid.NewGuid() };
            foreach (Guid id in ids)
            {
                // T0 and T1 by insertion position; FamilyId is a new Guid for each row.
                sys.Rfa_Tb_FamilyTypesData = new Rfa_Tb_FamilyTypesData { ID = id, Name = "T" + Array.IndexOf(ids, id), Material = "", Discretion = "", Attributes = "", TypeCode = "C", Picture3d = new byte[0], Picture2d = new byte[0], Picture2dv = new byte[0], FamilyId = Guid.NewGuid(), Remark = "", CreateBy = "t", CreateDate = Date, UpdateBy = "t", UpdateDate = Date };
                Assert.True(sys.InsertData());
            }
            Assert.Equal(ids.Cast<object>(), Column(sys.GetRfa_Tb_FamilyTypesDs(), "ID"));
            Assert.Equal(ids[0], new Rfa_Tb_FamilyTypesSys().GetRfa_Tb_FamilyTypesData().ID);
            Assert.Equal("T1", new Rfa_Tb_FamilyTypesSys { Rfa_Tb_FamilyTypesData = new Rfa_Tb_FamilyTypesData { ID = ids[1] } }.GetRfa_Tb_FamilyTypesData().Name);
            // The held object is ids[1], the last insert, so row 1 gets the new name.
            sys.Rfa_Tb_FamilyTypesData.Name = "Tall";
            Assert.True(sys.UpdateData());
            Assert.Equal("Tall", Rows(sys.GetRfa_Tb_FamilyTypesDs())[1]["Name"]);
            Assert.True(sys.DeleteData(ids[1]));
            // A junk entry and a blank entry containing a space come before the one real GUID.
            sys.MulId = "bad, ," + ids[0];
            Assert.True(sys.DeleteMulData());
            Assert.Equal(0, Rows(sys.GetRfa_Tb_FamilyTypesDs()).Count);
        }

        [Fact]
        public void Family_ContentSys()
        {
            StandInFixture.Clear("Rfa_Tb_Family_Content");
            Rfa_Tb_Family_ContentSys sys = new Rfa_Tb_Family_ContentSys();
            foreach (byte b in new byte[] { 1, 2 })
            {
                sys.Rfa_Tb_Family_ContentData = new Rfa_Tb_Family_ContentData { FamilyId = Guid.NewGuid(), FileContent = new[] { b }, Pic2d = new byte[0], Pic3d = new byte[0], Pic2dv = new byte[0] };
                Assert.True(sys.InsertData());
            }
            DataSet ds = sys.GetRfa_Tb_Family_ContentDs();
            // Each row's FileContent holds the single byte it was inserted with.
            Assert.Equal(new object[] { new byte[] { 1 }, new byte[] { 2 } }, Column(ds, "FileContent"));
            Rfa_Tb_Family_ContentData data = new Rfa_Tb_Family_ContentSys().GetRfa_Tb_Family_ContentData();
            // The first row's Id and FamilyId from the DataSet must match what the single-row read
            // returns.
            Assert.Equal(new object[] { Rows(ds)[0]["Id"], Rows(ds)[0]["FamilyId"], new byte[] { 1 } }, new object[] { data.Id, data.FamilyId, data.FileContent });
            Assert.Equal(new byte[] { 2 }, new Rfa_Tb_Family_ContentSys { Rfa_Tb_Family_ContentData = new Rfa_Tb_Family_ContentData { Id = data.Id + 1 } }.GetRfa_Tb_Family_ContentData().FileContent);
            // Reuses the last inserted object, pointing it at the first row before changing its
            // file bytes.
            sys.Rfa_Tb_Family_ContentData.Id = data.Id;
            sys.Rfa_Tb_Family_ContentData.FileContent = new byte[] { 5 };
            Assert.True(sys.UpdateData());
            Assert.Equal(new byte[] { 5 }, Rows(sys.GetRfa_Tb_Family_ContentDs())[0]["FileContent"]);
            Assert.True(sys.DeleteData(data.Id));
            // A trailing comma leaves an empty last entry in the list.
            sys.MulId = Ids(sys.GetRfa_Tb_Family_ContentDs(), "Id") + ",";
            Assert.True(sys.DeleteMulData());
            Assert.Equal(0, Rows(sys.GetRfa_Tb_Family_ContentDs()).Count);
        }

        [Fact]
        public void JurisdictionSys()
        {
            StandInFixture.Clear("Rfa_Tb_Jurisdiction");
            Rfa_Tb_JurisdictionSys sys = new Rfa_Tb_JurisdictionSys();
            foreach (string name in new[] { "Read", "Write" })
            {
                sys.Rfa_Tb_JurisdictionData = new Rfa_Tb_JurisdictionData { JurisdictionName = name, JurisdictionValue = name.ToLower(), Remark = "", CreateBy = "t", CreateDate = Date, UpdateBy = "t", UpdateDate = Date };
                Assert.True(sys.InsertData());
            }
            Assert.Equal(new object[] { "Read", "Write" }, Column(sys.GetRfa_Tb_JurisdictionDs(), "JurisdictionName"));
            Rfa_Tb_JurisdictionData data = new Rfa_Tb_JurisdictionSys().GetRfa_Tb_JurisdictionData();
            Assert.Equal("read", data.JurisdictionValue);
            // Second row reached by Id + 1, as in the other identity-keyed tables.
            Assert.Equal("Write", new Rfa_Tb_JurisdictionSys { Rfa_Tb_JurisdictionData = new Rfa_Tb_JurisdictionData { Id = data.Id + 1 } }.GetRfa_Tb_JurisdictionData().JurisdictionName);
            data.JurisdictionName = "Browse";
            sys.Rfa_Tb_JurisdictionData = data;
            Assert.True(sys.UpdateData());
            Assert.Equal("Browse", new Rfa_Tb_JurisdictionSys().GetRfa_Tb_JurisdictionData().JurisdictionName);
            Assert.True(sys.DeleteData(data.Id));
            // Only one row is left, so Ids yields a single Id with no separator.
            sys.MulId = Ids(sys.GetRfa_Tb_JurisdictionDs(), "Id");
            Assert.True(sys.DeleteMulData());
            Assert.Equal(0, Rows(sys.GetRfa_Tb_JurisdictionDs()).Count);
        }

        [Fact]
        public void ParameterDefSys()
        {
            StandInFixture.Clear("Rfa_Tb_ParameterDef");
            Rfa_Tb_ParameterDefSys sys = new Rfa_Tb_ParameterDefSys();
            Guid[] ids = { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() };
            foreach (Guid id in ids)
            {
                sys.Rfa_Tb_ParameterDefData = new Rfa_Tb_ParameterDefData { ID = id, FamilyId = Guid.NewGuid(), Name = "P" + Array.IndexOf(ids, id), StorageType = 3, ParameterType = 1, CreateBy = "t", CreateDate = Date, UpdateBy = "t", UpdateDate = Date };
                Assert.True(sys.InsertData());
            }
            Assert.Equal(ids.Cast<object>(), Column(sys.GetRfa_Tb_ParameterDefDs(), "ID"));
            DataRow first = Rows(sys.GetRfa_Tb_ParameterDefDs())[0];
            // Formula and Remark were never set on the data objects and are expected to be stored
            // as NULL.
            Assert.Equal(new object[] { DBNull.Value, DBNull.Value }, new[] { first["Formula"], first["Remark"] });
            Rfa_Tb_ParameterDefData data = new Rfa_Tb_ParameterDefSys().GetRfa_Tb_ParameterDefData();
            // StorageType comes back typed as a byte.
            Assert.Equal((byte)3, data.StorageType);
            Assert.Equal(ids[0], data.ID);
            Assert.Equal("P1", new Rfa_Tb_ParameterDefSys { Rfa_Tb_ParameterDefData = new Rfa_Tb_ParameterDefData { ID = ids[1] } }.GetRfa_Tb_ParameterDefData().Name);
            sys.Rfa_Tb_ParameterDefData.Name = "Length";
            Assert.True(sys.UpdateData());
            // The held object is the third insert, so the rename shows on row 2.
            Assert.Equal("Length", Rows(sys.GetRfa_Tb_ParameterDefDs())[2]["Name"]);
            Assert.True(sys.DeleteData(ids[0]));
            // The last GUID is given in upper case and is still expected to match its row.
            sys.MulId = ids[1] + ",," + ids[2].ToString().ToUpper();
            Assert.True(sys.DeleteMulData());
            Assert.Equal(0, Rows(sys.GetRfa_Tb_ParameterDefDs()).Count);
        }

        [Fact]
        public void ParameterValueSys()
        {
            StandInFixture.Clear("Rfa_Tb_ParameterValue");
            Rfa_Tb_ParameterValueSys sys = new Rfa_Tb_ParameterValueSys();
            Guid[] ids = { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() };
            foreach (Guid id in ids)
            {
                sys.Rfa_Tb_ParameterValueData = new Rfa_Tb_ParameterValueData { ID = id, ParamDefId = Guid.NewGuid(), FamilyTypeId = Guid.NewGuid(), StorageType = 2, StorageValue = "v" + Array.IndexOf(ids, id), Remark = "", CreateBy = "t", CreateDate = Date, UpdateBy = "t", UpdateDate = Date };
                Assert.True(sys.InsertData());
            }
            Assert.Equal(ids.Cast<object>(), Column(sys.GetRfa_Tb_ParameterValueDs(), "ID"));
            Rfa_Tb_ParameterValueData data = new Rfa_Tb_ParameterValueSys().GetRfa_Tb_ParameterValueData();
            Assert.Equal("v0", data.StorageValue);
            DataRow first = Rows(sys.GetRfa_Tb_ParameterValueDs())[0];
            // The key columns read by GetRfa_Tb_ParameterValueData must equal the first row's
            // values in the DataSet.
            Assert.Equal(new[] { ids[0], first["ParamDefId"], first["FamilyTypeId"] }, new object[] { data.ID, data.ParamDefId, data.FamilyTypeId });
            Assert.Equal("v1", new Rfa_Tb_ParameterValueSys { Rfa_Tb_ParameterValueData = new Rfa_Tb_ParameterValueData { ID = ids[1] } }.GetRfa_Tb_ParameterValueData().StorageValue);
            sys.Rfa_Tb_ParameterValueData.StorageValue = "1200";
            Assert.True(sys.UpdateData());
            Assert.Equal("1200", Rows(sys.GetRfa_Tb_ParameterValueDs())[2]["StorageValue"]);
            Assert.True(sys.DeleteData(ids[0]));
            // Each GUID is wrapped in single quotes, with a blank entry between them.
            sys.MulId = "'" + ids[1] + "', ,'" + ids[2] + "'";
            Assert.True(sys.DeleteMulData());
            Assert.Equal(0, Rows(sys.GetRfa_Tb_ParameterValueDs()).Count);
        }

        [Fact]
        public void RoleAssignmentSys()
        {
            StandInFixture.Clear("Rfa_Tb_RoleAssignment");
            Rfa_Tb_RoleAssignmentSys sys = new Rfa_Tb_RoleAssignmentSys();
            foreach (int user in new[] { 11, 12 })
            {
                sys.Rfa_Tb_RoleAssignmentData = new Rfa_Tb_RoleAssignmentData { UserId = user, RoleId = 3, Remark = "", CreateBy = "t", CreateDate = Date, UpdateBy = "t", UpdateDate = Date };
                Assert.True(sys.InsertData());
            }
            // UserId values come back as boxed ints, in insertion order.
            Assert.Equal(new object[] { 11, 12 }, Column(sys.GetRfa_Tb_RoleAssignmentDs(), "UserId"));
            Rfa_Tb_RoleAssignmentData data = new Rfa_Tb_RoleAssignmentSys().GetRfa_Tb_RoleAssignmentData();
            Assert.Equal(11, data.UserId);
            Assert.Equal(12, new Rfa_Tb_RoleAssignmentSys { Rfa_Tb_RoleAssignmentData = new Rfa_Tb_RoleAssignmentData { Id = data.Id + 1 } }.GetRfa_Tb_RoleAssignmentData().UserId);
            // Changing RoleId on the first row's loaded object and updating writes it back to that
            // row.
            data.RoleId = 4;
            sys.Rfa_Tb_RoleAssignmentData = data;
            Assert.True(sys.UpdateData());
            Assert.Equal(4, new Rfa_Tb_RoleAssignmentSys().GetRfa_Tb_RoleAssignmentData().RoleId);
            Assert.True(sys.DeleteData(data.Id));
            sys.MulId = Ids(sys.GetRfa_Tb_RoleAssignmentDs(), "Id") + ",x";
            Assert.True(sys.DeleteMulData());
            Assert.Equal(0, Rows(sys.GetRfa_Tb_RoleAssignmentDs()).Count);
        }

        [Fact]
        public void RoleSys()
        {
            StandInFixture.Clear("Rfa_Tb_Role");
            Rfa_Tb_RoleSys sys = new Rfa_Tb_RoleSys();
            foreach (string name in new[] { "Admin", "Viewer" })
            {
                sys.Rfa_Tb_RoleData = new Rfa_Tb_RoleData { RoleName = name, RoleValue = "r", JurisdictionId = 2, Remark = "", CreateBy = "t", CreateDate = Date, UpdateBy = "t", UpdateDate = Date };
                Assert.True(sys.InsertData());
            }
            Assert.Equal(new object[] { "Admin", "Viewer" }, Column(sys.GetRfa_Tb_RoleDs(), "RoleName"));
            Rfa_Tb_RoleData data = new Rfa_Tb_RoleSys().GetRfa_Tb_RoleData();
            Assert.Equal(2, data.JurisdictionId);
            Assert.Equal("Viewer", new Rfa_Tb_RoleSys { Rfa_Tb_RoleData = new Rfa_Tb_RoleData { Id = data.Id + 1 } }.GetRfa_Tb_RoleData().RoleName);
            data.RoleName = "Owner";
            sys.Rfa_Tb_RoleData = data;
            Assert.True(sys.UpdateData());
            Assert.Equal("Owner", new Rfa_Tb_RoleSys().GetRfa_Tb_RoleData().RoleName);
            Assert.True(sys.DeleteData(data.Id));
            // The whole list is wrapped in single quotes; with one row left this is a single
            // quoted Id.
            sys.MulId = "'" + Ids(sys.GetRfa_Tb_RoleDs(), "Id") + "'";
            Assert.True(sys.DeleteMulData());
            Assert.Equal(0, Rows(sys.GetRfa_Tb_RoleDs()).Count);
        }

        [Fact]
        public void RootDirectorySys()
        {
            StandInFixture.Clear("Rfa_Tb_RootDirectory");
            Rfa_Tb_RootDirectorySys sys = new Rfa_Tb_RootDirectorySys();
            // RootDirectory takes explicit IDs 1 and 2 instead of identity values, so the tests
            // use those numbers directly.
            foreach (int id in new[] { 1, 2 })
            {
                sys.Rfa_Tb_RootDirectoryData = new Rfa_Tb_RootDirectoryData { ID = id, RootName = "Root" + id, Remark = "", CreateBy = "t", CreateDate = Date, UpdateBy = "t", UpdateDate = Date };
                Assert.True(sys.InsertData());
            }
            Assert.Equal(new object[] { "Root1", "Root2" }, Column(sys.GetRfa_Tb_RootDirectoryDs(), "RootName"));
            Rfa_Tb_RootDirectoryData data = new Rfa_Tb_RootDirectorySys().GetRfa_Tb_RootDirectoryData();
            Assert.Equal(1, data.ID);
            Assert.Equal("Root2", new Rfa_Tb_RootDirectorySys { Rfa_Tb_RootDirectoryData = new Rfa_Tb_RootDirectoryData { ID = 2 } }.GetRfa_Tb_RootDirectoryData().RootName);
            data.RootName = "Architecture";
            sys.Rfa_Tb_RootDirectoryData = data;
            Assert.True(sys.UpdateData());
            Assert.Equal("Architecture", new Rfa_Tb_RootDirectorySys().GetRfa_Tb_RootDirectoryData().RootName);
            Assert.True(sys.DeleteData(1));
            // The real ID 2 comes first, followed by a blank and a junk entry.
            sys.MulId = "2, ,x";
            Assert.True(sys.DeleteMulData());
            Assert.Equal(0, Rows(sys.GetRfa_Tb_RootDirectoryDs()).Count);
        }

        [Fact]
        public void TreeNodeSys()
        {
            StandInFixture.Clear("Rfa_Tb_TreeNode");
            Rfa_Tb_TreeNodeSys sys = new Rfa_Tb_TreeNodeSys();
            foreach (string name in new[] { "Doors", "Windows" })
            {
                // Both nodes sit under root 1 with ParentId 0 and the same order index.
                sys.Rfa_Tb_TreeNodeData = new Rfa_Tb_TreeNodeData { RootId = 1, Name = name, ParentId = 0, RoadPath = "Arch->" + name, OrderIndex = 1, Remark = "", CreateBy = "t", CreateDate = Date, UpdateBy = "t", UpdateDate = Date };
                Assert.True(sys.InsertData());
            }
            Assert.Equal(new object[] { "Doors", "Windows" }, Column(sys.GetRfa_Tb_TreeNodeDs(), "Name"));
            Rfa_Tb_TreeNodeData data = new Rfa_Tb_TreeNodeSys().GetRfa_Tb_TreeNodeData();
            Assert.Equal("Arch->Doors", data.RoadPath);
            Assert.Equal("Windows", new Rfa_Tb_TreeNodeSys { Rfa_Tb_TreeNodeData = new Rfa_Tb_TreeNodeData { Id = data.Id + 1 } }.GetRfa_Tb_TreeNodeData().Name);
            data.OrderIndex = 9;
            sys.Rfa_Tb_TreeNodeData = data;
            Assert.True(sys.UpdateData());
            // The first node now has order index 9, read back through a new Sys with no key set.
            Assert.Equal(9, new Rfa_Tb_TreeNodeSys().GetRfa_Tb_TreeNodeData().OrderIndex);
            Assert.True(sys.DeleteData(data.Id));
            sys.MulId = Ids(sys.GetRfa_Tb_TreeNodeDs(), "Id");
            Assert.True(sys.DeleteMulData());
            Assert.Equal(0, Rows(sys.GetRfa_Tb_TreeNodeDs()).Count);
        }

        [Fact]
        public void UserSys()
        {
            StandInFixture.Clear("Rfa_Tb_User");
            Rfa_Tb_UserSys sys = new Rfa_Tb_UserSys();
            foreach (int id in new[] { 7, 8 })
            {
                // User Ids are explicit, 7 and 8, so reads and deletes below use those numbers.
                sys.Rfa_Tb_UserData = new Rfa_Tb_UserData { Id = id, UserName = "u" + id, RealName = "", UserPwd = "pw", Sexs = 1, Address = "", Telephone = "", Mobile = "", Email = "u@x", Status = 1, UserType = 2, CompanyId = 1, DepartmentId = 1, Remark = "", CreateBy = "t", CreateDate = Date, UpdateBy = "t", UpdateDate = Date };
                Assert.True(sys.InsertData());
            }
            Assert.Equal(new object[] { "u7", "u8" }, Column(sys.GetRfa_Tb_UserDs(), "UserName"));
            Rfa_Tb_UserData data = new Rfa_Tb_UserSys().GetRfa_Tb_UserData();
            Assert.Equal(7, data.Id);
            Assert.Equal("u8", new Rfa_Tb_UserSys { Rfa_Tb_UserData = new Rfa_Tb_UserData { Id = 8 } }.GetRfa_Tb_UserData().UserName);
            // CreateDate comes back as text; parsing both sides compares the moment, not the
            // string format.
            Assert.Equal(DateTime.Parse(Date), DateTime.Parse(data.CreateDate));
            data.Email = "seven@x";
            sys.Rfa_Tb_UserData = data;
            Assert.True(sys.UpdateData());
            Assert.Equal("seven@x", new Rfa_Tb_UserSys().GetRfa_Tb_UserData().Email);
            Assert.True(sys.DeleteData(7));
            // Id 8 with a trailing comma, leaving an empty last entry.
            sys.MulId = "8,";
            Assert.True(sys.DeleteMulData());
            Assert.Equal(0, Rows(sys.GetRfa_Tb_UserDs()).Count);
        }

        [Fact]
        public void DataSaveIsFalseWhenTheServerRejectsTheStatement()
        {
            DataService ds = new DataService(AppConfiguration.ConnectionString);
            // A statement the server rejects, here an insert into a missing table, is expected to
            // make DataSave return false rather than throw.
            Assert.False(ds.DataSave("INSERT INTO [Rfa_Tb_NoSuchTable] (Id) VALUES (@Id)", new[] { new SqlParameter("@Id", 1) }));
            // oDataSet, by contrast, lets the SqlException for an unknown column reach the caller.
            Assert.Throws<SqlException>(() => ds.oDataSet("SELECT Nothing FROM [Rfa_Tb_User]"));
        }
    }
}
