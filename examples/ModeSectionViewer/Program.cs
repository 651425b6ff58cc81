// The start: does the host's part and shows the section control in a window.
using System;
using System.Drawing;
using System.Windows.Forms;
using MicapsModeSection;

namespace ModeSectionViewer
{
    static class Program
    {
        /// <summary>
        /// No arguments opens the default section; five (type, submode, element, level, date) use
        /// the second constructor, as the add-in's message command does.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Form1 section = args.Length == 5
                            ? new Form1(args[0], args[1], args[2], args[3], Convert.ToDateTime(args[4]))
                            : new Form1();
            section.Dock = DockStyle.Fill;

            Form window = new Form();
            window.Text = "模式剖面";
            window.ClientSize = new Size(800, 600);
            window.Controls.Add(section);
            Application.Run(window);
        }
    }
}
