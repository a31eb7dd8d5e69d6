using DordaRa.Tests.Support;
using Xunit;

namespace DordaRa.Tests
{
    public class LoginTests
    {
        [Fact]
        public void EmptyFieldShowsMessageAndStaysOnLoginWindow()
        {
            string[] oDialogs = Ui.RunAnswering(() =>
            {
                var oLogin = frmRemoteLogin.Default;
                oLogin.Show();
                oLogin.txtServerName.Text = "localhost";
                oLogin.txtLoginName.Text = "";
                oLogin.txtPassword.Text = "x";
                oLogin.buttonLogin.PerformClick();
            }, "OK");

            Assert.Equal(new[] { "Login" }, oDialogs);
            Assert.True(Ui.Get(() => frmRemoteLogin.Default.Visible));
        }
    }
}
