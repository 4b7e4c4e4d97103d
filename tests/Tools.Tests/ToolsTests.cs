using System.Linq;
using System.Windows.Forms;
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
        Assert.Equal(result, SqlDbManager.VersionComparer.Compare(v1, v2));
    }
}
