using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DordaRa.Tests.Support;
using Xunit;

namespace DordaRa.Tests
{
    public class SharedButtonsTests
    {
        [Fact]
        public void PrevAndNextMoveBetweenPagesHelpOpensTheHelpPageAndExitAnsweredNoStays()
        {
            // Logging in comes first, and Browse sets the import folder page 1 moves on from.
            Ui.Run(Wizard.LogIn);
            Wizard.Browse(StandIn.ImportFolder);
            var oPage1 = Page1_MainForm.Default;
            var oPage2 = Page2_ValidateXMLFilesWithXSD.Default;

            Ui.Run(() => oPage1.buttonNext.PerformClick());
            Assert.True(Ui.Get(() => oPage2.Visible && !oPage1.Visible));
            Ui.Run(() => oPage2.buttonPrevious.PerformClick());
            Assert.True(Ui.Get(() => oPage1.Visible && !oPage2.Visible));

            // Shell.Opened captures what would be opened rather than launching it.
            string strOpened = Shell.Opened(() => Ui.Run(() => oPage1.buttonHelp.PerformClick()));
            Assert.Equal(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Help", "DordaRa.htm"), strOpened);

            // Answering No must leave the application running with page 1 still shown.
            Assert.Equal(new[] { "Exit application?" }, Ui.RunAnswering(() => oPage1.buttonExit.PerformClick(), "No"));
            Assert.True(Ui.Get(() => oPage1.Visible));
        }

        [Fact]
        public void EveryPageShowsHelpPrevNextAndExitWhole()
        {
            FrmWizardPageBase[] oPages = Ui.Get(() => new FrmWizardPageBase[]
            {
                Page1_MainForm.Default, Page2_ValidateXMLFilesWithXSD.Default, Page3_SelectUsersToImport.Default,
                Page4_ChooseTemplates.Default, Page5_ConflictResolutionSubscriber.Default, Page6_SubscriberDoImport.Default
            });
            foreach (FrmWizardPageBase oPage in oPages)
            {
                Ui.Run(() =>
                {
                    Panel oPanel = oPage.panelSharedButtons;
                    foreach (Button oButton in new[] { oPage.buttonHelp, oPage.buttonPrevious, oPage.buttonNext, oPage.buttonExit })
                    {
                        // Button positions are relative to the shared panel, so the panel's offset
                        // is added to get page coordinates.
                        var oOnPage = new Rectangle(oPanel.Left + oButton.Left, oPanel.Top + oButton.Top, oButton.Width, oButton.Height);
                        // A button even partly clipped fails, and the message names the page, the
                        // button and both rectangles.
                        Assert.True(oPage.ClientRectangle.Contains(oOnPage), oPage.Name + " " + oButton.Name + " " + oOnPage + " lies outside " + oPage.ClientRectangle);
                    }
                });
            }
        }
    }
}
