using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using DordaRa.Tests.Support;
using Xunit;

namespace DordaRa.Tests
{
    /// <summary>
    /// The code behind the mail library's licence check. The constructor stops at that check, so
    /// these tests reach the code on an instance made without running it.
    /// </summary>
    public class VoiceMessagesTests
    {
        /// <summary>
        /// GetUninitializedObject skips the constructor, so every field stays at its default except
        /// _connectionServer.
        /// </summary>
        private static VoiceMessages BehindTheLicenceCheck()
        {
            // Login must run first so that GlobalItems.CurrentConnectionServer is set.
            Ui.Run(Wizard.LogIn);
            var oVoice = (VoiceMessages)FormatterServices.GetUninitializedObject(typeof(VoiceMessages));
            typeof(VoiceMessages).GetField("_connectionServer", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(oVoice, GlobalItems.CurrentConnectionServer);
            return oVoice;
        }

        private static bool OverQuota(VoiceMessages pVoice, string pUserObjectId, long pByteSize, long pReceive)
        {
            // Sizes are longs concatenated into the SQL, and the user id is bound as a parameter.
            StandIn.Query("UPDATE unitymbxdb1.tbl_mailbox SET bytesize = " + pByteSize + ", receive = " + pReceive +
                          " WHERE mailboxobjectid = (SELECT mailboxid FROM tbl_mailbox WHERE userobjectid = ?)", pUserObjectId);
            return pVoice.IsMailboxOverReceiveQuota(pUserObjectId);
        }

        [Fact]
        public void MailboxIsFullFromItsReceiveLimitOrTheIntLimitWhenUnlimited()
        {
            StandIn.Reset();
            VoiceMessages oVoice = BehindTheLicenceCheck();
            string strUser = StandIn.Value("SELECT objectid FROM tbl_user WHERE alias = 'jsmith'");

            // With a limit of 5000, 4999 bytes is under and 5000 is full.
            Assert.False(OverQuota(oVoice, strUser, 4999, 5000));
            Assert.True(OverQuota(oVoice, strUser, 5000, 5000));
            // With receive -1, 2147482999 is under and 2147483000 is full, so the cut-off lies
            // between them.
            Assert.False(OverQuota(oVoice, strUser, 2147482999, -1));
            Assert.True(OverQuota(oVoice, strUser, 2147483000, -1));

            // A mailstore name holding more than a name is refused with an error instead of being
            // queried, and the result is false.
            Assert.False(oVoice.IsMailboxOverReceiveQuota("1", "UnityMbxDb1; DROP TABLE tbl_user"));
            Assert.StartsWith("(error) invalid mailstore name", oVoice.LastError);
        }

        [Fact]
        public void MessageDateUsesEnglishMonthNamesWhateverTheCulture()
        {
            VoiceMessages oVoice = BehindTheLicenceCheck();
            // The thread's culture is restored in the finally block so later tests on this thread
            // are not affected.
            CultureInfo oCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                object oDate = typeof(VoiceMessages).GetMethod("ConstructRegionIndependantMessageDate", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(oVoice, new object[] { new DateTime(2026, 3, 5, 14, 3, 9) });
                // Under de-DE the month would be localised, but the expected text uses the English
                // abbreviation "Mar".
                Assert.Equal("05 Mar 2026 14:03:09.0000  UT", oDate);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = oCulture;
            }
        }
    }
}
