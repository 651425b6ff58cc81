using System;
using System.Runtime.InteropServices;
using Xunit.Runner.InProc.SystemConsole;

namespace ModeSection.Tests
{
    /// <summary>
    /// Runs the tests, then ends the process at once: Mono 6.8 can abort in its own shutdown while
    /// the runner's thread-pool timers are still live, after every result is in.
    /// </summary>
    static class Program
    {
        [DllImport("libc")]
        static extern void _exit(int status);

        static int Main(string[] args)
        {
            int code = ConsoleRunner.Run(args).GetAwaiter().GetResult();
            Console.Out.Flush();
            if (Type.GetType("Mono.Runtime") != null)
                _exit(code);
            return code;
        }
    }
}
