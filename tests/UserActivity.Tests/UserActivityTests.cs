/*
 * Tests for role permission editing and user-action logging, run through the real forms and
 * factories against a freshly created database. UserActivityFixture builds that shared state once:
 * it logs in the admin, installs the security context and the service container, and adds one
 * organisation and one nomenclature entry that the tests look up by id. Each permission test
 * creates its own role through NewRoleWithBlock, drives PermNomencForm or PermBlockEditForm by
 * control name, then checks the V/M bit masks the forms write back. The last theory checks
 * PermissionDesc's own grant/revoke rule with no database.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Security.Context;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Domain.Items.Security.Perm;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Interface;
using QuasaNex.UserActivity.Admin;
using QuasaNex.UserActivity.Admin.Dialog;
using QuasaNex.UserActivity.Logger;
using RalleRo;
using RalleRo.Data;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using Xunit;

namespace UserActivity.Tests
{
    /// <summary>A new database (App.config: safekeep_useractivity), the admin signed in, and the container as 013's Program.Main builds it.</summary>
    public sealed class UserActivityFixture
    {
        public UserActivityFixture()
        {
            // Any earlier database is deleted so ids and single-record lookups start from an empty
            // store; the unbraced using covers only the if statement.
            using (var db = new SafeKeepEntities())
                if (db.Database.Exists()) db.Database.Delete();
            new LoginFactory().LoginAsDefaultAdmin(out var admin);
            Admin = admin;
            // The security context is installed with the signed-in admin before the container is
            // built and any factory below is used.
            SecContext.InitSecContext(SecContext.Build(null, new ConcurrentDictionary<int, RoleInfo>(), admin));
            var builder = new ContainerBuilder();
            builder.RegisterModule<RalleRoActionModule>();
            builder.RegisterType<UserActionLoggerService>().As<IUserActionLogger>();
            ServiceLocator.SetContainer(builder);
            // The subject is added first because the nomenclature row below needs its id as
            // SubjectId.
            OrgId = new SubjectFactory().AddSubject(new SubjectRow { Inn = "7701000009", Kpp = "770101001", ShortName = "ООО Ромашка", FullName = "Общество Ромашка", Master = true });
            NomencId = new NomenclatureFactory().SetNomenclature(new NomenclatureRow { Name = "Договоры", IndexNmc = "01-05", SubjectId = OrgId, BeginDate = new DateTime(DateTime.Today.Year, 1, 1), StorageMonth = 60 });
        }

        public B2UserPrincipal Admin { get; }
        public int OrgId { get; }
        public int NomencId { get; }
    }

    public class UserActivityTests : IClassFixture<UserActivityFixture>
    {
        readonly UserActivityFixture _f;
        public UserActivityTests(UserActivityFixture f) { _f = f; }

        /// <summary>
        /// Searches child controls recursively; Single throws unless exactly one control has that
        /// name.
        /// </summary>
        static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();
        /// <summary>
        /// Returns the list bound to the grid through its BindingSource, so setting Grant or Revoke
        /// on an item changes the form's own data.
        /// </summary>
        static List<PermissionDesc> Rows(Control form, string grid) => (List<PermissionDesc>)((BindingSource)Find<DataGridView>(form, grid).DataSource).DataSource;

        /// <summary>
        /// Saves a new explicit role, finds its id by name (the name must be unique or Single
        /// throws), adds one UserRoot block, saves again and reloads so the block carries its
        /// stored Id.
        /// </summary>
        static RoleEdit NewRoleWithBlock(string name, int v1, int m1)
        {
            var roles = new RoleFactory();
            roles.Save(new RoleEdit { Name = name, RoleType = RoleType.Explicit });
            var role = roles.Get(roles.GetAllExplicit().Single(r => r.Name == name).Id);
            role.RolePermBlocks.Add(new PermBlockEdit { RoleId = role.Id, RoleName = name, BlockType = PermBlockType.UserRoot, AreaType = PermBlockAreaType.One, OrderNum = 1, V1 = v1, M1 = m1 });
            roles.Save(role);
            return roles.Get(role.Id);
        }

        [Fact]
        public void Permissions_RoleBlockAndNomenclatureRuleAreEditedAndSaved()
        {
            var role = NewRoleWithBlock("Бухгалтерия", 0, 0);
            var block = role.RolePermBlocks.Single();

            // The nomenclature rule as btnAddPermNomenc makes it, filled in PermNomencForm: only the ticked section.
            var rule = new PermMultiBlockFactory(null).CreateNomec(PermNomencAreaType.All, 1, block.Id, block.BlockType);
            using (var dlg = new PermNomencForm(rule))
            {
                // Show is needed so the form's Load handling runs before controls and tree nodes
                // are read.
                dlg.Show();
                Find<RadioButton>(dlg, "rbSelectedNomenc").Checked = true;
                // Picks the ordinary-level tree node whose tag id is the fixture's nomenclature.
                var node = dlg.TreeNodes.Single(n => n.Tag is NomenclatureTreeTag t && t.TreeLevel == NomencTreeLevel.Ordinary && t.Id == _f.NomencId);
                node.Checked = true;
                Find<Button>(dlg, "btnOk").PerformClick();
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }
            block.MultiBlocksNomenc.Add(rule);

            using (var form = new PermBlockEditForm(block))
            {
                form.Show();
                // Row indexes match bit positions, so row 8 is bit 1 << 8 in V1/M1.
                Rows(form, "gvGlobal")[8].Grant = true;   // работать с номенклатурой дел
                Rows(form, "gvGlobal")[4].Revoke = true;  // получать документы из СБИС
                var tabs = Find<TabControl>(form, "tabControl");
                tabs.SelectedTab = tabs.TabPages["tpNomencAction"];
                Find<Button>(form, "btnGrantAllNomenc").PerformClick();
                Find<Button>(form, "btnOk").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            // The forms only change the in-memory role; nothing is stored until this Save.
            new RoleFactory().Save(role);

            var saved = new RoleFactory().Get(role.Id).RolePermBlocks.Single();
            // A grant sets both the V and M bits and a revoke sets only the M bit. So V1 = 256
            // from row 8, and M1 = 256 | 16 = 272 from rows 8 and 4.
            Assert.Equal((1 << 8, 1 << 8 | 1 << 4), (saved.V1, saved.M1));
            var savedRule = saved.MultiBlocksNomenc.Single();
            // Ticking rbSelectedNomenc turns the rule's area type from All to List, and granting
            // all nomenclature actions gives V = M = 7.
            Assert.Equal((PermNomencAreaType.List, 7, 7), (savedRule.NomencAreaType, savedRule.V, savedRule.M));
            Assert.Equal(_f.NomencId, savedRule.PermNomencs.Single().NomencId);
        }

        [Fact]
        public void Logger_WritesTheUsersActionAndTheLogReadsItBack()
        {
            // Logging is switched on in the settings before the write, and the record is looked up
            // after it.
            ServiceLocator.Container.Resolve<IAppDbSettingsService>().UserActionLog = true;

            ServiceLocator.Container.Resolve<IUserActionLogger>().Write(UserActionType.EditUserPermission, "Права роли Бухгалтерия");

            // Single expects exactly one EditUserPermission record in the recreated database.
            var rec = new UserActionLoggerFactory().GetAll(new UserActionLogCriteria { ActionType = (int)UserActionType.EditUserPermission }).Single();
            Assert.Equal((_f.Admin.UserName, Environment.MachineName, Environment.UserName, "Права роли Бухгалтерия"), (rec.AppUserName, rec.MachineName, rec.MachineUserName, rec.Comment));
            // A two-minute window around now allows for clock and timing differences.
            Assert.InRange(rec.LogDateTime, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        // Rows are bits of V/M, the first row the lowest bit; a clear M bit leaves both boxes empty.
        [Theory]
        [InlineData(5, 7, "GRG.....")]
        [InlineData(0, 0, "........")]
        [InlineData(2, 3, "RG......")]
        public void PermissionBits_ShowAsGrantRevokeAndAreWrittenBackUnchanged(int v, int m, string rows)
        {
            // Role names include v and m so each case gets a unique name for the lookup in
            // NewRoleWithBlock. For example, v = 5 (101) and m = 7 (111) read as G, R, G.
            var block = NewRoleWithBlock("Роль " + v + "/" + m, v, m).RolePermBlocks.Single();
            using (var form = new PermBlockEditForm(block))
            {
                form.Show();
                var shown = new string(Rows(form, "gvGlobal").Take(8).Select(r => r.Grant ? 'G' : r.Revoke ? 'R' : '.').ToArray());
                Find<Button>(form, "btnOk").PerformClick();
                Assert.Equal(rows, shown);
            }
            // Pressing OK with no edits must leave the passed-in block's masks as they were.
            Assert.Equal((v, m), (block.V1, block.M1));
        }

        // Turning one flag on clears the other; turning it off leaves the other as it was.
        [Theory]
        [InlineData(true, true, false, true)]
        [InlineData(true, false, true, false)]
        [InlineData(false, false, false, true)]
        [InlineData(false, true, true, false)]
        public void PermissionDesc_GrantAndRevokeAreNeverBothOn(bool grantFirst, bool other, bool grant, bool revoke)
        {
            var pd = new PermissionDesc();
            // Trace of the first case: Grant is set on, then Revoke is set on, which clears Grant
            // and gives (false, true).
            if (grantFirst) { pd.Grant = true; pd.Revoke = other; }
            else { pd.Revoke = true; pd.Grant = other; }
            Assert.Equal((grant, revoke), (pd.Grant, pd.Revoke));
        }
    }
}
