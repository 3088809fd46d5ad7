/*
 * Turns named command-line arguments into an ISettings-shaped object and validates them before any
 * program runs. Setup supplies the IArguments source, and every lookup goes through GetArgument,
 * which treats blank values as missing. MapSettings reflects over the ISettings properties,
 * converts each argument that is present according to its property type through the parser or a
 * factory, sets it on the target, and then has Caller run CheckConstraints. FindArgumentError
 * checks argument names against the help text, then Action/Task exclusivity, per-task dependencies
 * and task syntax. The Daas task verifiers store their parsed values as a side effect, so
 * GetReadWriteParameters and GetDaasCommandParameters only return values after FindArgumentError
 * has run.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Components.DynamicLoading;

namespace Sytavio.MIT.Components.Arguments
{
    /// <summary>
    /// Este modelo facilita el mapeo de argumentos estructurados en forma de cadenas de texto
    /// a un objeto tipo configuracion (ISettings). El modelo sabe reconocer dependencias
    /// entre argumentos, asi como los argumentos obligatorios, opcionales, prohibidos, parcialmente
    /// obligatorios, etc... a partir de las convenciones propias en el estilo de definicion
    /// de parametros estructurados.
    /// </summary>
    internal class ArgumentsMapper : IArgumentsMapper
    {
        #region SETTERS_GETTERS
        /// <summary>
        /// Receives the settings object and the name CheckConstraints in MapSettings, and only
        /// after every property has been mapped.
        /// </summary>
        private IMethodCaller Caller { get; set; }
        private IArgumentsParser Parser { get; set; }
        private IPluginDescriptorFactory PldFactory { get; set; }
        private ICustomSettingsFactory CustomSettsFactory { get; set; }
        private ISRecordFromFileFactory SrecFactory { get; set; }
        private IMemoryAreaFactory AreaFactory { get; set; }
        /// <summary>
        /// Source for every argument lookup. It is set by Setup and not by the constructor, so
        /// Setup must run before mapping, the misspelling check or task verification. Help reads no
        /// arguments and works without it.
        /// </summary>
        private IArguments Arguments { get; set; }
        /// <summary>
        /// Filled as a side effect of DaasReadTaskVerify or DaasWriteTaskVerify during
        /// FindArgumentError. When several such tasks are given, the last one verified wins, and it
        /// stays null until then.
        /// </summary>
        private ReadWriteCommand RwParameters { get; set; }
        /// <summary>
        /// Filled only by DaasCommandTaskVerify during FindArgumentError and read back through
        /// GetDaasCommandParameters.
        /// </summary>
        private DaasCommand CmdParameters { get; set; }
        #endregion SETTERS_GETTERS
        #region METHODS
        /// <summary>
        /// Only stores the collaborators; the argument source arrives later through Setup.
        /// </summary>
        public ArgumentsMapper(IArgumentsParser parser, IMemoryAreaFactory areaFactory,
            ISRecordFromFileFactory srecFactory, IPluginDescriptorFactory pldFactory,
            ICustomSettingsFactory customSettsFactory,
            IMethodCaller caller)
        {
            this.Parser = parser;
            this.AreaFactory = areaFactory;
            this.SrecFactory = srecFactory;
            this.PldFactory = pldFactory;
            this.CustomSettsFactory = customSettsFactory;
            this.Caller = caller;
        }

        public void Setup(IArguments arguments)
        {
            this.Arguments = arguments;
        }
        /// <summary>
        /// Fills an ISettings type object with data extracted from the command line arguments
        /// supplied, it'll harness all the power available by the system to attempt
        /// content correctness checks. At least i'll check every setting has been
        /// specified through command line arguments. An exception will be thrown
        /// if not.
        /// </summary>
        /// <param name="settings">Object where mapped settings will be stored</param>
        public void MapSettings(object settings)
        {
            // Properties are assigned before the constraint call, so the check sees the mapped
            // values and not the settings object's earlier state.
            MapCommandLineArguments(settings);
            Caller.Call(settings, "CheckConstraints");
        }

        #region ISettings_Interface
        // Mapper is not aware about every ISettings interface member. It'll try to map properties from
        // command line argument one-by-one automatically, but considerations for complex types will be
        // taken here. For instance, Platform property (string)
        // IMPORTANT REMARK. The way commando-arguments are read here, means that MIT as a whole means
        // MIT-parameters are announced in "text-form", not byte-form, in this class.
        // When an argument is not of primitive or .NET standard type, specific directions for parsing will
        // be given in this class.

        [ArgumentVisualization(typeof(ArgumentsParser))]
        public ContentAndType[] SRecord()
        {
            // Each entry of the SRecord argument becomes one ContentAndType, with its contents
            // loaded through the s-record factory.
            return Contents();
        }

        /// <summary>
        /// Marked disabled, so OthersHelpRepresentation leaves it out of the help text.
        /// FindArgumentError still requires Sdf and SdfPlatform to be given together or not at all.
        /// </summary>
        [ArgumentVisualization("=[Path]")]
        [DisabledArgument]
        public string Sdf()
        {
            return GetArgument("Sdf");
        }

        [ArgumentVisualization]
        [DisabledArgument]
        public string SdfPlatform()
        {
            return GetArgument("SdfPlatform");
        }

        [ArgumentVisualization("=[Path]")]
        public string LogPath()
        {
            return GetArgument("LogPath");
        }

        [ArgumentVisualization]
        public LogLevel LogLevel()
        {
            // Without a non-blank LogLevel argument the level falls back to Concise instead of
            // failing.
            if (GetArgument("LogLevel") != null)
                return (LogLevel)Parser.Parse<LogLevel>(GetArgument("LogLevel"));
            else
                return MIT.Interfaces.LogLevel.Concise;
        }

        /// <summary>
        /// Has no ArgumentVisualization attribute, so its help line comes from GetPlatformHelp.
        /// MapCommandLineArguments also reads it to choose the platform for custom settings.
        /// </summary>
        public string Platform()
        {
            return GetArgument("Platform");
        }

        public IPluginDescriptor[] Plugins()
        {
            // Every argument whose name starts with Plugin_, in any case, becomes one descriptor,
            // in the order Arguments.Names lists them.
            string[] args = GetArgumentPlugins();
            List<IPluginDescriptor> list = new List<IPluginDescriptor>();

            foreach (string name in args)
                list.Add(RetrievePlugin(name));

            return list.ToArray();
        }

        [ArgumentVisualization(
            "={Program,ProgramPage,ProgramBurst,Erase,Read,Verify,BlankCheck,Defaults,Help,HelpDetailed}")]
        public string Action()
        {
            return GetArgument("Action");
        }

        [ArgumentVisualization(
            "={Program,ProgramPage,ProgramBurst,Erase,Read,Verify,BlankCheck,Activate,Connect," +
            "UploadPlugin,Reset,UploadGatewayPlugin,ResetGatewayPlugin,ResetAppliance,DaasRead,DaasWrite,DaasCommand}")]
        public string[] Task()
        {
            // The Task value is parsed into one string per task, and FindArgumentError verifies
            // each entry separately.
            return RetrieveTasks();
        }

        [ArgumentVisualization]
        public string OutputPath()
        {
            return GetArgument("OutputPath");
        }

        [ArgumentVisualization]
        public Sytavio.MIT.Interfaces.Utilities.MemoryType[] MemoryMapsExclude()
        {
            string argument = GetArgument("MemoryMapsExclude");
            // An absent argument yields an empty array rather than null, so callers can iterate
            // over the result without checking it.
            MemoryType[] ret = new MemoryType[] { };

            if (argument != null)
            {
                try
                {
                    // Only ArgumentException from the parser is rewrapped as
                    // ArgumentsMapperException; any other exception type passes through unchanged.
                    ret = Parser.Parse<Sytavio.MIT.Interfaces.Utilities.MemoryType[]>(argument);
                }
                catch (ArgumentException)
                {
                    // Indicador genérico de fallo en el análisis de argumentos
                    throw new ArgumentsMapperException("Failure while parsing MemoryMapsExclude");
                }
            }

            return ret;
        }
        #endregion ISettings_Interface
        #region HELP
        /// <summary>
        /// Returns text containing instructions about available settings, informing type of and other attributes
        /// applied to each one, preceded by the list of available platforms
        /// </summary>
        /// <param name="platforms">names of the available platforms</param>
        /// <returns>text with instructions about every single setting, presented in an organized manner</returns>
        public string Help(string[] platforms)
        {
            // The platform line comes first, then one line per visible ArgumentVisualization
            // method, a blank line, and one line per ISettings property, each indented by three
            // spaces. FindMisspelledArguments reuses this text as its list of accepted names.
            StringBuilder builder = new StringBuilder();
            string separator = "   ";
            builder.Append(separator + GetPlatformHelp(platforms) + Environment.NewLine);

            foreach (string method in OthersHelpRepresentation())
                builder.Append(separator + method + Environment.NewLine);

            builder.Append(Environment.NewLine);

            foreach (string setting in SettingsHelpRepresentation())
                builder.Append(separator +
                    setting + Environment.NewLine);

            return builder.ToString();
        }
        #endregion HELP


        #region TASK_VERIFY
        //*************************************************************************************
        //*************************************************************************************
        //*************************** Estructura común entre protocolos ***********************
        //*************************************************************************************
        //*************************************************************************************
        #region TASK_VERIFY  /Connect

        private string ConnectTaskVerify(string input)
        {
            // Spaces are removed before matching, so "Connect [1, 2]" is tested as "Connect[1,2]".
            // The method returns an empty string when the task is valid and a message otherwise.
            string pattern = Conventions.ConnectPattern;
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            Match match = regex.Match(input.Replace(" ", ""));

            if (match.Success)
            {
                // Trace for "Connect [1, 300]": removing spaces and upper-casing gives
                // "CONNECT[1,300]". Removing CONNECT and the outer brackets leaves "1,300", which
                // splits into "1" and "300".
                string content = input.Replace(" ", "").ToUpper().Replace("Connect".ToUpper(), "").Trim(new char[] { '[',']' });
                string[] idBoards = content.Split(new char[] { ',' });

                // Duplicate ids are checked only once. Ids are read as decimal numbers with
                // Convert.ToUInt32, and any id over 255 fails the whole task, so "300" above
                // returns the range message.
                foreach (string idBoard in idBoards.Distinct())
                {
                    uint aux = Convert.ToUInt32(idBoard);
                    if (aux > 255u)
                        return "Board ID must be in the range of 0 to 255.";
                }
            }
            else
            {
                // Without a bracketed list, only the bare word Connect is accepted, in any case
                // and with any spacing.
                if (!input.Replace(" ", "").ToUpper().Equals("Connect".ToUpper()))
                    return "Not available option: " + input;
            }

            return string.Empty;
        }
        #endregion TASK_VERIFY  /Connect
        #region TASK_VERIFY  /DaasRead
        /// <summary>
        /// Accepts DaasRead[Address=...,Size=...] and stores the parsed pair in RwParameters.
        /// Returns an empty string on success, or a message for the first attribute it cannot use.
        /// </summary>
        private string DaasReadTaskVerify(string input)
        {
            string address = "Address=";
            string size = "Size=";
            // Both keys must appear in the space-free, upper-cased text before any attribute is
            // parsed, so a missing Size fails here even when Address is well formed.
            if (!input.Replace(" ", "").ToUpper().Contains(address.ToUpper()) ||
                !input.Replace(" ", "").ToUpper().Contains(size.ToUpper()))
                return "Not available option: " + input;

            // Everything is upper-cased, so keys are matched as ADDRESS= and SIZE=, and the
            // address text reaches the parser in upper case.
            string content = input.Replace(" ", "").ToUpper().Replace("DaasRead".ToUpper(), "").Trim(new char[] { '[', ']' });
            string[] attributes = content.Split(new char[] { ',' });
            UInt32 value_address = 0;
            UInt16 value_size = 0;

            foreach (string attribute in attributes)
            {
                if (attribute.ToUpper().Contains(address.ToUpper()))
                {
                    try
                    {
                        // Any exception from the parser becomes a format message that names the
                        // offending attribute.
                        value_address = Parser.Parse<uint>(attribute.Replace(address.ToUpper(), ""));
                    }
                    catch (Exception) { return "Not a recognizable format of the address: " + attribute; }
                }
                else if (attribute.ToUpper().Contains(size.ToUpper()))
                {
                    string aux = attribute.Replace(size.ToUpper(), "");
                    try
                    {
                        // Size goes through Convert.ToUInt16, so it must be a plain decimal from 0
                        // to 65535. For "SIZE=16" the key is removed and 16 results, while "70000"
                        // overflows and the exception message is returned.
                        value_size = Convert.ToUInt16(aux);
                    }
                    catch (Exception ex) { return "Exeption: " + ex.Message; }
                }
                else
                {
                    // An attribute that is neither address nor size rejects the whole task. If a
                    // key is repeated, its last value wins.
                    return "Not available option: " + input;
                }
            }

            // Reached only when every attribute has parsed. This assignment is the only way
            // GetReadWriteParameters receives values, and it happens during FindArgumentError.
            RwParameters = new ReadWriteCommand(value_address, value_size);

            return string.Empty;
        }
        #endregion TASK_VERIFY  /DaasRead
        #region TASK_VERIFY  /DaasWrite
        /// <summary>
        /// Follows the same scheme as DaasReadTaskVerify, with a hex Content string in place of
        /// Size; the address and byte array are stored in RwParameters.
        /// </summary>
        private string DaasWriteTaskVerify(string input)
        {
            string address = "Address=";
            string content = "Content=";

            if (!input.Replace(" ", "").ToUpper().Contains(address.ToUpper()) ||
                !input.Replace(" ", "").ToUpper().Contains(content.ToUpper()))
                return "Not available option: " + input;

            string cntnt = input.Replace(" ", "").ToUpper().Replace("DaasWrite".ToUpper(), "").Trim(new char[] { '[', ']' });
            string[] attributes = cntnt.Split(new char[] { ',' });
            UInt32 value_address = 0;
            byte[] value_content = null;

            foreach (string attribute in attributes)
            {
                if (attribute.ToUpper().Contains(address.ToUpper()))
                {
                    try
                    {
                        value_address = Parser.Parse<uint>(attribute.Replace(address.ToUpper(), ""));
                    }
                    catch (Exception) { return "Not a recognizable format of the address: " + attribute; }
                }
                else if (attribute.ToUpper().Contains(content.ToUpper()))
                {
                    try
                    {
                        string aux = attribute.Replace(content.ToUpper(), "");
                        // Content must be an even number of hex digits. An empty value is accepted
                        // and produces an empty byte array.
                        if (!DataStructureIsValid(aux))
                            return "Not a recognizable format of the content: " + attribute;


                        // For "CONTENT=0A1F" the key is removed, and "0A1F" becomes the two bytes
                        // 0x0A and 0x1F.
                        value_content = GetContent(aux);

                    }
                    catch (Exception) { return "Not a recognizable format of the size: " + attribute; }
                }
                else
                {
                    return "Not available option: " + input;
                }
            }

            RwParameters = new ReadWriteCommand(value_address, value_content);

            return string.Empty;
        }

        #endregion TASK_VERIFY  /DaasWrite
        #region TASK_VERIFY  /DaasCommand
        /// <summary>
        /// Requires Code=; ExtraData= is optional and holds hex bytes, like Content in DaasWrite.
        /// The parsed command is stored in CmdParameters.
        /// </summary>
        private string DaasCommandTaskVerify(string input)
        {
            string code = "Code=";
            string extraData = "ExtraData=";
            if (!input.Replace(" ", "").ToUpper().Contains(code.ToUpper()))
                return "Not available option: " + input;

            string content = input.Replace(" ", "").ToUpper().Replace("DaasCommand".ToUpper(), "").Trim(new char[] { '[', ']', ' ' });
            string[] attributes = content.Split(new char[] { ',' });
            Byte value_code = 0;
            byte[] value_extraData = null;

            // A single attribute is read as the code alone. For example, "DaasCommand[Code=3]"
            // leaves "CODE=3", which gives code 3 with an empty extra-data array.
            if (attributes.Length == 1)
            {
                foreach (string attribute in attributes)
                {
                    try
                    {
                        value_code = Parser.Parse<byte>(attribute.Replace(code.ToUpper(), ""));
                        // On this path a code of 0 is refused with a message.
                        if (value_code == 0)
                            return "Command " + value_code + " is not available";
                    }
                    catch (Exception) { return "Not a recognizable format of the command: " + attribute; }
                }

                CmdParameters = new DaasCommand(value_code, new byte[0]);
                return string.Empty;
            }

            // With several attributes, each one must be Code= or ExtraData=; anything else rejects
            // the task, and a repeated key keeps its last value.
            foreach (string attribute in attributes)
            {
                if (attribute.ToUpper().Contains(code.ToUpper()))
                {
                    try
                    {
                        value_code = Parser.Parse<byte>(attribute.Replace(code.ToUpper(), ""));
                    }
                    catch (Exception) { return "Not a recognizable format of the command: " + attribute; }
                }
                else if (attribute.ToUpper().Contains(extraData.ToUpper()))
                {
                    try
                    {
                        string aux = attribute.Replace(extraData.ToUpper(), "");
                        if (!DataStructureIsValid(aux))
                            return "Not a recognizable format of the data: " + attribute;


                        value_extraData = GetContent(aux);
                    }
                    catch (Exception) { return "Not a recognizable format of the data: " + attribute; }
                }
                else
                {
                    return "Not available option: " + input;
                }
            }

            // If none of the attributes was ExtraData, the extra data passed here is null rather
            // than an empty array.
            CmdParameters = new DaasCommand(value_code, value_extraData);

            return string.Empty;
        }
        #endregion TASK_VERIFY  /DaasCommand
        #region TASK_VERIFY  MiscelaneusMethods
        /// <summary>
        /// Validates a hex byte string for GetContent. Null or empty passes, an odd length fails,
        /// and every character must be a hex digit, so "0A1" fails on length and "0G" fails on the
        /// letter.
        /// </summary>
        private bool DataStructureIsValid(string data)
        {
            if (string.IsNullOrEmpty(data))
                return true;
            if ((data.Length % 2) != 0)
                return false;

            foreach (Byte b in Encoding.ASCII.GetBytes(data))
                if (!IsHexadecimal(b))
                    return false;
            return true;
        }
        /// <summary>
        /// Checks a single ASCII code: 48 to 57 are '0' to '9', 97 to 102 are 'a' to 'f', and 65 to
        /// 70 are 'A' to 'F'.
        /// </summary>
        public static Boolean IsHexadecimal(Byte data)
        {
            if ((data >= 48 && data <= 57) || (data >= 97 && data <= 102) || (data >= 65 && data <= 70))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Reads two characters at a time as one hex byte. It relies on DataStructureIsValid having
        /// ensured an even length, because the last pair reads buffer[i + 1].
        /// </summary>
        private byte[] GetContent(string data)
        {
            byte[] buffer = Encoding.ASCII.GetBytes(data);
            List<byte> bytes = new List<byte>();

            for (int i = 0; i < buffer.Length; i += 2)
            {
                bytes.Add(byte.Parse(string.Format("{0}{1}", Convert.ToChar(buffer[i]), Convert.ToChar(buffer[i + 1])), System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture));
            }
            return bytes.ToArray();
        }
        #endregion TASK_VERIFY  /MiscelaneusMethods
        //*************************************************************************************
        //*************************************************************************************
        //*********************** Fin de la parte común entre protocolos **********************
        //*************************************************************************************
        //*************************************************************************************
        #endregion TASK_VERIFY  /Connect, /DaasRead, /DaasWrite, /DaasCommand

        #region PARAMETERS_TO_CLASSES


        //*************************************************************************************
        //*************************************************************************************
        //*************************** Estructura común entre protocolos ***********************
        //*************************************************************************************
        //*************************************************************************************

        #region GET_PARAMETERS  /DaasRead /DaasWrite
        public ReadWriteCommand GetReadWriteParameters()
        {
            // Returns whatever the last verified DaasRead or DaasWrite task stored, or null if
            // FindArgumentError has not verified one.
            return RwParameters;
        }
        #endregion GET_PARAMETERS  /DaasRead
        #region GET_PARAMETERS  /DaasCommand
        public DaasCommand GetDaasCommandParameters()
        {
            // Returns the command stored by DaasCommandTaskVerify, or null before
            // FindArgumentError has verified a DaasCommand task.
            return CmdParameters;
        }
        #endregion GET_PARAMETERS  /DaasCommand

        //*************************************************************************************
        //*************************************************************************************
        //*********************** Fin de la parte común entre protocolos **********************
        //*************************************************************************************
        //*************************************************************************************

        #endregion PARAMETERS_TO_CLASSES

        /// <summary>
        /// Evaluate the correctness of the parameters spread in the command line. Check
        /// wheter there is dependency of mutually exclusive parameters.
        /// </summary>
        /// <returns>
        /// If an error is encountered a description of it is returned. Otherwise, an empty string is returned.
        /// </returns>
        public string FindArgumentError()
        {
            // Comprobamos si hay acciones mal escritas o no existentes
            string result = FindMisspelledArguments();
            // FindMisspelledArguments signals success with null rather than an empty string, hence
            // the null test; every other check here reports success with string.Empty.
            if (result != null) return result;

            string action = Action();
            string[] tasks = Task();

            // Faltan ambos parámetros. Solo puede haber 1 de los 2
            if (action == null && tasks == null)
                return "Action or Task HAVE to be specified.";

            // Sobran los 2 parámetros. Solo puede haber 1 de los 2
            if (action != null && tasks != null)
                return "Action OR Task, only one, HAVE to be specified.";

            // From here on exactly one of Action and Task is present. Action first gets the
            // dependency check and then the availability check.
            if (action != null)
            { // Si se usa el parámetro Action
                string resultVerify = VerifyDependentParameters(action);
                if (resultVerify != string.Empty) return resultVerify;

                string unavailable = GetUnavailableAction();
                if (unavailable != string.Empty) return unavailable;
            }

            if (tasks != null)
            {
                // Tasks are checked in order and the first failure ends the search. Verifying a
                // Daas task also stores its parameters.
                foreach (string task in tasks)
                {
                    string resultVerify = VerifyDependentParameters(task);
                    if (resultVerify != string.Empty) return resultVerify;

                    string unavailable = GetUnavailableTask(task);
                    if (unavailable != string.Empty) return unavailable;
                }
            }

            // Should we use secure communications?
            // Then both parameters must be used (or none of them)
            if ((Sdf() == null) != (SdfPlatform() == null))
                return "Sdf and SdfPlatform have to be BOTH specified.";

            // No problems found
            return string.Empty;
        }
        private string VerifyDependentParameters(string action)
        {
            // These comparisons are exact string equality. Program-type tasks and Verify need
            // SRecord, Erase must not have it, and Read needs OutputPath.
            if (action == "Program" || action == "ProgramPage" || action == "ProgramBurst" )
                if ( GetArgument("SRecord") == null )
                    return "If the requested Action or Task is Program then the s-record file paths " +
                        "have to be defined with SRecord0, Srecord1 and so on.";

            if (action == "Erase")
                if (GetArgument("SRecord") != null)
                    return "If the requested Action or Task is Erase then no s-record have to be defined.";

            if (action == "Read")
                if (GetArgument("OutputPath") == null)
                    return "If the requested Action or Task is Read then the s-record file output path have " +
                        "to be defined with the option OutputPath.";

            if (action == "Verify")
                if (GetArgument("SRecord") == null)
                    return "If the requested Action or Task is Verify then the s-record file paths " +
                        "have to be defined with SRecord0, Srecord1 and so on.";

            // Passes when at least one Plugin_ argument has a non-blank value; names given with
            // blank values don't count.
            if (action == "UploadPlugin")
            {
                string[] args = GetArgumentPlugins();
                bool argIsNull = true;

                foreach (string name in args)
                    if (GetArgument(name) != null)
                        argIsNull = false;

                if (argIsNull)
                    return "If the requested Task is UnploadPlugin then the firmware plugin have to be " +
                        "defined with /Plugin_...";
            }

            return string.Empty;
        }

        private string[] GetArgumentPlugins()
        {
            // Names are taken from the command-line argument list, not from ISettings, and
            // StartsWith ignores case, so plugin_X and PLUGIN_X are found as well.
            List<string> argsPluginList = new List<string>();

            foreach (string name in Arguments.Names)
                if (name.StartsWith("Plugin_", true, null))
                    argsPluginList.Add(name);

            return argsPluginList.ToArray();
        }

        private ContentAndType[] Contents()
        {
            ArrayList list = new ArrayList();
            // The SRecord value is parsed into path and memory-type pairs, and the output keeps
            // the order they had in the argument.
            PathAndType[] paths = Parser.Parse<PathAndType[]>(GetArgument("SRecord"));

            foreach (PathAndType pair in paths)
            {
                ContentAndType one = new ContentAndType();
                one.MemType = pair.type;
                one.Contents = SrecFactory.Instantiate(pair.path);
                list.Add(one);
            }

            return list.ToArray(typeof(ContentAndType)) as ContentAndType[];
        }

        private string[] RetrieveTasks()
        {
            string task = GetArgument("Task");
            string[] result = Parser.Parse<string[]>(task);

            return result;
        }

        private string GetArgument(string argName)
        {
            // Whitespace-only values are treated as missing, so callers get null in both cases.
            string value = Arguments[argName];

            if (ValidString(value))
                return value;
            else
                return null;
        }

        private bool ValidString(string str)
        {
            if (str == null)
                return false;

            // Returns false if string is empty
            if (str.Trim().Length == 0)
                return false;

            return true;
        }

        private System.Collections.Hashtable GetPropertyInfoMap()
        {
            // Keys are exact ISettings property names. GetProperties on an interface type returns
            // only the members that interface declares itself.
            System.Collections.Hashtable hash = new System.Collections.Hashtable();

            // get a list of the properties in the ISettings object
            PropertyInfo[] prop_info_array = typeof(ISettings).GetProperties();

            // build a hashtable mapping argument name to property info object
            foreach (PropertyInfo info in prop_info_array)
                // Property name is case sensitive
                hash[info.Name] = info;

            return hash;
        }

        private void MapCommandLineArguments(object settings)
        {
            Hashtable hash = GetPropertyInfoMap();
            PropertyInfo info = null;
            object arg_value_obj = null;
            string arg_name, arg_val_str, platform;

            // go through each of the keys in the hashtable, which is the name
            // of the command line argument being set
            foreach (object current_key in hash.Keys)
            {
                arg_name = current_key as string;

                // Only properties with a non-blank argument are set; the others keep whatever
                // value the settings object already had.
                if (GetArgument(arg_name) != null)
                {
                    info = hash[arg_name] as PropertyInfo;

                    arg_value_obj = null;
                    // Plugins are built by RetrievePlugin, memory areas by RetrieveAreas, and
                    // custom settings by the factory using the current Platform argument. Every
                    // other type goes to Parser.Parse with the property type.
                    if (info.PropertyType == typeof(IPluginDescriptor))
                        arg_value_obj = RetrievePlugin(arg_name);
                    else if (info.PropertyType == typeof(MemoryArea[]))
                        arg_value_obj = RetrieveAreas(arg_name);
                    else if (info.PropertyType == typeof(CustomSettingsDescriptor))
                    {
                        arg_val_str = GetArgument(arg_name);
                        // Platform is null when no Platform argument was given, and it is passed
                        // to the factory as it is.
                        platform = Platform();

                        arg_value_obj = CustomSettsFactory.Instantiate(platform, arg_val_str);
                    }
                    else
                    {
                        arg_value_obj = Parser.Parse(info.PropertyType, GetArgument(arg_name));
                    }

                    // The PropertyInfo comes from ISettings, so the target must implement that
                    // interface and the property must have a setter of a compatible type.
                    info.SetValue(settings, arg_value_obj, null);
                }
            }
        }

        private IPluginDescriptor RetrievePlugin(string setting_name)
        {
            // PLUGIN object is built from 2 comma separated arguments: plugin path and entry address
            // These parameters are not separated in command line  (Register_Reg=1234,567)
            string[] pair = GetArgument(setting_name).Split(new char[] { ',' }, 2);
            // The value is split at the first comma only. For "'plugin.s19',4096", the path
            // becomes plugin.s19 with its single quotes trimmed, and "4096" is parsed as the entry
            // address, so the value must contain a comma.
            string path = pair[0].Trim(new char[] { '\'' });
            uint entry_address = ParseUnsignedInteger(pair[1], setting_name);

            return PldFactory.Instantiate(path, entry_address);
        }

        private MemoryArea[] RetrieveAreas(string setting_name)
        {
            try
            {
                // Only ApplicationException is rewrapped, keeping the expression, the setting name
                // and the inner message; other exceptions pass through.
                return Parser.Parse<MemoryArea[]>(GetArgument(setting_name));
            }
            catch (ApplicationException ex)
            {
                // ConcreteException encapsulation
                throw new ArgumentsMapperException(string.Format(
                    "Failure while parsing the expression '{0}' as representation of an array of MamoryArea " +
                        "for the settings {1} ({2})", GetArgument(setting_name), setting_name, ex.Message));
            }
        }

        private uint ParseUnsignedInteger(string text, string setting_name)
        {
            try
            {
                // Only FormatException becomes an ArgumentsMapperException; any other exception
                // type from the parser passes through unchanged.
                return Parser.Parse<uint>(text);
            }
            catch (FormatException)
            {
                // Format exception encapsulation
                throw new ArgumentsMapperException(string.Format(
                    "Failure while parsing the expression '{0}' as an unsigned integer for the settings {1}",
                        text, setting_name));
            }
        }

        /// <summary>
        /// Produces one help line per ISettings property, chosen by type. Plugins show path and
        /// entry point, memory areas show address ranges, arrays show semicolon-separated items,
        /// and scalars show a single bracketed type.
        /// </summary>
        private string[] SettingsHelpRepresentation()
        {
            ArrayList list = new ArrayList();
            string text, type_rep;

            // Type Reflexion to obtain detailed information on MIT arguments
            foreach (PropertyInfo info in typeof(ISettings).GetProperties())
            {
                text = string.Empty;

                // All arguments are enumerated at least (/Whatever)
                if (info.PropertyType == typeof(IPluginDescriptor))
                    text = string.Format(Conventions.arg_prefix + "{0}=[Path],[EntryPoint]", info.Name);
                else if (info.PropertyType == typeof(MemoryArea[]))
                    text = Conventions.arg_prefix + info.Name +
                        "=(0.firstaddr,0.lastaddr<,{FlashInternal,FlashExternal}>);" +
                        "(1.firstaddr,1.lastaddr<,{FlashInternal,FlashExternal}>);..";
                else if (info.PropertyType.IsArray)
                {
                    type_rep = GetTypeRepresentation(info.PropertyType.GetElementType());
                    text = string.Format(Conventions.arg_prefix + "{0}=[{1}];[{1}];...", info.Name, type_rep);
                }
                else
                {
                    type_rep = GetTypeRepresentation(info.PropertyType);
                    text = string.Format(Conventions.arg_prefix + "{0}=[{1}]", info.Name, type_rep);
                }

                list.Add(text);
            }

            return list.ToArray(typeof(string)) as string[];
        }

        private string GetTypeRepresentation(Type type)
        {
            // A nullable type shows its underlying name, so a Nullable<UInt32> property prints
            // UInt32 rather than Nullable`1.
            string result = type.Name;

            if (TypeUtilities.IsNullableType(type))
                result = new NullableConverter(type).UnderlyingType.Name;
            else
                result = type.Name;

            return result;
        }

        private string[] OthersHelpRepresentation()
        {
            ArrayList list = new ArrayList();
            ArgumentVisualizationAttribute[] aux_1;
            DisabledArgumentAttribute[] aux_2;

            // Type Reflexion to obtain detailed information on MIT arguments
            // Some argument visualization methods have been declared by hand to build the class
            foreach (MethodInfo method in this.GetType().GetMethods())
            {
                // A line comes only from a public method of this class that has an
                // ArgumentVisualization attribute and no DisabledArgument attribute. That is how
                // Sdf and SdfPlatform are hidden, and Platform and Plugins, which have no
                // attribute, never appear here.
                aux_1 = method.GetCustomAttributes(typeof(ArgumentVisualizationAttribute), false)
                    as ArgumentVisualizationAttribute[];
                aux_2 = method.GetCustomAttributes(typeof(DisabledArgumentAttribute), false)
                    as DisabledArgumentAttribute[];

                if (aux_1 != null && aux_1.Length > 0)
                {
                    if (aux_2 == null || aux_2.Length == 0)
                        list.Add(aux_1[0].Output(method));
                }
            }

            return list.ToArray(typeof(string)) as string[];
        }

        private string FindMisspelledArguments()
        {
            // Accepted names are recovered from the help text: each match of the argument prefix
            // followed by characters up to '=' yields one name. A settings line built as prefix +
            // Name + "=[Type]" therefore yields Name.
            Regex aux_regex = new Regex(Conventions.arg_prefix + "([^=]+)");
            // An empty platform list is passed, so the platform line is only the literal
            // "/Platform={}". Platform is matched only if Conventions.arg_prefix agrees with that
            // leading slash.
            Match aux_match = aux_regex.Match(Help(new string[] { }));
            ArrayList list = null;
            string[] format_array, cli_array;
            string unavailable = string.Empty;

            if (aux_match.Success)
            {
                list = new ArrayList();

                for (; aux_match.Success; aux_match = aux_match.NextMatch())
                    list.Add(aux_match.Groups[1].Value);

                // No se facilita lista porque si no estaría recursivamente llamando y además
                // sería un problema el que no se cubriera toda la lista de errores
                format_array = list.ToArray(typeof(string)) as string[];
                cli_array = this.Arguments.Names;

                // Each command-line name must equal one of the accepted names, ignoring case, and
                // the first one that doesn't is reported.
                foreach (string current_arg in cli_array)
                    if (!ContainedCaseInsensitive(current_arg, format_array))
                    {
                        unavailable = "Not available option: " + current_arg;
                        return unavailable;
                    }
            }
            else
            {
                // Reached only when the help text contains no prefixed name at all.
                return "No option available.";
            }

            return null;
        }


        /// <summary>
        /// Called only when Action is non-null, because ContainedCaseInsensitive upper-cases its
        /// first argument.
        /// </summary>
        string GetUnavailableAction()
        {
            if (!ContainedCaseInsensitive(Action(), new string[] { "Program", "ProgramPage", "ProgramBurst", "Erase", "Read", "Verify",
                "BlankCheck", "Defaults", "Help", "HelpDetailed" }))
                return string.Format("The requested Action ({0}) is not avaialble.", Action());
            else
                return string.Empty;
        }

        string GetUnavailableTask(string task)
        {
            // Tasks are routed by upper-case substring in this order, so any task containing
            // Connect goes to ConnectTaskVerify. Each branch returns, so only tasks matching none
            // of the four keywords reach the plain-name list.
            if (task.ToUpper().Contains("Connect".ToUpper()))
            {
                return ConnectTaskVerify(task);
            }
            if (task.ToUpper().Contains("DaasRead".ToUpper()))
            {
                return DaasReadTaskVerify(task);
            }
            if (task.ToUpper().Contains("DaasWrite".ToUpper()))
            {
                return DaasWriteTaskVerify(task);
            }
            if (task.ToUpper().Contains("DaasCommand".ToUpper()))
            {
                return DaasCommandTaskVerify(task);
            }
            else
            {
                // A plain task must match a name in this list, ignoring case. Connect and the Daas
                // tasks are left out because they are handled above.
                if (!ContainedCaseInsensitive(task, new string[] { "Program", "ProgramPage", "ProgramBurst", "Erase", "Read", "Verify", "BlankCheck",
                "Activate", "UploadPlugin", "Reset", "UploadGatewayPlugin", "ResetGatewayPlugin", "ResetAppliance" }))
                    return string.Format("The requested Task ({0}) is not avaialble.", task);
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Linear scan comparing upper-cased strings; an empty array gives false.
        /// </summary>
        bool ContainedCaseInsensitive(string to_find, string[] array)
        {
            bool result = false;

            foreach (string action in array)
                if (to_find.ToUpper().Equals(action.ToUpper()))
                {
                    result = true;
                    break;
                }

            return result;
        }

        private string GetPlatformHelp(string[] platforms)
        {
            // Array.Sort reorders the caller's array in place. For {"B","A"}, the builder holds
            // "A,B,", the trailing comma is removed, and the result is /Platform={A,B}; an empty
            // array gives /Platform={}.
            Array.Sort(platforms);
            string separator = ",";
            string concat = string.Empty;
            StringBuilder builder = new StringBuilder();

            foreach (string platform in platforms)
                builder.Append(platform + separator);

            concat = builder.ToString();

            if (concat.Length > 0)
                concat = concat.Remove(builder.Length - separator.Length, separator.Length);

            return "/Platform={" + concat + "}";
        }
        #endregion METHODS
    }
}
