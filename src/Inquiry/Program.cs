using System;
using System.Windows.Forms;

namespace SolvoRio.SyriTia.Inquiry
{
    static class Program
    {
        /// <summary>
        /// The main entry point of SyriTia Inquiry.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainFrm());
        }
    }
}
