// What the VB application framework did for this project (My Project): the start, which shows
// Splash and then runs Form1 as the main window, and My.MyProject.Application with its Info.
using System;
using Microsoft.VisualBasic.ApplicationServices;

namespace Revision_History_Creator.My
{
    internal class MyApplication : WindowsFormsApplicationBase
    {
        [STAThread]
        internal static void Main(string[] args)
        {
            MyProject.Application.Run(args);
        }

        protected override void OnCreateSplashScreen()
        {
            SplashScreen = new Splash();
        }

        protected override void OnCreateMainForm()
        {
            MainForm = new Form1();
        }
    }

    internal static class MyProject
    {
        internal static readonly MyApplication Application = new MyApplication();
    }
}
