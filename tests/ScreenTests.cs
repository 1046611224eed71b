using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using SolvoRio.SyriTia.Inquiry;
using Xunit;

namespace SyriTia.Inquiry.Tests
{
    [Collection("db")]
    public class ScreenTests
    {
        private static Form OpenFromMenu(string entry)
        {
            MainFrm main = new MainFrm();
            main.Show();
            ToolStripItem item = main.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
                .SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).Single(i => i.Text == entry);
            item.PerformClick();
            Application.DoEvents();
            return main.OwnedForms.Single();
        }

        [Fact]
        public void MainWindowMenuOpensEachScreenInItsMode()
        {
            Ui.Run(() =>
            {
                WicDiscInq wic = (WicDiscInq)OpenFromMenu("WIC Loading List");
                Assert.Equal(1, wic.nWicMode);
                Assert.Equal("WIC-Export", wic.Text);
                Assert.Equal(1, wic.right.Print);

                ContStuffUnStuffUpdProcessInq stuff = (ContStuffUnStuffUpdProcessInq)OpenFromMenu("Unstuffing Update Process");
                Assert.Equal("UnStuffing", stuff.FormType);

                GenSummaryInq summary = (GenSummaryInq)OpenFromMenu("GatePass Summary");
                Assert.Equal("GatePass Summary", summary.Text);

                BerthPerformInq berth = (BerthPerformInq)OpenFromMenu("Working Berth Sheet");
                Assert.Equal(Environment.UserName, berth.User);
                Assert.Equal(Environment.UserName, SolvoRio.SyriTia.Sql.RefTableSql.pub_Userid);
            });
        }
    }
}
