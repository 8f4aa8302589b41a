/*
 * Reads command-line arguments with Mono.Options into path fields and switch flags, then checks
 * that the required paths exist before the caller goes on. The constructor copies the argument
 * array. ParseArgs builds the option set, fills the fields through option callbacks, derives
 * flags, and checks the configuration file, repository file and output directory in that order. It
 * records the first failure in parseError and returns false. WriteOptionDescriptions reads the
 * option set that ParseArgs creates, so ParseArgs must run first.
 */
using System;
using System.IO;
using System.Collections.Generic;

using OptionSet = Mono.Options.OptionSet;

namespace LORMETOLwdpUtility
{
    class LwdpProgramArguments
    {
        private string _configFileLocation = null;
        private string _repoLocation = null;
        private string _logFileLocation = null;
        private string _fileLocation = null;
        private string _lwdpLocation = null;
        private bool _silent = false;
        private bool _config = false;
        private bool _repo = false;
        private bool _lwdp = false;
        private bool _log = false;
        private bool _logFile = false;
        private bool _help = false;

        /// <summary>
        /// Stays null until ParseArgs assigns it.
        /// </summary>
        private OptionSet Options;
        public string[] ArgsToParse { get; set; }
        /// <summary>
        /// Holds the message for the first failed check, and is set only on paths where ParseArgs
        /// returns false.
        /// </summary>
        public string parseError;

        public string ConfigFileLocation
        {
            get { return this._configFileLocation; }
        }
        public string RepoLocation
        {
            get { return this._repoLocation; }
        }
        public string LogFileLocation
        {
            get { return this._logFileLocation; }
        }
        public string FileLocation
        {
            get { return this._fileLocation; }
        }
        public string LWDPLocation
        {
            get { return this._lwdpLocation; }
        }

        public bool Silent
        {
            get { return this._silent; }
            set { this._silent = value; }
        }
        public bool Config
        {
            get { return this._config; }
            set { this._config = value; }
        }
        public bool Repo
        {
            get { return this._repo; }
            set { this._repo = value; }
        }
        public bool Lwdp
        {
            get { return this._lwdp; }
            set { this._lwdp = value; }
        }
        public bool Log
        {
            get { return this._log; }
            set { this._log = value; }
        }
        public bool LogFile
        {
            get { return this._logFile; }
            set { this._logFile = value; }
        }
        public bool Help
        {
            get { return this._help; }
            set { this._help = value; }
        }

        /// <summary>
        /// Constructor: default
        /// </summary>
        public LwdpProgramArguments() { }

        /// <summary>
        /// Constructor: w arguments passed
        /// </summary>
        /// <param name="args"></param>
        public LwdpProgramArguments(string[] args) : this()
        {
            // The caller's array is copied, so later changes to it do not alter what ParseArgs
            // reads.
            this.ArgsToParse = (string[])args.Clone();
        }

        /// <summary>
        /// Parse the arguments through the addins options
        /// </summary>
        /// <returns></returns>
        public bool ParseArgs()
        {
            // A trailing "=" makes an option require a value, which the callback stores as given.
            // Options without it are switches, whose callback gets a non-null value when the
            // switch is enabled, so "-s" sets silent and "-h" sets help.
            this.Options = new DemoOptionSet
            {
                {"r|repository=", "{PATH} location of local repository catalog.xml file",
                    r => {this._repoLocation = r;}},
                 {"w|lwdp=", "The output {PATH} location for the LWDP file",
                    w => {this._lwdpLocation = w;}},
                {"c|config=", "The {PATH} of the configuration file",
                    config => {this._configFileLocation = config;}},
                {"l|log=", "The {PATH} of the output log file",
                    log => {this._logFileLocation = log;}},
                {"f|file=", "The {PATH} of an existing output log file",
                    f => {this._fileLocation = f;}},
                { "s|silent", "Run in silent mode",
                    s => {this._silent = s != null;}},
                { "h|help",  "Help",
                   h => { this.Help =  this.Help = h != null; } },
            };

            IList<string> extraStuff;

            try
            {
                // Parse runs the callbacks above as it meets each option and returns the tokens it
                // did not recognise.
                extraStuff = Options.Parse(ArgsToParse);
                
                // Help returns success before any path checks, so "-h" works even when no required
                // option is given.
                if (this.Help)
                    return true;

                // The two log flags are derived only from whether a path value was supplied.
                if (_logFileLocation != null)
                    _log = true;

                if (_fileLocation != null)
                    _logFile = true;

                Utility.ValidateLogLocation(this);

                // A configuration path that is null, empty or whitespace fails with "No
                // configuration file". A path that does not exist fails with a message naming it.
                if (!(Utility.isNullWhiteSpaceEmpty(_configFileLocation)))
                {
                    if(!File.Exists(_configFileLocation))
                    {
                        this.parseError = "File: " + _configFileLocation + " does not exist";
                        return false;
                    }
                    else
                        _config = true;
                }
                else
                {
                    this.parseError = "No configuration file";
                    return false;
                }
                // The repository path gets the same two checks, with its own messages.
                if (!(Utility.isNullWhiteSpaceEmpty(_repoLocation)))
                {
                    if (!File.Exists(_repoLocation))
                    {
                        this.parseError = "File: " + _repoLocation + " does not exist";
                        return false;
                    }
                    else
                        _repo = true;
                }
                else
                {
                    this.parseError = "No catalog.xml file found";
                    return false;
                }
                // A missing output directory is created here, before the unknown-token check
                // below. For example, "-c a.cfg -r cat.xml -w out foo" creates "out" and then
                // fails with "Unknown token: foo".
                if (!(Utility.isNullWhiteSpaceEmpty(_lwdpLocation)))
                {
                    if(!Directory.Exists(_lwdpLocation))
                        Directory.CreateDirectory(_lwdpLocation);
                    _repo = true;
                }
                else
                {
                    this.parseError = "Invalid or unspecified LWDP path location.";
                    return false;
                }

                // Unrecognised tokens are checked last. An empty argument is reported as "White
                // spaces", and otherwise only the first extra token is named.
                if (extraStuff.Count > 0)
                {
                    if(extraStuff.Contains(""))
                        this.parseError = "White spaces";
                    else
                        this.parseError = "Unknown token: "+extraStuff[0];
                    return false;
                }
                return true;
            }
            catch (Exception err)
            {
                // The new exception carries only the original message, which Main prints before
                // returning code 3.
                throw new Exception(err.Message);
            }
        }
        /// <summary>
        /// Writes out a list of the available arguments available with a description.
        /// </summary>
        /// <param name="writer"></param>
        public void WriteOptionDescriptions(TextWriter writer)
        {
            // The option list goes to writer, but the return codes always go to the console.
            Options.WriteOptionDescriptions(writer);
            // These codes match the values Main returns. They go to the console whatever writer is
            // passed in.
            Console.WriteLine("Return Codes: 0 - success");
            Console.WriteLine("              2 - no location provided for catalog.xml");
            Console.WriteLine("              3 - parsing error");
            Console.WriteLine("              4 - unable to export catalog.xml as LWDP");
            Console.WriteLine("              5 - unable to read configuation file");
        }

    }
}
