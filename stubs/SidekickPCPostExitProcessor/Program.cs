// Stand-in for the post-exit helper program of the update activation (its real build is not in the
// repository): wait.bat starts it, once the program has exited, with the application ID whose paused
// update activation is to be resumed. The updater service that resumes it can't be had here, so it
// reports what it was asked to do.
using System;

namespace SidekickPCPostExitProcessor
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: SidekickPCPostExitProcessor <applicationId>");
                return 1;
            }
            Console.WriteLine("Resuming the paused update activation of application {0}.", args[0]);
            return 0;
        }
    }
}
