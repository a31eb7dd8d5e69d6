using System.IO;

namespace DordaRa.Tests.Support
{
    /// <summary>Export folders made for one test.</summary>
    public static class TestData
    {
        public static string NewFolder()
        {
            // A random folder per call keeps tests from sharing files.
            string strFolder = Path.Combine(Path.GetTempPath(), "dordara-test-" + Path.GetRandomFileName());
            Directory.CreateDirectory(strFolder);
            return strFolder;
        }

        /// <summary>Writes the smallest valid mailbox file.</summary>
        public static void Mailbox(string pFolder, string pId, string pAlias, string pExtension)
        {
            // Values go into the XML unescaped, so aliases and extensions must not hold markup
            // characters.
            File.WriteAllText(Path.Combine(pFolder, pId + ".xml"),
                "<mailbox id=\"" + pId + "\"><configuration><alias>" + pAlias + "</alias><first_name>F</first_name>" +
                "<last_name>L</last_name><extension>" + pExtension + "</extension>" +
                "<subscriber_template>voicemailusertemplate</subscriber_template><mwi>No</mwi>" +
                "<paging><pager_number /></paging><password /></configuration><speech><greetings /></speech></mailbox>");
        }
    }
}
