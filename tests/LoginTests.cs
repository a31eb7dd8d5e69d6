/*
 * Checks the login window: the right values show page one and connect the database, while an empty
 * login or a wrong password leaves the window open.
 */
using DordaRa.Tests.Support;
using Xunit;

namespace DordaRa.Tests
{
    public class LoginTests
    {
        private static string[] LogIn(string pServer, string pLogin, string pPassword, params string[] pAnswers)
        {
            // Fills the three boxes of the shared login window and clicks its login button,
            // handing pAnswers on to Ui.RunAnswering.
            return Ui.RunAnswering(() =>
            {
                var oLogin = frmRemoteLogin.Default;
                oLogin.Show();
                oLogin.txtServerName.Text = pServer;
                oLogin.txtLoginName.Text = pLogin;
                oLogin.txtPassword.Text = pPassword;
                oLogin.buttonLogin.PerformClick();
            }, pAnswers);
        }

        [Fact]
        public void RightValuesOpenPageOne()
        {
            // Page one is hidden first, so its being visible afterwards can only come from this
            // login.
            Ui.Run(() => Page1_MainForm.Default.Hide());

            Assert.Empty(LogIn(StandIn.Server, StandIn.Login, StandIn.Password));

            Assert.True(Ui.Get(() => Page1_MainForm.Default.Visible));
            Assert.False(Ui.Get(() => frmRemoteLogin.Default.Visible));
            Assert.Equal(Cisco.Unity.Connection.ConnectionStatus.Connected, GlobalItems.CurrentConnectionServer.DatabaseConnectionStatus);
        }

        [Fact]
        public void EmptyFieldOrWrongPasswordShowsMessageAndStaysOnLoginWindow()
        {
            Assert.Equal(new[] { "Login" }, LogIn(StandIn.Server, "", "x", "OK"));
            Assert.True(Ui.Get(() => frmRemoteLogin.Default.Visible));

            Assert.Equal(new[] { "Login failed" }, LogIn(StandIn.Server, StandIn.Login, "wrong", "OK"));
            Assert.True(Ui.Get(() => frmRemoteLogin.Default.Visible));
            // Hides the login window again, so a later test does not find it already showing.
            Ui.Run(() => frmRemoteLogin.Default.Hide());
        }
    }
}
