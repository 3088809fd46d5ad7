/*
 * Entry point that parses the arguments, runs the test, and turns the outcome into an exit code, a
 * console message and a result file. An argument error prints the help text and writes no result
 * file. Any other outcome, including an exception during the run, writes SUCCESS.txt or FAILED.txt
 * with the collected output.
 */
using System;
using System.IO;

namespace PellaTix.CLI
{
    class Program
    {
        private const string SUCCESS_FILENAME = "SUCCESS.txt";
        private const string FAILED_FILENAME = "FAILED.txt";

        static int Main(string[] args)
        {
            // Stays Error unless Run returns true, so any exception leads to exit code 0.
            ProgramResult programResult = ProgramResult.Error;
            string exceptionMessage = null;
            string finalOutput = String.Empty;

            PellaTixManager testManager = null;

            bool argumentsProblem = false;
            
            try
            {
                testManager = new PellaTixManager(ProgramArguments.Parse(args));

                programResult = testManager.Run() ? ProgramResult.Success : ProgramResult.Error;
            }
            catch (ArgException ex)
            {
                exceptionMessage = ex.Message;
                argumentsProblem = true;
            }
            catch (Exception ex)
            {
                exceptionMessage = ex.Message;
            }
            finally
            {
                if (testManager != null)
                {
                    // Read in finally so output gathered before a failure in Run still reaches
                    // FAILED.txt.
                    finalOutput = testManager.Output;
                }
                if (exceptionMessage != null)
                {
                    ProgramConsole.WriteLine(exceptionMessage);
                }
            }

            if (argumentsProblem)
            {
                ProgramConsole.WriteProgramHelp();
            }
            else
            {
                ProgramConsole.WriteLine((programResult == ProgramResult.Success) ? "Test performed successfully." : "Test terminated with failure.");

                // Both files are removed first so that, when deletion succeeds, only the file for
                // this run remains.
                DeleteFileResultIfExists(SUCCESS_FILENAME);
                DeleteFileResultIfExists(FAILED_FILENAME);

                CreateFileResult(programResult, finalOutput);
            }

            // The cast gives 1 for success and 0 for error, matching the help text.
            return (int)programResult;
        }

        private static void CreateFileResult(ProgramResult programResult, string content)
        {
            // CreateText overwrites an existing file of the same name.
            StreamWriter fileActions = 
                File.CreateText(programResult == ProgramResult.Success ? SUCCESS_FILENAME : FAILED_FILENAME);

            fileActions.Write(content);
            fileActions.Close();
        }

        private static void DeleteFileResultIfExists(string fileName)
        {
            if (File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception)
                {
                    // Do Nothing! We don't want fails during the execution of the program for this reason
                }
            }
        }

    }
}
