using System.IO;
using System.Linq;
using System.Windows.Forms;
using DordaRa.Tests.Support;
using Xunit;

namespace DordaRa.Tests
{
    public class WizardPagesTests
    {
        [Fact]
        public void Scratch()
        {
            StandIn.Reset();
            Page5_ConflictResolutionSubscriber oPage5 = Wizard.ToPage5(StandIn.ImportFolder, "Sales User Template", "alice", "bob", "jsmith", "cwhite");
            string[] rows = Ui.Get(() => Wizard.Rows(oPage5.dataGridUsersToImport, "Alias", "DtmfAccessId", "Status", "UserTemplate", "UserTemplateStatus"));
            System.Console.WriteLine(string.Join("\n", rows));
        }
    }
}
