/*
 * Starts the Windows Forms application. Main prints usage to the parent console and exits when
 * "-?" is passed; otherwise it hooks last-chance handlers that show exception text in a message
 * box, then runs ReposistoryManagerApp. That class snapshots the arguments when constructed, shows
 * a splash screen, and while creating the main form turns the arguments into a catalog path and a
 * client or server flag. With no mode switch, a modal dialog asks for the mode before
 * frmRepositoryManager is built.
 */
using QuabeDor.Dialogs;
using Microsoft.VisualBasic.ApplicationServices;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Forms;

namespace RepositoryManager
{
    static class Program
    {
        /// <summary>
        /// Win32 call that links this windowed process to a console; ATTACH_PARENT_PROCESS (-1)
        /// picks the launching process's console, so help text appears there, and the result is
        /// ignored.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern bool AttachConsole(int dwProcessId);

        private const int ATTACH_PARENT_PROCESS = -1;

        [STAThread]
        static void Main(string[] args)
        {
            // Matched as an exact argument before any Windows Forms setup, so help exits without
            // opening a window.
            if (args.Contains("-?"))
            {
                ConsoleHelp();
                return;
            }
            
            // Must run before the first window is created.
            Application.SetCompatibleTextRenderingDefault(false);

            // Both UI-thread and other unhandled exceptions end in a message box.
            Application.ThreadException += new ThreadExceptionEventHandler(LastChanceApplicationExceptionHandler);
            AppDomain.CurrentDomain.UnhandledException += new System.UnhandledExceptionEventHandler(LastChanceDomainExceptionHandler);

            ReposistoryManagerApp app = new ReposistoryManagerApp();
            // The same handler fits because this event's arguments derive from
            // ThreadExceptionEventArgs.
            app.UnhandledException += new Microsoft.VisualBasic.ApplicationServices.UnhandledExceptionEventHandler(LastChanceApplicationExceptionHandler);
            app.Run(args);
        }

        private static void ConsoleHelp()
        {
            // Attach to command line window
            AttachConsole(ATTACH_PARENT_PROCESS);
            Console.Out.WriteLine("");
            Console.Out.WriteLine("Usage: Repository Manager <?> <-server|client> <path>");
            Console.Out.WriteLine("<?>\t\t\tDisplays this command line help");
            Console.Out.WriteLine("<-server|-client>\tLaunches repository manager in either server or client");
            Console.Out.WriteLine("\t\t\tmode. Server mode is the default.");
            Console.Out.WriteLine("<path>\t\t\tPath of a local catalog that repository manager will");
            Console.Out.WriteLine("\t\t\tload initially.");
            Console.Out.Close();
        }

        private static void LastChanceDomainExceptionHandler(object sender, System.UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; then nothing is shown.
            Exception value = e.ExceptionObject as Exception;
            if (value != null)
            {
                MessageBox.Show(value.ToString());
            }
        }

        private static void LastChanceApplicationExceptionHandler(object sender, ThreadExceptionEventArgs e)
        {
            Exception value = e.Exception;
            if (value != null)
            {
                MessageBox.Show(value.ToString());
            }
        }



        public class ReposistoryManagerApp : WindowsFormsApplicationBase
        {
            public ReposistoryManagerApp()
            {
                listArgs = new ArrayList(CommandLineArgs);
                commandLine = (string[])listArgs.ToArray(typeof(string));
            }

            protected override void OnCreateSplashScreen()
            {
                SplashScreen = new frmSplashScreen();
                base.OnCreateSplashScreen();
            }

            protected override void OnCreateMainForm()
            {
                string catalogFullName = "";
                bool bClient = false;
                bool bSetClientServerMode = false;
                // Switches are case-insensitive and the last -client or -server wins. For
                // arguments "-CLIENT a.cat -server b.cat" with both files present, bClient ends
                // false, the mode counts as set, and the path is a.cat's.
                if (commandLine.Count() > 0)
                {
                    foreach (string arg in commandLine)
                    {
                        if (arg.IndexOf("-") == 0)
                        {
                            if (arg.ToLower() == "-client")
                            {
                                bClient = true;
                                bSetClientServerMode = true;
                            }
                            else if (arg.ToLower() == "-server")
                            {
                                bClient = false;
                                bSetClientServerMode = true;
                            }
                            continue;
                        }
                        // Only the first argument naming an existing file is used, made absolute;
                        // missing files are skipped, and with none the empty path is passed on.
                        if (catalogFullName == "")
                        {
                            if (!File.Exists(arg))
                                continue;

                            catalogFullName = Path.GetFullPath(arg);
                        }
                    }
                }
                // Without a switch the dialog appears on every launch, and IsClient is read after
                // it closes.
                if (!bSetClientServerMode)
                {
                    InitClientServerMode initServerClient = new InitClientServerMode();
                    initServerClient.ShowDialog();
                    bClient = initServerClient.IsClient;
                }
                MainForm = new frmRepositoryManager(catalogFullName, bClient);
                base.OnCreateMainForm();
            }

            System.Collections.ArrayList listArgs;
            string[] commandLine;
        }
    }
}
