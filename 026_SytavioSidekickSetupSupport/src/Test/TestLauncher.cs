/*
 * Starts one fixed executable with a fixed command line and working directory, blocks until it
 * exits and returns its exit code.
 */
using System.Diagnostics;

namespace Sytavio.SidekickSetupSupport.Test
{
  public class TestLauncher
  {
    private const string Command = @"C:\Sytavio\SidekickPC\SidekickPC.exe";
    private const string WorkingDir = @"C:\Sytavio\SidekickPC";
    private const string Options = "/test /logpath=\"C:\\errorlog.xml\" /connection=https://service.example/SidekickService2/SidekickService.asmx /user=TestUser /password=PASSWORD_PLACEHOLDER /proxyuser=DOMAIN\\ProxyUser /proxypassword=PROXY_PASSWORD_PLACEHOLDER /proxy=proxy.example:8080";

    public static int Launch()
    {
      int result = -1;

      ProcessStartInfo info = new ProcessStartInfo
      {
        FileName = Command,
        Arguments = Options,
        WorkingDirectory = WorkingDir
      };

      Process process = new Process
      {
        StartInfo = info
      };

      // If Start returns false, the result stays at -1. Exceptions thrown by Start are not caught
      // and reach the caller.
      bool success = process.Start();
      if (success)
      {
        process.WaitForExit();
        result = process.ExitCode;
      }

      return result;
    }
  }
}
