using System.Linq;
using System.Windows.Forms;
using QuasaNex.Forms.Users;
using RalleRo.Data.Factories.Security;
using Xunit;

namespace QuasaNex.Tests
{
    [Collection("main")]
    public class StartTests
    {
        [Fact]
        public void Login_RefusesAWrongPassword_AndSignsInWithTheRightOne()
        {
            using (var form = new LoginForm())
            {
                var boxes = form.Controls.OfType<TextBox>().ToArray();
                form.Controls.OfType<RadioButton>().First(r => r.Text == "По паролю").Checked = true;
                boxes[0].Text = "admin";
                boxes[1].Text = "не тот";
                form.TryLogin();
                Assert.False(form.IsSuccess);
                Assert.Equal("Неверное имя пользователя или пароль.", form.Error);

                boxes[1].Text = "admin";
                form.TryLogin();
                Assert.True(form.IsSuccess);
                Assert.Equal("admin", SecContext.Obj.CurrentUser.UserName);
            }
        }
    }
}
