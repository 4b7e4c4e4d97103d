/*
 * Tests three parts of the tools: the backup window's menu and tabs, SqlDbManager's argument
 * parsing and version comparison, and the SQL scripts embedded in the setup assembly. The last
 * test builds the EF store model for SQL Server without a connection and requires exactly one
 * "create table" line in CreateDbTables.sql for each entity set.
 */
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using RalleRo.Data;
using RENBERIO.QuasaNex.Backup;
using SqlServerManager;
using Xunit;

public class ToolsTests
{
    [Fact]
    public void Backup_window_starts_with_its_tabs_hidden_and_the_menu_brings_one_back()
    {
        using (var form = new BackupForm())
        {
            var tabs = (TabControl)form.Controls.Find("tabControl", true)[0];
            Assert.Empty(tabs.TabPages);

            var tools = (ToolStripMenuItem)form.MainMenuStrip.Items[1];
            // Clicking twice must still leave a single tpConnectionInfo page, so a repeated click
            // does not add a duplicate tab.
            tools.DropDownItems["miConnectionInfo"].PerformClick();
            tools.DropDownItems["miConnectionInfo"].PerformClick();
            Assert.Equal("tpConnectionInfo", Assert.Single(tabs.TabPages.Cast<TabPage>()).Name);
        }
    }

    [Theory]
    [InlineData("-s srv -U -P pw -DB Arch", "srv", "", "pw", "Arch", false)]
    [InlineData("-S srv -AU -U user -P", "srv", "user", "", "", true)]
    [InlineData("-S srv -AU sa -S other -U", "srv", "", "", "", true)]
    public void Setup_arguments_take_the_next_value_unless_it_is_a_key(string line, string server, string user, string password, string db, bool needAdmin)
    {
        // A key followed by another key or by the end of the line gets "" (in "-U -P pw" the user
        // is empty and the password is pw). -AU sets NeedAdmin without taking "sa", a lower-case
        // -s is accepted, and a repeated -S keeps "srv".
        var manager = new SqlDbManager(line.Split(' '), null);
        Assert.Equal(new object[] { server, user, password, db, needAdmin },
                     new object[] { manager.ServerName, manager.UserName, manager.UserPassword, manager.DatabaseName, manager.NeedAdmin });
    }

    [Theory]
    [InlineData("1.10.0.0", "1.9.0.0", 1)]
    [InlineData("2.0.1.5", "2.0.1.5", 0)]
    [InlineData("2.0.1.5", "2.0.2.0", -1)]
    [InlineData("1.0.0", "1.0.0.0", -2)]
    [InlineData("1.0.0.x", "1.0.0.0", -2)]
    [InlineData("1.0.0.0", " ", -2)]
    public void Versions_compare_part_by_part_as_numbers(string v1, string v2, int result)
    {
        // Parts are compared as numbers, so 1.10 is above 1.9; a differing part count, a
        // non-numeric part or a blank version gives -2.
        Assert.Equal(result, SqlDbManager.VersionComparer.Compare(v1, v2));
    }

    [Fact]
    public void Setup_carries_its_scripts_and_creates_a_table_for_every_entity_set()
    {
        var setup = typeof(SqlDbManager).Assembly;
        var names = setup.GetManifestResourceNames();
        Assert.All(new[] { "Database", "CreateDbTables", "CreateFullText", "Permissions" }, n => Assert.Contains($"SqlServerManager.Script.{n}.sql", names));
        Assert.Contains(names, n => n.StartsWith("SqlServerManager.Script.Init."));
        string script;
        using (var reader = new StreamReader(setup.GetManifestResourceStream("SqlServerManager.Script.CreateDbTables.sql")))
            script = reader.ReadToEnd();

        // The store side of the model that EF builds for SQL Server, without a server.
        var edmx = new StringBuilder();
        // SQL Server provider 2012 is given directly, so the model is built without reaching a
        // server.
        using (var db = new DbContextInfo(typeof(SafeKeepEntities), new DbProviderInfo("System.Data.SqlClient", "2012")).CreateInstance())
        using (var writer = XmlWriter.Create(edmx))
            EdmxWriter.WriteEdmx(db, writer);
        var tables = XDocument.Parse(edmx.ToString()).Descendants().Where(e => e.Name.LocalName == "EntitySet" && e.Attribute("Schema") != null)
            .Select(e => $"create table [{e.Attribute("Schema").Value}].[{(e.Attribute("Table") ?? e.Attribute("Name")).Value}] (");
        Assert.Equal(tables.OrderBy(t => t), script.Split('\n').Where(l => l.StartsWith("create table ")).OrderBy(t => t));
    }
}
