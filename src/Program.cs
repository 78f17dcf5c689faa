/*
 * Entry point that runs the main list window on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace KnowledgeFileManager
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run( new FormList() );
        }
    }
}
