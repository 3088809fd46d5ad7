/*
 * Builds an ISettings object from an input file by running the file path through the normal
 * argument pipeline as a single command-line option. The mapper validates the merged arguments. A
 * missing action or task is tolerated, but any other argument error, or a missing platform, throws
 * MITException. Options that have no effect here are logged as discarded. The object factory then
 * creates settings for the named platform, and the mapper fills them in. A second entry point
 * takes the file contents instead and stages them in a temporary file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytavio.MIT.Components;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using System.IO;
using Sytavio.MIT.Components.Arguments;

namespace Sytavio.MIT.Utilities
{
    internal class InputFileInterpreter : IInputFileInterpreter
    {
        public InputFileInterpreter(ILogger logger, IObjectFactory factory, IArgumentsFactory argsFactory)
        {
            Logger = logger;
            Factory = factory;
            ArgsFactory = argsFactory;
        }

        private IObjectFactory Factory { get; set; }
        private ILogger Logger { get; set; }
        private IArgumentsFactory ArgsFactory { get; set; }

        /// <summary>
        /// Serves both as the option name built in InstantiateArgs and as the id given to the
        /// merger, so the two always agree.
        /// </summary>
        private const string FakeArgumentId = "InputFile";

        public ISettings InstantiateFromInputFile(string inputFilePath)
        {
            var merger = Factory.Instantiate<IArgumentsMerger>();
            IArguments final_args_impl = merger.Merge(InstantiateArgs(inputFilePath), FakeArgumentId);

            var mapper = Factory.Instantiate<IArgumentsMapper>();
            mapper.Setup(final_args_impl);
            var error = mapper.FindArgumentError();
            const string expectedErrorText = "Action or Task HAVE to be specified";
            // The accepted error is matched by substring, so a message that contains this text
            // next to other errors is also let through.
            if (!string.IsNullOrEmpty(error) && !error.Contains(expectedErrorText))
                throw new MITException("Failure while instantiating settings because of the following error: " + error);

            // Rejects both a null and an empty platform name.
            if (string.IsNullOrEmpty(mapper.Platform()))
                throw new MITException("Failure while instantiating settings because no plaform was specified");
            // Discarded options are reported only for input that passed the checks above.
            LogWarnings(mapper);

            var platform = mapper.Platform() ?? GetDefaultPlatform();
            var settings = Factory.InstantiateSettings(platform);
            // The mapper copies the parsed arguments onto the freshly created platform settings
            // before they are returned.
            mapper.MapSettings(settings);
            return settings;
        }

        public ISettings InstantiateFromInputFileContents(string inputFileContents)
        {
            // The temporary file is deleted once the settings are built, on success or on error.
            var tmp_inputfile = Path.GetTempFileName();
            try
            {
                // The temp file is created before the try block, so it exists on disk when the
                // finally block deletes it, even if the write fails.
                File.WriteAllText(tmp_inputfile, inputFileContents);
                return InstantiateFromInputFile(tmp_inputfile);
            }
            finally
            {
                File.Delete(tmp_inputfile);
            }
        }

        /// <summary>
        /// Logs each listed option that input-file loading ignores, but only when it was actually
        /// given. A non-empty string or a non-empty array counts as given. Null, empty strings,
        /// empty arrays and values of any other type produce no message. The dictionary key is
        /// logged as written.
        /// </summary>
        private void LogWarnings(IArgumentsMapper mapper)
        {
            var dict = new Dictionary<string, object>
            {
                {"LogLevel", mapper.LogLevel()},
                {"LogPath", mapper.LogPath()},
                {"MemoryMapsExclude", mapper.MemoryMapsExclude()},
                {"OutputPath", mapper.OutputPath()},
                {"SRecord()", mapper.SRecord()},
                {"Sdf", mapper.Sdf()},
                {"SdfPlatform", mapper.SdfPlatform()},
            };

            foreach (var key in dict.Keys)
            {
                var value = dict[key];
                if (value == null) continue;

                string msg = null;
                if (value is string && !string.IsNullOrEmpty(value as string))
                    msg = "Option that is discarded: " + key;
                else if (value is Array && (value as Array).Length > 0)
                    msg = "Option that is discarded: " + key;

                if (msg != null)
                    Logger.Log(LogLevel.Concise, msg);
            }
        }

        private static string GetDefaultPlatform()
        {
            // Reads the Platform attribute from the Prometeo default programming class. The assert
            // expects exactly one, and FirstOrDefault returns null if there is none.
            var platforms = typeof (Algorithms.FabricCare.Prometeo.DefaultProgramming).GetCustomAttributes(typeof(Platform), false).Cast<Platform>();
            var platformNames = platforms.Select(p => p.Name);
            System.Diagnostics.Trace.Assert(platformNames.Count() == 1);

            return platformNames.FirstOrDefault();
        }

        private IArguments InstantiateArgs(string inputFilePath)
        {
            // For a path C:\in.txt this builds the single argument "/InputFile=C:\in.txt".
            return ArgsFactory.Instantiate(new string[] { string.Format("/{0}={1}", FakeArgumentId, inputFilePath) });
        }
    }
}
