/*
 * Runs as the program's entry point. It parses the arguments, loads the configuration through the
 * scheduler view model, and exports the repository's catalog as an LWDP to the output path. Each
 * outcome becomes a process exit code, which is also passed to Utility.closeLog with a message.
 * Help prints the option list. A parse failure or an exception during parsing prints the error and
 * the option list and returns 3.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Xml.XPath;

using LORMETOSchedulerUI.ViewModel;
using LORMETOSchedulerUI.Model;

namespace LORMETOLwdpUtility
{
    class LwdpUtility
    {
        static int Main(string[] args)
        {

            //Setup argument parser
            LwdpProgramArguments arguments = new LwdpProgramArguments(args);
#region exportLWDP
            try
            {
                //parse argurments
                bool parseSuccess = arguments.ParseArgs();

                // Web requests that later steps make through the default proxy will send the
                // current user's default credentials.
                WebRequest.DefaultWebProxy.Credentials = CredentialCache.DefaultCredentials;

                // Help is checked first because ParseArgs returns true for help without validating
                // anything. That path falls through to the final return of 0.
                if (arguments.Help)
                    arguments.WriteOptionDescriptions(Console.Out);
                else if (parseSuccess)
                {
                    // Set before any console output so that later writeToConsole calls honour the
                    // silent switch.
                    Utility.isSilent = arguments.Silent;
                    string msg;
                    if(Utility.isNullWhiteSpaceEmpty(arguments.RepoLocation))
                    {
                     msg = "No location provided for the catalog.xml";
                     Utility.writeToConsole(msg);
                     Utility.closeLog(2, "Error: "+msg);
                    
                     return 2;
                    }
                    
                    
                    try
                    {
                        SearchOptionsModel filters = new SearchOptionsModel();
                        ConfigFileModel model = new ConfigFileModel();
                        model.SearchFilters = filters;
                        LORMETOSchedulerViewModel viewModel = new LORMETOSchedulerViewModel(model);

                        bool ReadConfigFileSuccess = false;

                        // ReadConfigFile fills the model from the file. The progress message is
                        // logged only after the read has been attempted.
                        ReadConfigFileSuccess = viewModel.ReadConfigFile(model, arguments.ConfigFileLocation);
                        msg = "Reading configuration file from: "+arguments.ConfigFileLocation + "...";
                        Utility.writeToConsole(msg);
                        Utility.writeToLog("Configuration File: " + msg);

                        if(ReadConfigFileSuccess)
                        {
                            // On success the view model's own model replaces the local one, and
                            // the export uses that model.
                            model = viewModel.ConfigFileModel;
                            msg = "Exporting catalog.xml as LWDP to : " + arguments.LWDPLocation + "...";
                            Utility.writeToConsole(msg);
                            Utility.writeToLog(msg);
                            
                            //strip catalog.xml off the repo location
                            int startIndex = arguments.RepoLocation.IndexOf("\\catalog.xml",0);
                            string repoFolder = startIndex >= 0
                                ? arguments.RepoLocation.Remove(startIndex)
                                : Path.GetDirectoryName(Path.GetFullPath(arguments.RepoLocation));
                            Utility.exportLWDP(model, arguments.LWDPLocation, repoFolder);

                            msg = "Catalog.xml located in: " + arguments.RepoLocation + " was exported successfully to: " + arguments.LWDPLocation + " as a LWDP.";
                            Utility.writeToConsole(msg);
                            Utility.closeLog(0, msg);
                        
                            return 0;
                        }
                        else
                        {
                            Utility.writeToConsole("Failed reading configuration file: " + viewModel.ReadConfigFileErrorMsg);
                            Utility.closeLog(5, "Error: Failed reading configuration file: " + viewModel.ReadConfigFileErrorMsg);
                            return 5;
                        }
                    }
                    catch (Exception err)
                    {
                        // Any exception from configuration reading or export maps to code 4.
                        msg = "Error: Unable to export catalog.xml as LWDP: " + err.Message;
                        Utility.writeToConsole(msg);
                        Utility.closeLog(4,msg);
                        return 4;
                    }    
                }
                else
                {
                    string msg = "Error: " + arguments.parseError;
                    Utility.writeToConsole(msg);
                    Utility.closeLog(3, msg);
                    arguments.WriteOptionDescriptions(Console.Out);
                    return 3;
                }
            }//end: try
            catch (Exception err)
            {
                // Exceptions that escape ParseArgs land here and are reported as parse errors with
                // code 3.
                Utility.writeToConsole(err.Message);
                Utility.closeLog(3, "Error: "+err.Message);
                arguments.WriteOptionDescriptions(Console.Out);
                return 3;
            }
#endregion
            // Reached only after the help branch, since every other branch returns earlier.
            return 0;
        }//end: main
    }//end: LwdpUtility
}
