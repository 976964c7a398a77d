// Stand-in for remote.exe, the remote-support program that the touch panel starts (six taps on the logo): it only opens a window saying what it is.
using System.Drawing;
using System.Windows.Forms;

namespace Remote
{
    static class Program
    {
        static void Main()
        {
            var form = new Form { Text = "remote.exe", ClientSize = new Size(420, 120), StartPosition = FormStartPosition.CenterScreen };
            form.Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "remote.exe 的替身：远程协助程序不在本项目中。\nStand-in for remote.exe: the remote-support program is not part of this project." });
            Application.Run(form);
        }
    }
}
