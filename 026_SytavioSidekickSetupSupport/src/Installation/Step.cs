/*
 * Runs installation steps, each an external command line. StepExecutor keeps only the steps that
 * match its OperatingSystem and handles them in order. For each one it checks that the step's file
 * exists, starts the command, waits for it to exit and tests the exit code against the step's
 * accepted codes. Any failure is thrown as an InstallationException, so later steps do not run.
 * Relative paths resolve against Root, or against the executing assembly's directory when Root is
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Sytavio.SidekickSetupSupport.Installation
{
  public class InstallationStep
  {
    /// <summary>
    /// A default-constructed step has only non-null strings, so the Length and Contains calls in Do
    /// and GetOptions can run on it, and only exit code 0 counts as success.
    /// </summary>
    public InstallationStep()
    {
      this.Title = string.Empty;
      this.Command = string.Empty;
      this.Options = string.Empty;
      this.PackageRelativePath = string.Empty;
      this.OperatingSystem = string.Empty;

      this.SuccessErrorCodes = new int[] { 0 };
    }

    public string Title { get; set; }
    public string Command { get; set; }
    public string Options { get; set; }
    public string PackageRelativePath { get; set; }
    /// <summary>
    /// Exit codes that count as success; LaunchCommand throws for any code not in this array.
    /// </summary>
    public int[] SuccessErrorCodes { get; set; }
    /// <summary>
    /// An empty value lets the step run under any executor OperatingSystem (see Do).
    /// </summary>
    public string OperatingSystem { get; set; }
  }

  public class CheckReport
  {
    public bool Success { get; set; }
    /// <summary>
    /// The full path that Check looked for, set whether or not the file was found.
    /// </summary>
    public string MissingPath { get; set; }

    public override string ToString()
    {
      return string.Format("{0}: Missing path {1}", Success ? "Success" : "Failure", MissingPath);
    }
  }

  public class StepExecutor
  {
    /// <summary>
    /// Used both as the base for relative paths and as the process working directory; null or empty
    /// falls back to AssemblyDirectory.
    /// </summary>
    public string Root { get; set; }

    /// <summary>
    /// Only LaunchCommand reads this, so in simulation Check still runs and a missing file still
    /// throws.
    /// </summary>
    public bool Simulate { get; set; }

    public string OperatingSystem { get; set; }

    private string AssemblyDirectory
    {
      get
      {
        string codeBase = Assembly.GetExecutingAssembly().CodeBase;
        UriBuilder uri = new UriBuilder(codeBase);
        // CodeBase is a URI, so its escaped characters such as %20 are decoded back before the
        // result is treated as a file path.
        string path = Uri.UnescapeDataString(uri.Path);
        return Path.GetFullPath(Path.GetDirectoryName(path));
      }
    }

    public void Execute(IEnumerable<InstallationStep> steps)
    {
      Do(steps, Execute);
    }

    public void Skip(IEnumerable<InstallationStep> steps)
    {
      // Prints DONE for each matching step without checking files or starting anything.
      Do(steps, s => Console.WriteLine(MessageFormats.Format, s.Title, "DONE"));
    }

    private void Do(IEnumerable<InstallationStep> steps, Action<InstallationStep> action)
    {
      // A step matches on an exact match, an empty step value, or when the executor value contains
      // the step value. For example, executor "Win7x64" runs steps tagged "x64" and "Win7x64".
      IEnumerable<InstallationStep> filteredSteps = steps.Where(s => s.OperatingSystem == OperatingSystem || s.OperatingSystem.Length == 0 || OperatingSystem.Contains(s.OperatingSystem));
      foreach (InstallationStep step in filteredSteps)
      {
        action(step);
      }
    }

    public void Execute(InstallationStep step)
    {
      // The file check comes first, and its failure throws with the missing path, which also stops
      // the loop in Do.
      CheckReport check = Check(step);
      if (check.Success)
      {
        Console.WriteLine(MessageFormats.Format, step.Title, "RUNNING");
        LaunchCommand(step);
        Console.WriteLine(MessageFormats.Format, step.Title, "DONE");
        return;
      }

      // Left-aligns the title in 45 characters and the status in 10.
      string message = string.Format("{0, -45} [{1,-10}]{2}", step.Title, "FAILED", "Missing: " + check.MissingPath);
      throw new InstallationException(message);
    }

    private void LaunchCommand(InstallationStep step)
    {
      ProcessStartInfo info = new ProcessStartInfo
      {
        FileName = step.Command,
        Arguments = GetOptions(step),
        WorkingDirectory = string.IsNullOrEmpty(Root) ? AssemblyDirectory : Root
      };

      // The InstallationExceptions thrown below are also caught here and rethrown with the
      // "Exception while running" header and their message appended.
      try
      {
        if (Simulate)
        {
          Console.WriteLine(GetRepresentation(info));
          Console.WriteLine();
          return;
        }

        Process process = new Process
        {
          StartInfo = info
        };

        bool success = process.Start();
        if (!success)
        {
          throw new InstallationException("Failure while starting the process:" + Environment.NewLine + GetRepresentation(info));
        }

        process.WaitForExit();
        if (!step.SuccessErrorCodes.Contains(process.ExitCode))
        {
          throw new InstallationException("Failure while running the process:" + Environment.NewLine + GetRepresentation(info) + Environment.NewLine + string.Format("Process exited with {0}!", process.ExitCode));
        }
      }
      catch (Exception ex)
      {
        throw new InstallationException("Exception while running the process:" + Environment.NewLine + GetRepresentation(info) + Environment.NewLine + ex.Message);
      }
    }

    private string GetOptions(InstallationStep step)
    {
      // Only one placeholder is replaced, with %ROOT% checked first. Options that hold both keep
      // %FULLPATH% as literal text.
      if (step.Options.Contains("%ROOT%"))
      {
        return step.Options.Replace("%ROOT%", GetRootDir());
      }
      else if (step.Options.Contains("%FULLPATH%"))
      {
        return step.Options.Replace("%FULLPATH%", GetAbsolutePath(step.PackageRelativePath));
      }
      else
      {
        return step.Options;
      }
    }

    private static string GetRepresentation(ProcessStartInfo info)
    {
      StringBuilder sb = new StringBuilder();
      sb.AppendLine("    " + info.FileName);
      sb.AppendLine("    " + info.Arguments);
      sb.AppendLine("    " + info.WorkingDirectory);
      return sb.ToString();
    }

    public CheckReport Check(InstallationStep step)
    {
      // Uses PackageRelativePath when it is set, otherwise Command. For example, root C:\Setup and
      // Command "tools\run.exe" checks C:\Setup\tools\run.exe.
      string absolutePath = string.IsNullOrEmpty(step.PackageRelativePath) ? GetAbsolutePath(step.Command) : GetAbsolutePath(step.PackageRelativePath);

      bool success = File.Exists(absolutePath);
      CheckReport report = new CheckReport
      {
        Success = success,
        MissingPath = absolutePath
      };

      return report;
    }

    private string GetAbsolutePath(string relativePath)
    {
      string rootDir = GetRootDir();
      // If relativePath is already rooted, Combine returns it unchanged, so absolute commands are
      // checked as given.
      string path = Path.Combine(rootDir, relativePath);
      string resultPath = Path.GetFullPath(path);
      return resultPath;
    }

    private string GetRootDir()
    {
      return string.IsNullOrEmpty(Root) ? AssemblyDirectory : Root;
    }
  }
}
