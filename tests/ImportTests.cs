/*
 * Drives page 6 through full imports against StandIn's database and stream file folder, then
 * checks the users, menu entries, notification devices, credentials, private lists, greetings and
 * stream files the import leaves there. Each test reaches page 6 through ToPage6, which resets
 * StandIn and drops the cached page, then starts the import and compares the array Ui.RunAnswering
 * returns with the expected titles. The log file and error count from Logger are read after the
 * run.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DordaRa.Properties;
using DordaRa.Tests.Support;
using Xunit;

namespace DordaRa.Tests
{
    public class ImportTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new ImportTests for each test and calls Dispose after it, so a cancel
        /// requested in one test never reaches the next import.
        /// </summary>
        public void Dispose()
        {
            GlobalItems.UserCancelationRequested = false;
        }

        /// <summary>
        /// Walks to page 6 with the users ticked and the two boxes set. Page 6 is built once per
        /// process by the wizard; forgetting it lets each test start from a new one.
        /// </summary>
        private static Page6_SubscriberDoImport ToPage6(string pFolder, bool pRestoreMessages, bool pOnlyMessages, params string[] pAliases)
        {
            // StandIn is reset before page 5 is reached, so the walk through pages 3 to 5 already
            // sees the fresh server data.
            StandIn.Reset();
            typeof(Page6_SubscriberDoImport).GetField("_defaultInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            Page5_ConflictResolutionSubscriber oPage5 = Wizard.ToPage5(pFolder, "Sales User Template", pAliases);
            Ui.Run(() =>
            {
                oPage5.buttonNext.PerformClick();
                Ui.Find<CheckBox>(Page6_SubscriberDoImport.Default, "checkImportMessage").Checked = pRestoreMessages;
                Ui.Find<CheckBox>(Page6_SubscriberDoImport.Default, "checkImportOnlyMessage").Checked = pOnlyMessages;
            });
            return Page6_SubscriberDoImport.Default;
        }

        private static string User(string pAlias, string pColumns)
        {
            // Joins the columns of the first matching row with spaces; Rows[0] throws when no user
            // has the alias, so a missing user fails the test with an exception.
            return string.Join(" ", StandIn.Query("SELECT " + pColumns + " FROM tbl_user WHERE alias = ?", pAlias).Rows[0].ItemArray);
        }

        private static string Rows(string pSql, string pAlias)
        {
            // Each row's columns are joined with spaces and the rows with "; ". An empty column
            // therefore leaves a trailing space: an MWI row with no phone number gives "MWI 1 ",
            // which with the Pager row reads "MWI 1 ; Pager 1 5559999".
            return string.Join("; ", StandIn.Query(pSql, pAlias).Rows.Cast<System.Data.DataRow>().Select(r => string.Join(" ", r.ItemArray)));
        }

        [Fact]
        public void ImportCreatesAndUpdatesUsersAsTheXmlSays()
        {
            Page6_SubscriberDoImport oPage6 = ToPage6(StandIn.ImportFolder, false, false, "alice", "bob", "jsmith");

            string[] oDialogs = Ui.RunAnswering(() => Wizard.Click(oPage6, "buttonStartImport"), "No");

            Assert.Equal(new[] { "Migration Complete" }, oDialogs);
            // Logger counts lines holding "(error)" since logging last started, so zero means the
            // import wrote no error line.
            Assert.Equal(0, Cisco.Utility.Logger.ErrorCount);
            Assert.Contains("Updating Subscriber; Alias: jsmith", Ui.Get(() => Ui.Find<RichTextBox>(oPage6, "txtLogOutput").Text));
            // CurrentLogFileName keeps naming the file after logging stops, so the whole run's log
            // can still be read here.
            Assert.Contains("**** Completed Second Pass Creation of Users ****", File.ReadAllText(Cisco.Utility.Logger.CurrentLogFileName));

            Assert.Equal("Alice Archer Sales 2001 salesusertemplate", User("alice", "firstname, lastname, department, dtmfaccessid, (SELECT alias FROM tbl_subscribertemplate t WHERE t.objectid = templateobjectid)"));
            Assert.Equal("Bob Baker salesusertemplate", User("bob", "firstname, lastname, (SELECT alias FROM tbl_subscribertemplate t WHERE t.objectid = templateobjectid)"));
            Assert.Equal("Johnny Smith Support 1001", User("jsmith", "firstname, lastname, department, dtmfaccessid"));
            // A single jsmith row shows the existing user was updated in place, not created a
            // second time.
            Assert.Equal(1, StandIn.Query("SELECT 1 FROM tbl_user WHERE alias = 'jsmith'").Rows.Count);

            // Follows alice's call handler to its menu entry for key 0 and that entry's alternate
            // contact number, checking the action, display name and transfer number together.
            Assert.Equal("7 Attendant Extension 5551234", Rows("SELECT m.action, a.displayname, a.transfernumber FROM tbl_menuentry m JOIN tbl_alternatecontactnumber a ON a.menuentryobjectid = m.objectid JOIN tbl_user u ON u.callhandlerobjectid = m.callhandlerobjectid WHERE m.touchtonekey = '0' AND u.alias = ?", "alice"));
            Assert.Equal("MWI 1 ; Pager 1 5559999", Rows("SELECT devicetype, active, phonenumber FROM tbl_notificationdevice d JOIN tbl_user u ON u.objectid = d.subscriberobjectid WHERE u.alias = ? ORDER BY devicetype", "alice"));
            Assert.Equal("MWI 0 ; Pager 0 ", Rows("SELECT devicetype, active, phonenumber FROM tbl_notificationdevice d JOIN tbl_user u ON u.objectid = d.subscriberobjectid WHERE u.alias = ? ORDER BY devicetype", "bob"));
            Assert.Equal("Pager 1 5550001", Rows("SELECT devicetype, active, phonenumber FROM tbl_notificationdevice d JOIN tbl_user u ON u.objectid = d.subscriberobjectid WHERE u.alias = ? AND devicetype = 'Pager'", "jsmith"));
            // The second column is a comparison done by the database between the stored credential
            // and the SHA-256 of '24680' taken as bytes.
            Assert.Equal("4 1", Rows("SELECT credentialtype, credentials = sha256('24680'::bytea) FROM tbl_credential c JOIN tbl_user u ON u.objectid = c.userobjectid WHERE u.alias = ?", "alice"));
            Assert.Equal("Private List3 3 1 bob; Private List3 3 1 jsmith", Rows("SELECT g.displayname, g.numericid, g.isvoicemaillist, m.alias FROM tbl_personalgroup g JOIN tbl_user o ON o.objectid = g.userobjectid JOIN tbl_personalgroupmember p ON p.personalgroupobjectid = g.objectid JOIN tbl_user m ON m.objectid = p.memberglobaluserobjectid WHERE o.alias = ? ORDER BY m.alias", "alice"));
            // USING pairs each greeting with its stream file row by call handler and greeting
            // type; ORDER BY 1 sorts on greeting type, giving Busy, Holiday, Off Hours, Standard.
            Assert.Equal("Busy 1 0 1033; Holiday 1 0 1033; Off Hours 1 0 1033; Standard 1 0 1033", Rows("SELECT g.greetingtype, g.playwhat, g.expired, s.languagecode FROM tbl_greeting g JOIN tbl_greetingstreamfile s USING (callhandlerobjectid, greetingtype) JOIN tbl_user u ON u.callhandlerobjectid = g.callhandlerobjectid WHERE u.alias = ? ORDER BY 1", "alice"));

            // Each stream file and the voice name were uploaded; the greeting bob and jsmith share was uploaded once.
            string[] oStreams = StandIn.Query("SELECT streamfile FROM tbl_greetingstreamfile UNION ALL SELECT voicename FROM tbl_user WHERE voicename IS NOT NULL").Rows.Cast<System.Data.DataRow>().Select(r => r[0].ToString()).ToArray();
            // UNION ALL keeps repeated names, so 7 names with 6 distinct means exactly one stream
            // file name is referenced twice.
            Assert.Equal(7, oStreams.Length);
            Assert.Equal(6, oStreams.Distinct().Count());
            Assert.All(oStreams, s => Assert.True(File.Exists(Path.Combine(StandIn.StreamFiles, s))));
            Assert.Equal(7, Directory.GetFiles(StandIn.StreamFiles).Length);
        }

        [Fact]
        public void OnlyMessagesLeavesExistingUsersAloneAndTheLicenceCheckRefusesRestore()
        {
            Page6_SubscriberDoImport oPage6 = ToPage6(StandIn.ImportFolder, true, true, "alice", "jsmith");

            Ui.RunAnswering(() => Wizard.Click(oPage6, "buttonStartImport"), "No");

            string strLog = File.ReadAllText(Cisco.Utility.Logger.CurrentLogFileName);
            Assert.Equal("Alice Archer", User("alice", "firstname, lastname"));
            // jsmith keeps "John Smith" here, while the full import in the first test renames him
            // "Johnny Smith"; so with only messages ticked, existing user data is left alone.
            Assert.Equal("John Smith", User("jsmith", "firstname, lastname"));
            Assert.Contains("Restoring voice messages for Existing Subscriber; Alias: jsmith", strLog);
            // The exact failure text of the SMTP attach step, nested message included, must appear
            // in the log.
            Assert.Contains("Failed to attach to target Connection via SMTP:System.Exception: Could not attach to Connection server via SMTP:(error) SMTP Mail library not registered properly", strLog);
            // Reload reads the saved settings back, so the asserts show that both box values were
            // saved and not only held in memory.
            Settings.Default.Reload();
            Assert.True(Settings.Default.CheckRestoreMessage);
            Assert.True(Settings.Default.CheckRestoreMessageOnly);
        }

        [Fact]
        public void UsersWhoseAliasMatchesNoXmlRecordAreSkippedAndTheOthersImported()
        {
            // Page 5 trims the aliases, so " ann " and " jsmith " match no XML record exactly.
            string strFolder = TestData.NewFolder();
            TestData.Mailbox(strFolder, "1", " ann ", "3001");
            TestData.Mailbox(strFolder, "2", "ben", "3002");
            TestData.Mailbox(strFolder, "3", " jsmith ", "1001");
            TestData.Mailbox(strFolder, "4", "mbrown", "1002");
            Page6_SubscriberDoImport oPage6 = ToPage6(strFolder, true, true, " ann ", "ben", " jsmith ", "mbrown");

            string[] oDialogs = Ui.RunAnswering(() => Wizard.Click(oPage6, "buttonStartImport"), "No");

            Assert.Equal(new[] { "Migration Complete" }, oDialogs);
            string strLog = File.ReadAllText(Cisco.Utility.Logger.CurrentLogFileName);
            // The alias is logged trimmed, as "ann". Logger counts the line as an error because it
            // holds "(error)", yet ben and mbrown are still processed.
            Assert.Contains("(error) not able to found user in the list of xml file's users; Alias: ann", strLog);
            Assert.Equal("F L", User("ben", "firstname, lastname"));
            Assert.Contains("Restoring voice messages for Existing Subscriber; Alias: mbrown", strLog);
        }

        [Fact]
        public void StreamsTerminatedByACancelCanStillBeDisposed()
        {
            Ui.Run(Wizard.LogIn);
            var oStreams = new RecordedStreams(GlobalItems.CurrentConnectionServer);

            // Passes only if neither this call nor the Dispose after it throws.
            oStreams.TerminateProcessingStreamsQueue();
            oStreams.Dispose();
        }

        [Fact]
        public void CancelStopsTheImportAtTheNextCheckpoint()
        {
            Page6_SubscriberDoImport oPage6 = ToPage6(StandIn.ImportFolder, false, false, "alice", "bob");

            string[] oDialogs = Ui.RunAnswering(() =>
            {
                // A Windows Forms timer raises Tick on the thread that pumps its messages. Every
                // 10 ms it checks whether the import has enabled the cancel button.
                var oCanceler = new Timer { Interval = 10 };
                oCanceler.Tick += (s, e) =>
                {
                    if (oPage6.buttonCancelImport.Enabled)
                    {
                        // The timer is stopped before the click, so exactly one cancel is sent.
                        oCanceler.Stop();
                        oPage6.buttonCancelImport.PerformClick();
                    }
                };
                oCanceler.Start();
                Wizard.Click(oPage6, "buttonStartImport");
                oCanceler.Dispose();
            }, "OK", "No");

            // The cancel is asked first and reported after it, with no "Migration Complete".
            // Together with no "Second Pass" line and no bob row, this shows the import stopped
            // during its first pass.
            Assert.Equal(new[] { "Cancel Import?", "Import Canceled" }, oDialogs);
            string strLog = File.ReadAllText(Cisco.Utility.Logger.CurrentLogFileName);
            Assert.Contains("*** User Canceled Import Process ***", strLog);
            Assert.DoesNotContain("Second Pass", strLog);
            Assert.Empty(StandIn.Query("SELECT 1 FROM tbl_user WHERE alias = 'bob'").Rows);
            Assert.True(Ui.Get(() => oPage6.buttonExit.Enabled));
        }
    }
}
