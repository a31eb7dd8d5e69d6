/*
 * Checks pages 3 to 5. Page 3 lists users read from the XML files and marks conflicts. Page 4
 * offers templates. Page 5 gives each chosen user a status against the users StandIn's server
 * already holds. Grid contents are compared as the strings Wizard.Rows gives, and tests that read
 * server data call StandIn.Reset first.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DordaRa.Tests.Support;
using Xunit;

namespace DordaRa.Tests
{
    public class PageThreeToFiveTests
    {
        private static CheckBox SelectAll(Page3_SelectUsersToImport pPage3)
        {
            return Ui.Find<CheckBox>(pPage3, "checkSelectAll");
        }

        [Fact]
        public void UsersAreSortedByAliasAndDuplicateAliasesAreConflicts()
        {
            Page3_SelectUsersToImport oPage3 = Wizard.ToPage3(StandIn.ImportFolder);

            string[] oRows = Ui.Get(() => Wizard.Rows(oPage3.dataGridUsersFromXMLFiles, "Alias", "Status"));

            // A user with no conflict has an empty status, hence "alice " with a trailing space.
            // Both dana rows are marked because the alias appears twice.
            Assert.Equal(new[] { "alice ", "bob ", "cwhite ", "dana Conflict", "dana Conflict", "jsmith " }, oRows);
        }

        [Fact]
        public void ConflictRowsCannotBeTickedAndSelectAllSkipsThem()
        {
            Page3_SelectUsersToImport oPage3 = Wizard.ToPage3(StandIn.ImportFolder);

            string[] oRows = Ui.Get(() =>
            {
                // dana is asked for along with bob, but only bob ends up ticked.
                Wizard.Select(oPage3, "dana", "bob");
                string[] oTicked = Wizard.Rows(oPage3.dataGridUsersFromXMLFiles, "Alias", "selected");
                // OnClick is protected, so reflection is used to raise the select-all box's Click
                // the way a user's click would.
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(SelectAll(oPage3), new object[] { System.EventArgs.Empty });
                return oTicked.Concat(Wizard.Rows(oPage3.dataGridUsersFromXMLFiles, "Alias", "selected")).ToArray();
            });

            // The first six values come before select all and the last six after it: every row but
            // the two conflict rows ends up ticked.
            Assert.Equal(new[]
            {
                "alice False", "bob True", "cwhite False", "dana False", "dana False", "jsmith False",
                "alice True", "bob True", "cwhite True", "dana False", "dana False", "jsmith True"
            }, oRows);
        }

        [Fact]
        public void NextWithoutASelectedUserIsRefused()
        {
            Page3_SelectUsersToImport oPage3 = Wizard.ToPage3(StandIn.ImportFolder);

            string[] oDialogs = Ui.RunAnswering(() => oPage3.buttonNext.PerformClick(), "OK");

            Assert.Equal(new[] { "Information" }, oDialogs);
            Assert.True(Ui.Get(() => oPage3.Visible));
        }

        [Fact]
        public void SameExtensionAndAliasesDifferingInCaseAreConflicts()
        {
            string strFolder = TestData.NewFolder();
            TestData.Mailbox(strFolder, "1", "ann", "500");
            TestData.Mailbox(strFolder, "2", "ben", "500");
            TestData.Mailbox(strFolder, "3", "Cy", "501");
            TestData.Mailbox(strFolder, "4", "cy", "502");
            TestData.Mailbox(strFolder, "5", "dot", "503");

            Page3_SelectUsersToImport oPage3 = Wizard.ToPage3(strFolder);

            // ann and ben share extension 500, so both conflict. Cy and cy differ only in case and
            // still conflict, while dot stands alone.
            Assert.Equal(new[] { "ann Conflict", "ben Conflict", "Cy Conflict", "cy Conflict", "dot " },
                Ui.Get(() => Wizard.Rows(oPage3.dataGridUsersFromXMLFiles, "Alias", "Status")));
        }

        [Fact]
        public void EachMainMessageKeepsOnlyItsOwnSiblings()
        {
            // Builds a main message whose one sibling is named after the message's own id, m1a.wav
            // for id 1.
            string Message(int pId) => "<main_message id=\"" + pId + "\"><message><message_filename>m" + pId + ".wav</message_filename></message>" +
                "<siblings><sibling id=\"1\"><message><message_filename>m" + pId + "a.wav</message_filename></message></sibling></siblings></main_message>";
            string strFolder = TestData.NewFolder();
            File.WriteAllText(Path.Combine(strFolder, "1.xml"), "<mailbox id=\"1\"><configuration><alias>ann</alias><first_name /><last_name />" +
                "<extension>500</extension><subscriber_template /><mwi /><paging><pager_number /></paging><password /></configuration>" +
                "<speech><greetings /><messages>" + Message(1) + Message(2) + "</messages></speech></mailbox>");

            Wizard.ToPage3(strFolder);

            mailboxSpeechMessagesMain_messageCollection oMessages = GlobalItems.oUserData.Single().speech.messages.main_message;
            // Each main message must list only its own sibling; a sibling carried over from the
            // first message would give "m1a.wav,m2a.wav" for the second.
            Assert.Equal(new[] { "m1a.wav", "m2a.wav" }, new[] { 0, 1 }.Select(i => string.Join(",",
                oMessages.GetMainMessageDetials(i).siblings.Cast<mailboxSpeechMessagesMain_messageSiblingsSibling>().Select(o => o.message.message_filename))));
        }

        [Fact]
        public void TemplateComboHoldsTheServerTemplates()
        {
            StandIn.Reset();
            Page3_SelectUsersToImport oPage3 = Wizard.ToPage3(StandIn.ImportFolder);

            Ui.Run(() =>
            {
                Wizard.Select(oPage3, "bob");
                oPage3.buttonNext.PerformClick();
            });

            var oPage4 = Page4_ChooseTemplates.Default;
            Assert.Equal(new[] { "Sales User Template", "Voice Mail User Template" },
                Ui.Get(() => oPage4.comboTemplateNewSubscriber.Items.Cast<object>().Select(o => o.ToString()).ToArray()));
            // The object id read from page 4 must match the server's salesusertemplate row, whose
            // name is the first entry in the combo.
            Assert.Equal(StandIn.Value("SELECT objectid FROM vw_subscribertemplate WHERE alias = 'salesusertemplate'"),
                Ui.Get(() => oPage4.GetSubscriberTemplateObjectId));
        }

        [Fact]
        public void StatusShowsHowEachUserMeetsTheServerAndConflictsStopNext()
        {
            StandIn.Reset();
            Page5_ConflictResolutionSubscriber oPage5 = Wizard.ToPage5(StandIn.ImportFolder, "Sales User Template", "alice", "bob", "jsmith", "cwhite");

            // alice and bob are new and cwhite's extension is already taken by another user.
            // jsmith already exists, so his template columns stay empty.
            Assert.Equal(new[]
            {
                "alice [CREATE NEW] salesusertemplate",
                "bob [CREATE NEW] salesusertemplate",
                "cwhite [CONFLICT] extension of Mary Brown ",
                "jsmith [OVER WRITE EXISTING]  "
            }, Ui.Get(() => Wizard.Rows(oPage5.dataGridUsersToImport, "Alias", "Status", "UserTemplate")));
            // Only the first two rows, alice and bob, are read for the template status column.
            Assert.Equal(new[] { "BackedUpDefaultTemplate", "ConnectionUserTempalte" },
                Ui.Get(() => Wizard.Rows(oPage5.dataGridUsersToImport, "UserTemplateStatus").Take(2).ToArray()));

            // A conflict row makes Next refuse and keep page 5 open.
            Assert.Equal(new[] { "Conflict!!!" }, Ui.RunAnswering(() => oPage5.buttonNext.PerformClick(), "OK"));
            Assert.True(Ui.Get(() => oPage5.Visible));
        }

        [Fact]
        public void AliasTakenWithAnotherExtensionIsAConflict()
        {
            StandIn.Reset();
            string strFolder = TestData.NewFolder();
            TestData.Mailbox(strFolder, "1", "mbrown", "4000");

            // mbrown already exists on the server with an extension other than 4000, so the alias
            // itself is the conflict.
            Page5_ConflictResolutionSubscriber oPage5 = Wizard.ToPage5(strFolder, "Voice Mail User Template", "mbrown");

            Assert.Equal(new[] { "[CONFLICT] Alias of a subscriber: Mary Brown" },
                Ui.Get(() => Wizard.Rows(oPage5.dataGridUsersToImport, "Status")));
        }
    }
}
