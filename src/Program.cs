/*
 * Starts the message loop with a new main form as the application's main window.
 */
using System;
using System.Windows.Forms;

namespace AnyMail3
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new main());
        }
    }
}
