using System;
using Sytavio.RENBETIX.Sidekick.SidekickPC;
using Xunit;

namespace SidekickPC.Tests
{
    // Each job runs as the program (MainFormTests.Run starts this assembly with "/job <name>"), so that
    // the settings are read from and written to this program's configuration file.
    public class JobTests
    {
        internal static int Job(string name)
        {
            switch (name)
            {
                case "password":
                    // As the Update screen saves a typed password, then as the web-service calls read it.
                    ApplicationSettings.Password = "pass word!";
                    Console.WriteLine("password=" + ApplicationSettings.Password);
                    ApplicationSettings.Password = string.Empty;
                    return 0;
            }
            return 2;
        }

        [Fact]
        public void WebServicePasswordTypedOnTheUpdateScreenReadsBackAsTyped()
        {
            Assert.Contains("password=pass word!", MainFormTests.Run("/job password"));
        }
    }
}
