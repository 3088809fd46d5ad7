/*
 * Turns command-line arguments into a TestInput. It sets up the MIT object factory, merges the
 * parsed arguments under the "InputFile" key and maps them. It then picks the settings class for
 * the named platform and copies the mapped values into the supplied ITestSettings before
 * extracting the test steps.
 */
using System;
using Sytavio.MIT;
using Sytavio.MIT.Algorithms.FoodPreparation.InductionHobControl;
using Sytavio.MIT.Algorithms.FoodPreparation.Renesas2x;
using Sytavio.MIT.Algorithms.FoodPreparation.Renesas3x;
using Sytavio.MIT.Components.DynamicLoading;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Unity;

namespace Sytavio.Sidekick.Compliance
{
    internal class SettingsParser : ISettingsParser
    {
        #region ISettingsParser

        #region Dependencies
        [Dependency]
        public IArgumentsFileReader ArgumentsFileReader { get; set; }

        [Dependency]
        public IArgumentsFactory ArgumentsFactory { get; set; }

        [Dependency]
        public IArgumentsParser ArgumentsParser { get; set; }

        [Dependency]
        public IMemoryAreaFactory MemoryAreaFactory { get; set; }

        [Dependency]
        public ISRecordFromFileFactory SRecordFromFileFactory { get; set; }

        [Dependency]
        public IPluginDescriptorFactory PluginDescriptorFactory { get; set; }

        [Dependency]
        public IMethodCaller MethodCaller { get; set; }

        [Dependency]
        public ITestStepsParser TestStepsParser { get; set; }
        #endregion

        public TestInput Parse(string[] cmdLineArgs, ITestSettings settings)
        {
            //First, MIT parsing:
            MIT.ObjectFactory.Instance().Setup(null);
            // The argument objects below come from this shared factory after its Setup, not from
            // the injected properties of the same types.
            MIT.Interfaces.IObjectFactory factory = MIT.ObjectFactory.Instance();
            IArgumentsMerger merger = factory.Instantiate<IArgumentsMerger>();
            IArguments args = merger.Merge(factory.Instantiate<IArgumentsFactory>().Instantiate(cmdLineArgs), "InputFile");
            IArgumentsMapper mapper = factory.Instantiate<IArgumentsMapper>();
            mapper.Setup(args);

            string platform1 = mapper.Platform();
            ISettings mITSettings = null;
            // Case-insensitive match, so "renesas2x" selects Renesas2xSettings; any other name
            // stops parsing with an ApplicationException.
            switch (platform1.ToUpperInvariant())
            {
                case "RENESAS2X":
                    mITSettings = new Renesas2xSettings();
                    break;
                case "RENESAS3X":
                    mITSettings = new Renesas3xSettings();
                    break;
                case "INDUCTIONHOBCONTROL":
                    mITSettings = new InductionHobControlSettings();
                    break;
                default:
                    throw new ApplicationException(platform1 + " is currently a not supported platform!");
            }

            // Mapping fills the platform settings first; Incorporate then copies them into the
            // supplied settings, and the assignments after it override specific values.
            mapper.MapSettings(mITSettings);
            settings.Incorporate(mITSettings);

            settings.SilenceCheckingOtherBoard = 44;
            settings.ContentsToProgram = mapper.SRecord();
            // When the arguments give no log path, the settings keep their stored default.
            if (mapper.LogPath() != null)
            {
                settings.LogFile = mapper.LogPath();
            }

            ComplianceTest[] tests = this.TestStepsParser.Extract(args);
            // An empty step list is rejected here, so a run never starts without tests.
            if (tests.Length == 0)
            {
                throw new CoreException("No test step specified! Please, add on the command line the parameter /Steps=");
            }

            // Return the new TestInput object
            return new TestInput()
            {
                ComplianceTests = tests,
                TestSettings = settings,
            };

        }
        #endregion
    }
}
