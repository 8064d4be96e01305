// Test helper (tests/GarlaVikTests.cs): prints the texts of a language ("language <code> <id>…"),
// or what GarlaVik's main window shows for the files it is started with and its first stylesheet.
using System;
using System.Linq;
using System.Windows.Forms;
using GarlaVik;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        if (args[0] == "language")
        {
            Language language = new Language(args[1]);
            foreach (string id in args.Skip(2))
            {
                Console.WriteLine(id + "=" + language.Text(Convert.ToInt32(id)));
            }
            return;
        }
        using (GarlaVik.Main main = new GarlaVik.Main(args, new KeyboardMsgFilter()))
        {
            main.Show();
            Application.DoEvents();
            main.Controls.OfType<ListBox>().Single().SelectedIndex = 0;
            Console.WriteLine(main.Text);
            foreach (TabPage tab in main.Controls.OfType<TabControl>().Single().TabPages)
            {
                Console.WriteLine("[" + tab.Text + "]" + tab.Controls[0].Text);
            }
        }
    }
}
