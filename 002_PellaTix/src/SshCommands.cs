/*
 * Wraps an SSH client that runs shell commands on a remote Linux device and turns each run into a
 * CommandResult. Most helpers build a command line by string concatenation and send it through
 * CreateAndRunCommandNew. That method times the run and, on connection errors or (optionally)
 * timeouts, waits, reconnects through OpenSession and retries up to the shared
 * ExecuteCommandAttempts count. Reconnecting depends on IsWiFiConnected being true; otherwise such
 * errors become a FactoryServiceException. Higher-level helpers chain calls, such as writing a
 * file line by line and reading it back with cat to compare, or setting a boot or uci value and
 * reading it back, while uploads use a separate SCP connection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Renci.SshNet;
using Renci.SshNet.Common;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

using PellaTix.Utilities;

namespace PellaTix
{
    /// <summary>
    /// Pairs a local file or directory with its remote destination; ScpFiles checks the local
    /// attributes to choose between a directory upload and a file upload.
    /// </summary>
    class FileToTransfer
    {
        public string LocalFullPath { get; set; }
        public string RemotePath { get; set; }
    }

    /// <summary>
    /// Outcome of one remote command; the default constructor represents a failure with ExitStatus
    /// -1, which is the value CreateAndRunCommandNew returns once every attempt has failed.
    /// </summary>
    class CommandResult
    {
        public bool Success { get; set; }
        public string Error { get; set; }
        public string Result { get; set; }
        public int ExitStatus { get; set; }
        public TimeSpan Duration { get; set; }

        public CommandResult()
        {
            Result = "";
            Error = "";
            ExitStatus = -1;
            Success = false;
        }

        /// <summary>
        /// Copies the command's output and exit status; only exit status 0 counts as Success, so a
        /// command that writes to stderr but exits 0 still succeeds.
        /// </summary>
        public CommandResult(SshCommand sshCmd)
        {
            Result = sshCmd.Result;
            Error = sshCmd.Error;
            ExitStatus = sshCmd.ExitStatus;
            Success = sshCmd.ExitStatus == 0;
        }
    }

    class SshClientMinotia : SshClient, IClient
    {
        /// <summary>
        /// Static, so changing it affects every client instance; it bounds how many caught SSH
        /// errors CreateAndRunCommandNew tolerates for one command.
        /// </summary>
        public static int ExecuteCommandAttempts = 5;
        private int _connectAttempts;
        private int _msReconnectDelay;
        /// <summary>
        /// Must be set true by the owning code for CreateAndRunCommandNew to reconnect and retry;
        /// while it is false (the default), the first caught SSH error is rethrown as a
        /// FactoryServiceException.
        /// </summary>
        public bool IsWiFiConnected
        {
            get;
            internal set;
        }

        /// <summary>
        /// connectAttempts and msReconnectDelay are used only by OpenSession, which tries Connect
        /// that many times with that pause after each failure.
        /// </summary>
        public SshClientMinotia(ConnectionInfo connectionInfo, int connectAttempts, int msReconnectDelay) : base (connectionInfo)
        {
            _connectAttempts = connectAttempts;
            _msReconnectDelay = msReconnectDelay;
        }

        public SshCommand CreateCommandNew(string commandText)
        {
            // Commands created without an explicit timeout get 20 seconds, unlike
            // CreateAndRunCommandNew, whose default is 10.
            return CreateCommandNew(commandText, 20);//20sec timeout
        }
        public SshCommand CreateCommandNew(string commandText, int sec)
        {
            var cmd = CreateCommand(commandText);
            cmd.CommandTimeout = TimeSpan.FromSeconds(sec);
            return cmd;
        }

        /// <summary>
        /// Runs a command and records its duration. A completed Execute ends the loop at once
        /// whatever the exit status, so n counts only caught errors. The filter groups as
        /// (catchSshTOut &amp;&amp; timeout) || connection error: connection errors are always
        /// retried, timeouts only when catchSshTOut is true, and any other exception propagates.
        /// After ExecuteCommandAttempts caught errors (5 by default), the result is a fresh failing
        /// CommandResult.
        /// </summary>
        public CommandResult CreateAndRunCommandNew(string commandText, int timeoutInSec = 10, bool catchSshTOut = true)
        {
            CommandResult cmdExecResult = null;
            for (int n = 0; n < ExecuteCommandAttempts; )
            {
                try
                {
                    using (var cmd = CreateCommandNew(commandText, timeoutInSec))
                    {
                        var stopWatch = new System.Diagnostics.Stopwatch();

                        stopWatch.Start();
                        Trace.WriteLine(String.Format("{0}: {1} attempts: {2} , cmd timeout(s):{3}",
                            DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt"),
                            commandText,
                            n,
                            timeoutInSec
                            ));
                        cmd.Execute();
                        stopWatch.Stop();

                        // Duration covers only Execute, not command creation or logging.
                        cmdExecResult = new CommandResult(cmd) { Duration = stopWatch.Elapsed };
                        Trace.WriteLine(cmd.Error != string.Empty ? cmd.Error : "");
                    }

                    break;
                }
                catch (Exception ex) when (catchSshTOut && ex is SshOperationTimeoutException || ex is SshConnectionException)
                {
                    Trace.WriteLine(String.Format("{0}: Caugth {1}: {2} Reconnecting... attempt n.{3}",
                        DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt"),
                        ex.GetType().Name,
                        ex.Message,
                        n+1
                        ));
                    
                    // After a one-second pause, reconnects only if the session dropped; an
                    // OpenSession failure throws out of this handler and ends the retries.
                    // Example: with 5 attempts and a timeout every time, n reaches 5 on the fifth
                    // catch and the loop exits with the default result.
                    System.Threading.Thread.Sleep(1000);
                    if (IsWiFiConnected)
                    {
                        if (!IsConnected)
                        {
                            OpenSession();
                        }

                        n++;
                        if (n == ExecuteCommandAttempts)
                            cmdExecResult = new CommandResult();
                        
                    }
                    else
                    {
                        // No reconnect is tried without WiFi; the original exception is kept as
                        // the inner exception.
                        throw new FactoryServiceException("wifi connection lost. "+ex.Message, ex);
                    }
                }
            }

            return cmdExecResult;
        }
        
        /// <summary>
        /// Stops at the first successful Connect. A failed attempt, including the last, sleeps
        /// msReconnectDelay, and the last connect exception is then rethrown. With zero attempts
        /// nothing is tried, and throwing the null exSaved raises a NullReferenceException.
        /// </summary>
        public void OpenSession()
        {
            var connectOk = false;
            Exception exSaved = null;

            for (int i = 0; i < _connectAttempts; i++)
            {
                try
                {
                    Trace.WriteLine(String.Format("{0}: OPENING SSH SESSION... attemp n.{1}", DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt"), i));
                    Connect();
                    Trace.WriteLine(DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt") + ": OK");
                    connectOk = true;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt") + ": ERROR OPENING SSH SESSION " + ex.Message);
                    Trace.WriteLine(String.Format("{0}", ex.InnerException));
                    exSaved = ex;
                    Thread.Sleep(_msReconnectDelay);
                    continue;
                }

                break;
            }

            if (!connectOk)
                throw exSaved;
        }
        /// <summary>
        /// Disconnects only an open session and never throws: any error is written to the console
        /// and swallowed.
        /// </summary>
        public void CloseSession()
        {
            try
            {
                if (IsConnected)
                {
                    Trace.WriteLine(DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt")+ ": DISCONNECTING SSH SESSION...");
                    Disconnect();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// options go verbatim before the path, e.g. ListDirContent("/tmp", "-l") runs "ls -l
        /// /tmp".
        /// </summary>
        public CommandResult ListDirContent(string directoryName, string options = "")
        {
            return CreateAndRunCommandNew("ls " + options + " " + directoryName);
        }

        /// <summary>
        /// Creates the directory and, when asked, only its immediate parent, taken up to the last
        /// '/': "/a/b/c" first runs "mkdir /a/b". A path whose only '/' is at index 0, such as
        /// "/a", skips the parent step. An error mentioning "File exists" counts as success, so
        /// existing directories are accepted; otherwise a positive exit status fails.
        /// </summary>
        public bool CreateDirectory(string directoryName, bool createParentDirectory, out string errString)
        {
            CommandResult cmdResult = null;
            errString = String.Empty;
            //create parent directory before make directory
            if (createParentDirectory)
            {
                int index = directoryName.LastIndexOf('/');
                if (index > 0)
                {
                    String parentDirectory = directoryName.Substring(0, index);
                    cmdResult = CreateAndRunCommandNew("mkdir " + parentDirectory);
                    if (cmdResult.ExitStatus > 0 && !cmdResult.Error.Contains("File exists"))
                    {
                        errString = "Make " + parentDirectory + " directory error: " + cmdResult.Error + Environment.NewLine;
                        return false;
                    }
                }
            }

            cmdResult = CreateAndRunCommandNew("mkdir " + directoryName);
            if (cmdResult.ExitStatus > 0 && !cmdResult.Error.Contains("File exists"))
            {
                errString = "Make " + directoryName + " directory error: " + cmdResult.Error + Environment.NewLine;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removes the file only if ls prints its exact path as one token of the output split on
        /// newlines and spaces. Otherwise the ls result is returned untouched, so a missing file
        /// yields ls's failing result rather than rm's.
        /// </summary>
        public CommandResult RemoveFile(string fileToRemove)
        {
            CommandResult cmdResult = CreateAndRunCommandNew("ls " + fileToRemove);
            if (cmdResult.Result.Split(new string[] { "\n", " " },StringSplitOptions.RemoveEmptyEntries).Where(s => !String.IsNullOrEmpty(s)).Contains(fileToRemove))
            {
                cmdResult = CreateAndRunCommandNew("rm " + fileToRemove);
            }

            return cmdResult;
        }

        /// <summary>
        /// Makes the script executable first and returns ExitStatus 1 with the chmod error if that
        /// fails. A non-empty param is wrapped in double quotes, and runInBackground appends "
        /// &amp;", giving for example: run.sh "x y" &amp;
        /// </summary>
        public CommandResult ExecuteScript(string minotiaScriptFile, bool runInBackground, string param = "")
        {
            string errString;
            if (!MakeExecutable(minotiaScriptFile, out errString))
            {
                return new CommandResult { Success = false, ExitStatus = 1, Error = errString, Result = String.Empty };
            }

            if (!String.IsNullOrEmpty(param))
                minotiaScriptFile += " \"" + param + "\""; // sends parameter with double quotes to bash shell

            minotiaScriptFile = runInBackground ? minotiaScriptFile+" &" : minotiaScriptFile;//put script in background

            return CreateAndRunCommandNew(minotiaScriptFile);
        }
                
        /// <summary>
        /// Sets execute permission for all users with chmod a+x; a positive exit status fills
        /// errString and returns false.
        /// </summary>
        public bool MakeExecutable(string fileName, out string errString)
        {
            errString = String.Empty;
            CommandResult cmdResult = CreateAndRunCommandNew("chmod a+x " + fileName);
            if (cmdResult.ExitStatus > 0)
            {
                errString = "Error while making executable this file: " + fileName + " - " + cmdResult.Error + Environment.NewLine;
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Writes the variable with fw_setenv, quoting the value in single quotes, then reads it
        /// back with fw_printenv. When varValue is empty, the readback result is returned
        /// unchecked. Otherwise a successful readback must start with "name=value", e.g.
        /// "bootdelay=3", or the result becomes a failure with ExitStatus 1. If setenv itself
        /// fails, its result is returned and no readback runs.
        /// </summary>
        public CommandResult SetBootEnvironment(string bootVariable, string varValue)
        {
            CommandResult cmdResult = null;
            cmdResult = CreateAndRunCommandNew("fw_setenv " + bootVariable + " '" + varValue + "'");
            if (cmdResult.Success)
            {
                cmdResult = CreateAndRunCommandNew("fw_printenv " + bootVariable);
                if(!String.IsNullOrEmpty(varValue))
                {
                    if (cmdResult.Success)
                    {
                        if (!cmdResult.Result.StartsWith(bootVariable + "=" + varValue, StringComparison.InvariantCulture))
                        {
                            cmdResult.Error += "Boot variable value mismatch: " + bootVariable;
                            cmdResult.ExitStatus = 1;
                            cmdResult.Success = false;
                        }
                    }
                    else
                    {
                        // A failed readback that reports exit 1 with "not defined" keeps its own
                        // error text; any other failure gets an extra message appended. Either way
                        // Success stays false.
                        if (!(cmdResult.ExitStatus == 1 && cmdResult.Error.Contains("not defined")))
                        {
                            cmdResult.Error += "Print boot variable error: " + bootVariable + Environment.NewLine;
                        }
                    }
                }
            }

            return cmdResult;
        }

        /// <summary>
        /// Reads a remote file with cat; on a positive exit status the error is prefixed with the
        /// file name, and the result is returned in both cases.
        /// </summary>
        public CommandResult GetFileContents(string fullFileName)
        {
            CommandResult cmdResult = CreateAndRunCommandNew("cat " + fullFileName);
            if (cmdResult.ExitStatus > 0)
            {
                cmdResult.Error = "Error while reading this file: " + fullFileName + " - " + cmdResult.Error + Environment.NewLine;
                return cmdResult;
            }
            return cmdResult;
        }
        
        /// <summary>
        /// Passes when both arrays are equal element by element. When they differ but hold the same
        /// set of distinct lines, e.g. actual {"a","b","a"} against expected {"a","b"}, both set
        /// differences are empty and bIgnoreFinalEmptyLine alone decides. Otherwise errString lists
        /// the distinct lines found only on each side. errString is written only on failure.
        /// </summary>
        private static bool CompareStringArray(string[] expectedFileContents, string[] actualLines, ref string errString, bool bIgnoreFinalEmptyLine)
        {
            bool resultCheck = actualLines.SequenceEqual(expectedFileContents);
            if (!resultCheck)
            {
                IEnumerable<String> differenceQuery1 = actualLines.Except(expectedFileContents);
                IEnumerable<String> differenceQuery2 = expectedFileContents.Except(actualLines);
                if(differenceQuery1.Count() == 0 && differenceQuery2.Count() == 0)
                {
                    if(bIgnoreFinalEmptyLine)
                    {
                        resultCheck = true;
                    }
                    else
                    {
                        errString = "File lines mismatch.";
                    }
                }
                else
                {
                    errString = "File contents mismatch: "+Environment.NewLine+
                    "Actual value: " + String.Join(",", differenceQuery1.ToArray())+Environment.NewLine+
                    "Expected value: " + String.Join(",", differenceQuery2.ToArray());
                }
                
            }

            return resultCheck;
        }

        /// <summary>
        /// Compares a remote file with the expected lines, returning a failed cat result as is. On
        /// success, trailing newlines are trimmed and the text is split on each character of
        /// Environment.NewLine, so on Windows both '\r' and '\n' end a line: "a\nb\n" becomes
        /// {"a","b"}. The cat's stderr is replaced by the comparison message, which is empty on a
        /// match.
        /// </summary>
        public CommandResult FileContentMatch(string [] expectedFileContents, string fileName, bool bIgnoreFinalEmptyLine = false)
        {
            CommandResult cmdResult = GetFileContents(fileName);
            if (cmdResult.Success)
            {
                string[] actualLines = cmdResult.Result.TrimEnd(new char[] { '\n' }).Split(Environment.NewLine.ToCharArray());
                string errString = String.Empty;
                bool resultCheck = SshClientMinotia.CompareStringArray(expectedFileContents, actualLines, ref errString, bIgnoreFinalEmptyLine);
                cmdResult.Success = resultCheck;
                cmdResult.Error = errString;
            }

            return cmdResult;
        }

        /// <summary>
        /// Reads an option with uci get and compares the text after the last '=' case-sensitively
        /// with expectedValue. A successful read yields a new CommandResult with empty Result:
        /// ExitStatus 0 and empty Error on a match, or ExitStatus -1 and a message on a mismatch or
        /// empty output. A failed read is returned unchanged.
        /// </summary>
        public CommandResult UciConfigurationMatch(string uciConfig, string uciSection, string uciOption, string expectedValue)
        {
            string errString = String.Empty;
            CommandResult cmdResult = GetUciConfigurationOption(uciConfig, uciSection, uciOption);
            if(cmdResult.Success)
            {
                if(string.IsNullOrEmpty(cmdResult.Result))
                {
                    errString = "Uci get command for " + uciConfig + " configuration failed";
                }
                else
                {
                    char [] separators = { '=' };
                    string currentValue = cmdResult.Result.Split(separators).Last().Trim(new char[]{'\n'});
                    if (string.Compare(currentValue, expectedValue) != 0)
                    {
                        errString = "Uci get command for " + uciConfig + "." + uciSection + "." + uciOption + " has value: " + currentValue + ". Expected value is: " + expectedValue;
                    }
                }

                return new CommandResult { ExitStatus = errString == string.Empty ? 0 : -1, Success = errString == string.Empty, Error = errString };
            }

            return cmdResult;
        }

        /// <summary>
        /// Opens its own SCP connection to the same host with the given credentials instead of
        /// using this SSH session. Each entry is uploaded as a directory or a single file according
        /// to its local attributes, after the matching LinuxFileHelper call. The method returns
        /// true or throws: any connect, file or upload error propagates, and the using block
        /// disposes the SCP client.
        /// </summary>
        public bool ScpFiles(string userName, string password, List<FileToTransfer> filesToTransfer)
        {
            bool scpResult = false;
            using (ScpClient scp = new ScpClient(this.ConnectionInfo.Host, userName, password))
            {
                scp.Connect();
                foreach (var fileToTransferObj in filesToTransfer)
                {
                    if ((File.GetAttributes(fileToTransferObj.LocalFullPath) & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        //Directory
                        LinuxFileHelper.TurnFolderFilesToLinuxEOL(fileToTransferObj.LocalFullPath);
                        scp.Upload(new DirectoryInfo(fileToTransferObj.LocalFullPath), fileToTransferObj.RemotePath);
                    }
                    else
                    {
                        //File
                        LinuxFileHelper.TurnFileToLinuxEOL(fileToTransferObj.LocalFullPath);
                        scp.Upload(new FileInfo(fileToTransferObj.LocalFullPath), fileToTransferObj.RemotePath);
                    }
                }

                scp.Disconnect();
                scpResult = true;
            }

            return scpResult;
        }

        /// <summary>
        /// Echoes content in single quotes to the given device path; -e interprets backslash
        /// escapes, and -n, used when appendNewLine is false, omits echo's trailing newline.
        /// </summary>
        public CommandResult WriteToSerialPort(string content, string nserialPort, bool appendNewLine)
        {
            string echoOption = appendNewLine ? "-e" : "-en";
            string commandToExecute = "echo " + echoOption + " '" + content + "' > " + nserialPort;

            return CreateAndRunCommandNew(commandToExecute);
        }

        /// <summary>
        /// Writes each element with its own echo: the first truncates the file with '&gt;', later
        /// ones append with '&gt;&gt;', and the last uses -n. So {"a","b"} runs "echo 'a' &gt; f"
        /// then "echo -n 'b' &gt;&gt; f", leaving "a\nb". The optional sleep and sync follow every
        /// write. The first failed write is returned at once, and a null element stops the loop
        /// after earlier lines were already written.
        /// </summary>
        public CommandResult WriteAndCheckFileNew(string[] fileContents, string fileName, bool bSyncImmediately = false, bool bSleep = false)
        {
            CommandResult cmdResult = new CommandResult { Error = String.Empty, Success = false };
            string echoCommand = "echo";
            string syncCommand = string.Empty;
            string sleepCommand = string.Empty;

            if (fileContents == null || fileContents.Count() == 0)
            {
                cmdResult.Error = "Null or empty file contents";
                return cmdResult;
            }
            if (bSyncImmediately)
            {
                syncCommand = " && sync";
            }
            if (bSleep)
            {
                sleepCommand = " && sleep 1 ";
            }

            for (var i = 0; i < fileContents.Count(); i++)
            {
                if (fileContents[i] == null)
                {
                    cmdResult.Error = "Null file in file contents";
                    return cmdResult;
                }
                if (i == fileContents.Count() - 1)
                {                                   
                    echoCommand += " -n";    //dont write new line character at the end of text
                }                
                
                string writeCommand = string.Empty;
                if (i == 0)
                {
                    writeCommand = echoCommand + " '" + fileContents[i] + "' > " + fileName + sleepCommand + syncCommand;
                }
                else
                {
                    writeCommand = echoCommand + " '" + fileContents[i] + "' >> " + fileName + sleepCommand + syncCommand;
                }
                cmdResult = CreateAndRunCommandNew(writeCommand);                    
                if (!cmdResult.Success)
                {
                    return cmdResult;
                }
            }
            
            //1) check all strings match the file lines
            if(!bSyncImmediately)
            {
                // The file is read back for verification only without bSyncImmediately; with sync,
                // the last write's result is returned.
                cmdResult = FileContentMatch(fileContents, fileName, false);
            }

            return cmdResult;
        }

        /// <summary>
        /// content is not quoted, so the remote shell expands it before echo -n writes it without a
        /// trailing newline.
        /// </summary>
        public CommandResult WriteIntoFile(string content, string fullFileName)
        {
            return CreateAndRunCommandNew("echo -n " + content + " > " + fullFileName);
        }

        /// <summary>
        /// Writes gpioN into a top-level sysfs GPIO file named by attribute, e.g. ("17", "export")
        /// runs "echo 17 &gt; /sys/class/gpio/export;".
        /// </summary>
        public CommandResult GPIOControlInterface(string gpioN, string attribute)
        {
            string gpioSignal = "echo " + gpioN + " > /sys/class/gpio/"+attribute+";";
            return CreateAndRunCommandNew(gpioSignal);
        }

        /// <summary>
        /// Writes value into one attribute of a single GPIO, e.g. ("17", "value", "1") runs "echo 1
        /// &gt; /sys/class/gpio/gpio17/value".
        /// </summary>
        public CommandResult GPIOSignal(string gpioN, string attribute, string value)
        {
            string gpioSignal = "echo " + value + " > /sys/class/gpio/gpio" + gpioN + "/" + attribute;
            return CreateAndRunCommandNew(gpioSignal);
        }
        
        /// <summary>
        /// Commits the whole configuration only after a successful set and only when commit is
        /// true; otherwise the set result is returned. The value is appended unquoted.
        /// </summary>
        public CommandResult SetUciConfiguration(string configuration, string sectionName, string option, string value, bool commit)
        {
            var cmdResult = new CommandResult();
            string uciCommand = "uci set " + configuration + "." + sectionName + "." + option + "=" + value;
            cmdResult = CreateAndRunCommandNew(uciCommand);
            if (cmdResult.Success & commit)
            {
                cmdResult = CreateAndRunCommandNew("uci commit " + configuration);
            }

            return cmdResult;
        }

        /// <summary>
        /// Keeps only the text after the last '=' with trailing newlines trimmed, e.g. "eth0\n"
        /// becomes "eth0" and "a=b\n" becomes "b"; empty output is left as is.
        /// </summary>
        public CommandResult GetUciConfigurationOption(string configuration, string sectionName, string option)
        {
            CommandResult cmdResult = CreateAndRunCommandNew("uci get " + configuration + "." + sectionName + "." + option);
            if(!string.IsNullOrEmpty(cmdResult.Result))
            {
                char[] separators = { '=' };
                string[] results = cmdResult.Result.Split(separators);
                cmdResult.Result = results.Last().Trim(new char[] { '\n' });
            }
            
            return cmdResult;
        }

        /// <summary>
        /// Same check as RemoveFile: true only if ls prints the exact path as a
        /// whitespace-separated token, so an empty or failed listing gives false.
        /// </summary>
        internal bool FileExists(string file)
        {
            bool result = false;
            string checkCommand = "ls " + file;
            if (CreateAndRunCommandNew(checkCommand).Result.Split(new string[] { "\n", " " },StringSplitOptions.RemoveEmptyEntries).Where(s => !String.IsNullOrEmpty(s)).Contains(file))
            {
                result = true;
            }

            return result;
        }
        public CommandResult KillAllProcess(string processName)
        {
            return CreateAndRunCommandNew("killall " + processName);
        }
        /// <summary>
        /// True when the check printed anything, that is, at least one matching line.
        /// </summary>
        public bool IsRunningProcess(string processName)
        {
            return CheckProcessRunning(processName).Result != string.Empty;
        }
        /// <summary>
        /// Lists processes and drops every line containing "awk", so the awk command, whose
        /// arguments include the name, is not counted. It then prints the first column of each line
        /// where the name matches as a regular expression anywhere in the line.
        /// </summary>
        public CommandResult CheckProcessRunning(string processName)
        {
            return CreateAndRunCommandNew("ps -w | grep -v awk | awk -v proc_name=" + processName + " '$0~proc_name {print $1}'");
        }
        public CommandResult Drop_Cache()
        {
            // Writing 1 to drop_caches asks the Linux kernel to free the page cache.
            return CreateAndRunCommandNew("echo 1 > /proc/sys/vm/drop_caches");
        }
        public CommandResult StartInitdService(string serviceName)
        {
            return CreateAndRunCommandNew(@"/etc/init.d/" + serviceName + " start");
        }

        /// <summary>
        /// Runs the init script's stop only when the process check succeeded and printed output;
        /// otherwise the check result is returned, so a service that is not running yields that
        /// result with empty output.
        /// </summary>
        public CommandResult StopInitdService(string serviceName)
        {
            CommandResult result = CheckProcessRunning(serviceName);
           
            if (result.Result != String.Empty && result.Success)
            {
                result = CreateAndRunCommandNew(@"/etc/init.d/" + serviceName + " stop");
            }

            return result;
        }

        /// <summary>
        /// catchSshTOut is false here, so a timeout is thrown to the caller instead of retried,
        /// while connection errors are still retried; a null command runs as an empty string.
        /// </summary>
        public CommandResult RunProcess(string processName, int timeout)
        {
            return CreateAndRunCommandNew(processName ?? "", timeout, catchSshTOut: false);
        }
        public CommandResult RunProcess(string processName)
        {
            return CreateAndRunCommandNew(processName ?? "");
        }

        /// <summary>
        /// Drives the interactive passwd command over a shell stream. It waits up to 3 seconds for
        /// "New password", 10 for "Retype password" and 3 for the confirmation line, sending the
        /// new password after each prompt. Expect returns null on timeout, which triggers the
        /// second, lower-case pattern.
        /// </summary>
        public CommandResult Passwd(string login, string newPassword)
        {
            bool success = false;
            Console.WriteLine("New password for " + login);

            string error = String.Empty;
            string output = String.Empty;
            using (var shellStream = CreateShellStream("MINOTIARootPassword", 80, 24, 800, 600, 1024))
            {
                shellStream.WriteLine("passwd " + login);

                error = shellStream.Expect(new Regex(@"New password"), new TimeSpan(0, 0, 3));
                Console.WriteLine(output);
                output = string.Empty;

                shellStream.WriteLine(newPassword);

                error = shellStream.Expect(new Regex(@"Retype password"), new TimeSpan(0, 0, 10));
                Console.WriteLine(output);
                output = string.Empty;

                shellStream.WriteLine(newPassword);

                error = shellStream.Expect(new Regex(@"Password for " + login + @".*\n"), new TimeSpan(0, 0, 3));
                Console.WriteLine(output);

                if (error == null)
                {
                    //Empty results? Second time maybe changed
                    error = shellStream.Expect(new Regex(@"passwd: password for " + login + @".*\n"), new TimeSpan(0, 0, 3));
                }

                string passwordChanged = "Password for root changed by " + login;
                // Success needs the captured text to contain "Password for root changed by
                // <login>", case-insensitively, at an index above 0 rather than at its very start.
                // On failure, Error is the last captured text, which may be null.
                if (error != null && error.IndexOf(passwordChanged, StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    success = true;
                }
            }

            return new CommandResult { ExitStatus = success ? 0 : -1, Success = success, Error = success ? string.Empty:error };
        }
    }
}
