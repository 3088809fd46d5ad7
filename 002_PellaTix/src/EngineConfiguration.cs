/*
 * Holds the settings for a NIUX test and serialization run as auto-properties, each tagged with
 * component-model attributes that give it a category, a description and a default for a property
 * grid. The constructor reads those attributes through TypeDescriptor and assigns each
 * DefaultValue it finds, so a new instance starts from the declared defaults rather than from CLR
 * zeros. Callers then change values as needed and call Check, which enforces cross-field rules by
 * throwing FactoryServiceException at the first rule broken. ToString writes every public property
 * as a name = value line and joins the one string array with commas.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Security.Cryptography;

namespace PellaTix
{
    /// <summary>
    /// The auto-properties are the only state. The constructor assigns each DefaultValue to its
    /// property, so the attribute's value must have the property's type: for example,
    /// DefaultValue(1) on a Boolean would make construction throw when the setter is invoked by
    /// reflection.
    /// </summary>
    public class EngineConfiguration
    {

        /// <summary>
        /// The leading tab characters in each Category name set the group order. A property grid
        /// sorts categories by name, and a tab sorts before any letter. General parameters, with
        /// eight tabs, therefore lists first, then the seven-tab groups, then SSH with six, and so
        /// on down to Log options, UART test options and USB test, which have none. Keep the tab
        /// counts when adding a category so the order is kept.
        /// </summary>
        [ReadOnly(false), Category("\t\t\t\t\t\t\t\tGeneral parameters"), DefaultValue("WorkstationName"), Description("Name of the workstation. It is used when you save the serialization record into the instance database ")]
        public String       WorkstationName          { get; set; }
        [ReadOnly(false), Category("\t\t\t\t\t\t\t\tGeneral parameters"), DefaultValue(ApplicationPurpose.IncomingInspection), Description("")]
        public ApplicationPurpose Purpose            { get; set; }
        /// <summary>
        /// Defaults to true, as UseDynamicIPAddress does. Every other Boolean flag in this class
        /// defaults to false.
        /// </summary>
        [ReadOnly(false), Category("\t\t\t\t\t\t\t\tGeneral parameters"), DefaultValue(true), Description("Indicates whether the process activates NIUX serialization processing for EMEA appliance or NA appliance (if it is false)")]
        public Boolean      Emea                    { get; set; }
        [ReadOnly(false), Category("\t\t\t\t\t\t\t\tGeneral parameters"), DefaultValue(""), Description("The device description of Wi-Fi adapter to use, in case of multiple adapters. If empty, it is used the first adapter detected")]
        public String       WifiNetworkAdapterDeviceDesc { get; set; }

        /// <summary>
        /// The category carries seven tabs, the same count as NIUX Parameters at test start. With
        /// equal tab counts the two groups fall back to ordinary alphabetical order after the tabs.
        /// </summary>
        [ReadOnly(false), Category("\t\t\t\t\t\t\tTest and connection parameters"), DefaultValue(true), Description("")]
        public Boolean      UseDynamicIPAddress     { get; set; }

        [ReadOnly(false), Category("\t\t\t\t\t\t\tTest and connection parameters"), DefaultValue(10), Description("max n. of attempts to connect to the access point exposed by the NIUX")]
        public Int32        APConnectAttempts       { get; set; }

        /// <summary>
        /// TestRepetitions and RepetitionDelay work as a pair. With the defaults of 1 repetition
        /// and 1000 ms, the procedure runs once, so the delay has no effect until the count is
        /// raised.
        /// </summary>
        [ReadOnly(false), Category("\t\t\t\t\t\t\tTest and connection parameters"), DefaultValue(1), Description("Defines how many times the software should repeate the procedure (used for special test purpose)")]
        public Int32        TestRepetitions         { get; set; }

        [ReadOnly(false), Category("\t\t\t\t\t\t\tTest and connection parameters"), DefaultValue(1000), Description("Delay in [ms] between one test and the next repetition (used for special test purpose)")]
        public Int32        RepetitionDelay         { get; set; }

        /// <summary>
        /// The unit is milliseconds. The SSH timeout further down uses seconds, so check the unit
        /// in each Description before entering a value.
        /// </summary>
        [ReadOnly(false), Category("\t\t\t\t\t\t\tTest and connection parameters"), DefaultValue(1000), Description("delay in [ms] between the connection of the test station to the access point of the NIUX and the start of the test sequence")]
        public Int32        DelayAfterWiFiConnect   { get; set; }

        [ReadOnly(false), Category("\t\t\t\t\t\t\tNIUX Parameters at test start"), Description("NIUX configuration file used to customize UART protocol, data link layer (eap, srac,..), application layer (apl), \r\n    remote framework (AJ, MQTT, Google), wifi country code, security agents, OTA functions on-off and wi-fi configuration.\r\n    The file is an UCI type file and its path/name is /etc/config/niux\r\n    Meatball depends on the product"), DefaultValue("")]
        public String       MinotiaMeatball             { get; set; }
        [ReadOnly(false), Category("\t\t\t\t\t\t\tNIUX Parameters at test start"), DefaultValue("root"), Description("login name for the Linux console in the NIUX under test")]
        public String       MinotiaLogin                { get; set; }
        [ReadOnly(false), Category("\t\t\t\t\t\t\tNIUX Parameters at test start"), DefaultValue("niux"), Description("password for the Linux console in the NIUX under test")]
        public String       MinotiaPassword             { get; set; }

        /// <summary>
        /// The default is a regular expression with two alternatives: an underscore followed by an
        /// identifier, or an identifier followed by an underscore. For instance, _abc1 and abc1_
        /// both match. Check only requires the string to be non-empty; it does not parse the
        /// pattern.
        /// </summary>
        [ReadOnly(false), Category("\t\t\t\t\t\t\tNIUX Parameters at test start"), DefaultValue(@"(_[a-zA-Z][a-zA-Z0-9]*|[a-zA-Z][a-zA-Z0-9]*_)"), Description("pattern of the prefix associated to the access point exposed by the NIUX at the beginning of the test")]
        public String       MinotiaSoftAPPrefix         { get; set; }
        /// <summary>
        /// The default pattern needs AJ_, then exactly two word characters, one digit and an
        /// underscore. AJ_ab3_ matches, while AJ_abc_ fails because the third character after AJ_
        /// is not a digit.
        /// </summary>
        [ReadOnly(false), Category("\t\t\t\t\t\t\tNIUX Parameters at test start"), DefaultValue(@"AJ_[\w]{2}[\d]{1}_"), Description("pattern of the AP prefix associated to the access point exposed by the NIUX at the end of the test")]
        public String       MinotiaConfiguredSoftAPPrefix { get; set; }
        [ReadOnly(false), Category("\t\t\t\t\t\t\tNIUX Parameters at test start"), DefaultValue(0), Description("the wait time [s] before terminating the attempt to scan the presence of the Service Set Identifier (SSID) Used only with IsAPAvailable method. if it is equal to 0, execute a single scan")]
        public Int32        MinotiaConfiguredSoftAPTimeout { get; set; }


        /// <summary>
        /// The SSH group holds four values: port 22, a 5 s session timeout, 3 attempts and a 500 ms
        /// pause between attempts. The timeout is in seconds while the pause is in milliseconds.
        /// </summary>
        [ReadOnly(false), Category("\t\t\t\t\t\tSSH connection parameters"), DefaultValue(22), Description("TCP port used to establish the SSH connection between the test station and the unit under test")]
        public Int32        SSHPort          { get; set; }

        /// <summary>
        /// The unit is seconds, unlike SSHReconnectDelay just below, which is in milliseconds.
        /// </summary>
        [ReadOnly(false), Category("\t\t\t\t\t\tSSH connection parameters"), DefaultValue(5), Description("timeout in [s] for the start of the SSH session")]
        public Int32        SSHConnectTimeout       { get; set; }

        [ReadOnly(false), Category("\t\t\t\t\t\tSSH connection parameters"), DefaultValue(3), Description("max n. of attempts to start the SSH session with the unit under test")]
        public Int32        SSHConnectAttempts      { get; set; }

        [ReadOnly(false), Category("\t\t\t\t\t\tSSH connection parameters"), DefaultValue(500), Description("delay in [ms] between consecutive attempts to open the SSH session")]
        public Int32        SSHReconnectDelay { get; set; }

        
        //ANC parameters
        [ReadOnly(false), Category("\t\t\t\t\tANC parameters"), DefaultValue(false), Description("Indicates whether the process verifies if the /root/niux/anc file contents match the module ANC definition as specified by the “MinotiaModuleAnc” parameter.\r\n    Use for factory or quality inspection purpose")]
        public Boolean      MinotiaCheckModuleAnc          { get; set; }
        /// <summary>
        /// Browsable(false) hides this property from the grid, so it cannot be edited there. Check
        /// still requires it whenever MinotiaCheckModuleAnc is true, so in that case the value must be
        /// set some other way.
        /// </summary>
        [Browsable(false), ReadOnly(false), Category("\t\t\t\t\tANC parameters"), DefaultValue(""), Description("It describes the OTA description code. \r\n    It is the key for an OTA update of the MINOTIA X.\r\n    It is represented by the concatenation of  the Hardware and Software ANC and Revision, as defined in Teamcenter. Hardware and software codes are separated by a hyphen.\r\n    Example A03418401B-S00000779B")]
        public String       MinotiaModuleAnc            { get; set; }
        /// <summary>
        /// The software ANC check pairs with MinotiaSwAnc and MinotiaSwAncRev. Both default to
        /// empty, and Check does not require them to be set when this flag is true, unlike the
        /// module ANC rule.
        /// </summary>
        [ReadOnly(false), Category("\t\t\t\t\tANC parameters"), DefaultValue(false), Description("Indicates whether the process verifies the match of the software Anc and Rev specified by the “MinotiaSwAnc” and “MinotiaSwAncRev” parameters with the content of the /root/niux/swanc and /root/niux/swancrev files respectively.  \r\n    These files belong to the base image of the NIUX firmware.")]
        public Boolean      MinotiaCheckSwAnc           { get; set; }
        [ReadOnly(false), Category("\t\t\t\t\tANC parameters"), DefaultValue(""), Description("Describes the Software ANC of the MINOTIA X, as defined in Teamcenter.")]
        public String       MinotiaSwAnc                { get; set; }
        [ReadOnly(false), Category("\t\t\t\t\tANC parameters"), DefaultValue(""), Description("Describes the Software ANC revision of the MINOTIA X, as defined in Teamcenter.")]
        public String       MinotiaSwAncRev             { get; set; }

        [ReadOnly(false), Category("\t\t\t\t\tANC parameters"), DefaultValue(false), Description("Indicates whether the process verifies that the correct firmware is installed in the unit under test. \r\n    In NA applications the firmware version is specified in the /etc/openwrt_version file.")]
        public Boolean      MinotiaCheckFirmware        { get; set; }

        /// <summary>
        /// Check requires exactly one of WriteModuleAnc and ReadModuleAnc to be true. Both default
        /// to false, so a freshly constructed instance fails Check until one of them is set.
        /// </summary>
        [ReadOnly(false), Category("\t\t\t\t\tANC parameters"), DefaultValue(false), Description("Indicates whether the process stores the value of the module ANC in the “anc” file, as specified by the “MinotiaModuleAnc” parameter")]
        public Boolean      WriteModuleAnc          { get; set; }

        [ReadOnly(false), Category("\t\t\t\t\tANC parameters"), DefaultValue(false), Description("Indicates whether the process reads the value of the module ANC from the “anc” file")]
        public Boolean      ReadModuleAnc           { get; set; }

        
        //SECURITY parameters
        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue(false), Description("Indicates whether the process activates the storage and configuration of security parameters and passwords in the MINOTIA")]
        public Boolean      StoreSecurityInformation { get; set; }

        /// <summary>
        /// PasswordsFromMACHash and SamePasswords both default to false and are not cross-validated
        /// in Check. Any combination is therefore accepted at configuration time.
        /// </summary>
        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue(false), Description(@"Indicates whether the process enables the generation of passwords from the MAC address, rather than on a random basis. It is used only for NA application")]
        public Boolean      PasswordsFromMACHash      { get; set; }

        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue(false), Description(@"Indicates whether the process sets cloud provisioning password and the MINOTIA root password as equal. It is used only for NA application")]
        public Boolean      SamePasswords       { get; set; }

        /// <summary>
        /// Lengths are counts of characters: 32 for the provisioning password and 16 for the root
        /// password by default.
        /// </summary>
        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue(32), Description("n. of alphanumeric characters of the Provisioning Password")]
        public Int32        MinotiaProvisioningPasswordLength      { get; set; }
        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue(16), Description("n. of alphanumeric characters if the new Linux root password")]
        public Int32        MinotiaRootPasswordLength                { get; set; }
        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue(false), Description("Indicates whether the process enables the reconfiguration of the Linux root password in the MINOTIA at the end of the test")]
        public Boolean      MinotiaChangeRootPassword   { get; set; }

        /// <summary>
        /// MinotiaFixedRootPassword selects MinotiaNewRootPassword as the replacement. Check does
        /// not require that password to be non-empty when this flag is set.
        /// </summary>
        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue(false), Description("Indicates whether the process instruct the test station to reconfigure the Linux root password with a fixed password, as specified by “MinotiaNewRootPassword”.")]
        public Boolean      MinotiaFixedRootPassword    { get; set; }

        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue(""), Description("Describes the root password to reconfigure, based on the “MinotiaFixedRootPassword” option")]
        public String       MinotiaNewRootPassword   { get; set; }

        /// <summary>
        /// This property carries no ReadOnly attribute, which the grid treats the same as
        /// ReadOnly(false). Check limits its value to 0, 1 or 2.
        /// </summary>
        [Category("\t\t\t\tSecurity parameters"), DefaultValue(0), Description("Indicates the number of additional passwords to generate for connecting to different cloud-service (maximum value is 2)")]
        public Int32        AdditionalPasswordCounter { get; set; }

        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue(""), Description("URL of the Over The Air (OTA) description service.  This information is stored in the /root/ota/descurl file.")]
         public String       OTADescriptionServer    { get; set; }

        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue(""), Description("URL of the Over The Air (OTA) service.  This information is stored in the /root/ota/acsurl file")]
         public String       OTAServer      { get; set; }

        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue(""), Description("URL of the Appliance Real Time Enrolment Service (ARTES).  This server is used for real-time notifications of appliance installations in the field and for their enrolment in external services, such as the Sytavio Connectivity Platform (ECP). This information is stored in the /root/ota/artesurl file")]
         public String       ARTESServer    { get; set; }

        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue("SecurityInformation"), Description("name of the folder (in the test station), with respect to the executable file, that contains certificates, key-pair and scripts for the setup of the initial security settings in the MINOTIA")]
        public String       SourceSecurityFolder    { get; set; }
        /// <summary>
        /// The (String)null cast makes the attribute's value null, so the constructor assigns null
        /// to this array. ToString then writes nothing after "CertFiles =" until an array is set.
        /// </summary>
        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue((String)null), Description("comma-separated list of certificate files that should be copied to the MINOTIA")]
        public String[]     CertFiles               { get; set; }

        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue("/etc/ssl/certs"), Description("name of the folder in the MINOTIA where certificate files should be copied. Default folder: /etc/ssl/certs")]
        public String       MinotiaCertFolder           { get; set; }

        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue(""), Description("name of the bash script that is copied from the test station to the target device and executed to complete the installation of the certificate files in the MINOTIA (/usr/bin).\r\n      This file must be located in the “SourceSecurityFolder” folder")]
         public String       CertProcessingScript   { get; set; }
        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue("/usr/bin"), Description("name of the folder in the MINOTIA where the certificate processing script is copied and executed. Default folder: /usr/bin")]
         public String       MinotiaCertProcessingScriptFolder { get; set; }

        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue("client0.priv.key"), Description("name of the file that contains the private key")]
        public String       PrivateKeyFile          { get; set; }
        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue("/etc/ssl/private"), Description("name of the folder in the MINOTIA that stores the private key. Default folder: /etc/ssl/private")]
        public String       MinotiaPrivateKeyFolder     { get; set; }

        /// <summary>
        /// Defaults to the TestStation member of KeyPairGen. ToString prints it by member name.
        /// </summary>
        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue(KeyPairGen.TestStation), Description("Determines what is the component that generates the private key.\r\n     The options are:\r\n     “SourceFile”: the private key file is fixed and located in the “SourceSecurityFolder”.  Used only for proof of concept and pre-series\r\n     “TestStation”: the test station internally generates the individual private key(key size 2048)")]
        public KeyPairGen   KeyPairGenerator        { get; set; }

        [ReadOnly(false), Category("\t\t\t\tSecurity parameters"), DefaultValue(""), Description("URL of the Certificate Provisioning Service (CPS) server.  This information is stored in the /root/ota/cpsurl file")]
        public String       CPSServer               { get; set; }

        //SERIALIZATION parameters
        [ReadOnly(false), Category("\t\t\tSerialization parameters"), DefaultValue(false), Description("Indicates whether the process enables the serialization in the MINOTIA")]
        public Boolean      MinotiaSerialize            { get; set; }


        /// <summary>
        /// MinotiaConfigurationCheck and MinotiaConfigurationCheckTimeout work as a pair. The 15 s
        /// timeout only matters when this flag is true.
        /// </summary>
        [ReadOnly(false), Category("\t\t\tSerialization parameters"), DefaultValue(false), Description(@"Indicates whether the process activates the verification for proper serialization . Use only when the product is really connected to the MINOTIA")]
        public Boolean      MinotiaConfigurationCheck           { get; set; }

        [ReadOnly(false), Category("\t\t\tSerialization parameters"), DefaultValue(15), Description("Timeout in [s] for the configuration check")]
        public Int32        MinotiaConfigurationCheckTimeout        { get; set; }

        /// <summary>
        /// IDToMACCheck and IDToMACFile work as a pair. Check does not require the file name when
        /// the flag is true, so an empty name passes validation.
        /// </summary>
        [ReadOnly(false), Category("\t\t\tSerialization parameters"), DefaultValue(false), Description("Indicates whether the process enforces correspondence between the NIUX and the product model and serial number at production time.  \r\n    It is used to avoid mismatches with previously-loaded serialization data in the cloud. It is used only for NA application")]
        public Boolean      IDToMACCheck            { get; set; }

        [ReadOnly(false), Category("\t\t\tSerialization parameters"), DefaultValue(""), Description("Name of the file that provides serialization data already loaded in the cloud. It is used only for NA application")]
        public String       IDToMACFile                 { get; set; }

        [ReadOnly(false), Category("\t\t\tSerialization parameters"), DefaultValue(false), Description("Indicates whether the process disables the SSH service in the MINOTIA")]
        public Boolean      MinotiaSSHDisable           { get; set; }

        [ReadOnly(false), Category("\t\t\tSerialization parameters"), DefaultValue(0), Description(" Defines the Manufacturing Procedure State.\r\n    The possible values are: \r\n    Production =1,\r\n    Spares = 2.\r\n    External suppliers = 0 \r\n    Incoming Inspection = -1, in order not to change the value specified in the /root/niux/mps file")]
        public Int32        ManufacturingState      { get; set; }

        [ReadOnly(false), Category("\t\t\tSerialization parameters"), DefaultValue(false), Description("Indicates whether the process disables the WiFi interface in the MINOTIA at the end of the process")]
        public Boolean      WiFiDisable             { get; set; }

        [ReadOnly(false), Category("\t\t\tSerialization parameters"), DefaultValue(false), Description(@"Indicates whether the process restarts niux_process_monitor.sh in the MINOTIA at the end of serialization process. It causes the restart of communication between the NIUX and the appliance")]
        public Boolean      RestartProcess          { get; set; }

        /// <summary>
        /// UARTWakeUp and UARTWakeUpCommand work as a pair. The command defaults to empty and is
        /// not validated by Check.
        /// </summary>
        [ReadOnly(false), Category("\t\tWake up message parameters"), DefaultValue(false), Description("Indicates whether the process activates the definition of the Wake Up message string.  \r\n    This string is stored in the “uartwakeupstr” boot loader environment variable")]
        public Boolean      UARTWakeUp              { get; set; }

        [ReadOnly(false), Category("\t\tWake up message parameters"), DefaultValue(""), Description("defines the baud rate, parameters and contents of the wake up command")]
        public String       UARTWakeUpCommand       { get; set; }

        /// <summary>
        /// The three antenna-mode flags each select their own RSSI window and minimum bandwidth
        /// below. For 1x1 antenna 1, those are MinRSSI_1x1A1, MaxRSSI_1x1A1 and MinBandwidth1x1A1.
        /// </summary>
        [ReadOnly(false), Category("\t\tWi-Fi test parameters"), DefaultValue(false), Description("Indicates whether the process activates the test for the 1x1 antenna 1 mode")]
        public Boolean      Check1x1A1              { get; set; }

        [ReadOnly(false), Category("\t\tWi-Fi test parameters"), DefaultValue(false), Description("Indicates whether the process activates the test for the 1x1 antenna 2 mode")]
        public Boolean      Check1x1A2              { get; set; }

        [ReadOnly(false), Category("\t\tWi-Fi test parameters"), DefaultValue(false), Description("Indicates whether the process activates the test for the 2x2 antenna 1+2 mode")]
        public Boolean      Check2x2A12             { get; set; }

        [ReadOnly(false), Category("\t\tWi-Fi test parameters"), DefaultValue(6), Description("defines the wireless channel n. the NIUX device operates on")]
        public Int32        ChannelNumber           { get; set; }

        /// <summary>
        /// Each Min/Max RSSI pair defaults to -80 and -20 dBm, so the Min value is the more
        /// negative number of the pair.
        /// </summary>
        [ReadOnly(false), Category("\t\tWi-Fi test parameters"), DefaultValue(-80), Description("min value in [dBm] of the Received Signal Strength Indicator (RSSI) for the 1x1 antenna 1 mode")]
        public Int32        MinRSSI_1x1A1           { get; set; }

        [ReadOnly(false), Category("\t\tWi-Fi test parameters"), DefaultValue(-80), Description("min value in [dBm] of the Received Signal Strength Indicator (RSSI) for the 1x1 antenna 2 mode")]
        public Int32        MinRSSI_1x1A2           { get; set; }

        [ReadOnly(false), Category("\t\tWi-Fi test parameters"), DefaultValue(-80), Description("min value in [dBm] of the Received Signal Strength Indicator (RSSI) for the 2x2 antenna 1+2 mode")]
        public Int32        MinRSSI_2x2A12          { get; set; }

        [ReadOnly(false), Category("\t\tWi-Fi test parameters"), DefaultValue(-20), Description("min value in [dBm] of the Received Signal Strength Indicator (RSSI) for the 1x1 antenna 1 mode")]
        public Int32        MaxRSSI_1x1A1           { get; set; }

        [ReadOnly(false), Category("\t\tWi-Fi test parameters"), DefaultValue(-20), Description("min value in [dBm] of the Received Signal Strength Indicator (RSSI) for the 1x1 antenna 2 mode")]
        public Int32        MaxRSSI_1x1A2           { get; set; }

        [ReadOnly(false), Category("\t\tWi-Fi test parameters"), DefaultValue(-20), Description("min value in [dBm] of the Received Signal Strength Indicator (RSSI) for the 2x2 antenna 1+2 mode")]
        public Int32        MaxRSSI_2x2A12          { get; set; }
        /// <summary>
        /// ReadOnly(true) only blocks editing in the grid. The constructor still assigns the
        /// default of 5, because it sets read-only properties through reflection.
        /// </summary>
        [ReadOnly(true), Category("\t\tWi-Fi test parameterss"), DefaultValue(5), Description("The number of iperf tests that executed 1 second during throughput tests ")]
        public Int32        IperfMeasurmentNum          { get; set; }
        [ReadOnly(false), Category("\t\tWi-Fi test parameters"), DefaultValue(false), Description("Indicates whether the process enables the throughput test on all selected antenna modes")]
        public Boolean      ThroughputTest          { get; set; }

        /// <summary>
        /// ThroughputTestTCPPort, ThroughputTestDuration and ThroughputTestServerTOutmSec only
        /// matter when ThroughputTest is true. Duration is in seconds, while the server timeout is
        /// in milliseconds.
        /// </summary>
        [ReadOnly(false), Category("\t\tWi-Fi test parameters"), DefaultValue(6000), Description("TCP port number used for the throughput test")]
        public Int32        ThroughputTestTCPPort   { get; set; }

        [ReadOnly(false), Category("\t\tWi-Fi test parameters"), DefaultValue(1), Description("duration in [s] of the throughput test")]
        public Int32        ThroughputTestDuration  { get; set; }

        [ReadOnly(false), Category("\t\tWi-Fi test parameters"), DefaultValue(5000), Description("the wait time [ms] before terminating the attempt to check if TCP port and Iperf tool on server (the wi-fi station) are ready")]
        public Int32        ThroughputTestServerTOutmSec      { get; set; }

        /// <summary>
        /// The default minimum bandwidths are 10, 10 and 20 Mbit/s, so the 2x2 mode has twice the
        /// single-antenna threshold.
        /// </summary>
        [ReadOnly(false), Category("\t\tWi-Fi test parameters"), DefaultValue(10), Description("min throughput bandwidth (in Mbits/second) for the 1x1 antenna 1 mode")]
        public Int32        MinBandwidth1x1A1 { get; set; }

        [ReadOnly(false), Category("\t\tWi-Fi test parameters"), DefaultValue(10), Description("min throughput bandwidth (in Mbits/second) for the 1x1 antenna 2 mode")]
        public Int32        MinBandwidth1x1A2 { get; set; }

        [ReadOnly(false), Category("\t\tWi-Fi test parameters"), DefaultValue(20), Description("min throughput bandwidth (in Mbits/second) for the 2x2 antenna 1+2 mode")]
        public Int32        MinBandwidth2x2A12 { get; set; }

        /// <summary>
        /// One repetition count applies to both the RSSI and the throughput tests, with a default
        /// of 5.
        /// </summary>
        [ReadOnly(false), Category("\t\tWi-Fi test parameters"), DefaultValue(5), Description("Repetition num for RSSI and throughput tests")]
        public Int32        RSSIAndThroughputRepetitionTestNum { get; set; }

        [ReadOnly(false), Category("\tDatabase parameters"), DefaultValue(""), Description("defines the Sytavio Common Identifier Database (CID) code of the factory to be stored in the database table")]
        public String       FactoryCode             { get; set; }

        //LOG parameters
        [ReadOnly(false), Category("Log options"), DefaultValue(false), Description("Indicates whether the process activates the update of the serialization log file")]
        public Boolean      SerializationLog        { get; set; }

        [ReadOnly(false), Category("Log options"), DefaultValue(""), Description("name of the serialization log file")]
        public String       SerializationLogFile    { get; set; }

        /// <summary>
        /// Each log flag pairs with a file name that defaults to empty. Check does not require a
        /// name when a flag is enabled.
        /// </summary>
        [ReadOnly(false), Category("Log options"), DefaultValue(false), Description("Indicates whether the process activates the update of the statistic log file")]
        public Boolean      StatisticLog            { get; set; }

        [ReadOnly(false), Category("Log options"), DefaultValue(""), Description("name of the statistic log file")]
        public String       StatisticLogFile        { get; set; }

        [ReadOnly(false), Category("Log options"), DefaultValue(false), Description("Indicates whether the process activates the update of the wifi log file")]
        public Boolean      WiFiTestLog             { get; set; }

        [ReadOnly(false), Category("Log options"), DefaultValue(""), Description("name of the wifi log file")]
        public String       WiFiTestLogFile         { get; set; }

        //UART test options
        [ReadOnly(false), Category("UART test options"), DefaultValue(false), Description("Indicates whether the process activates the test of the UART interface")]
        public Boolean      UartTest                { get; set; }

        [ReadOnly(false), Category("UART test options"), DefaultValue(1), Description("serial COM port number useed for teh UART test")]
        public Int32        UartCOMPort             { get; set; }

        /// <summary>
        /// The unit is seconds, with a default of 60.
        /// </summary>
        [ReadOnly(false), Category("UART test options"), DefaultValue(60), Description("timeout in [s]")]
        public Int32        UartTimeout             { get; set; }

        /// <summary>
        /// The USB test category also holds CameraSnapshotReqTimeout, which is in seconds with a
        /// default of 100.
        /// </summary>
        [ReadOnly(false), Category("USB test"), DefaultValue(false), Description("Indicates whether the process activates the test of the UART interface")]
        public Boolean      USBTest { get; set; }

        //snapshot
        [ReadOnly(false), Category("USB test"), DefaultValue(100), Description("It is the number of seconds that a snapshot request made with the WebRequest GetResponse method waits for a response")]
        public Int32        CameraSnapshotReqTimeout { get; set; }

        /// <summary>
        /// Assigns each property the value of its DefaultValueAttribute, so a new instance starts
        /// with the same values the grid reports as defaults. A property without the attribute
        /// keeps its CLR default.
        /// </summary>
        public EngineConfiguration()
        {
            // TypeDescriptor is used instead of plain reflection so that each descriptor exposes
            // its attributes and reports IsReadOnly from the ReadOnly attribute.
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(this))
            {
                // Indexing Attributes by type yields null when the property has no DefaultValue.
                // Both branches below test for that.
                DefaultValueAttribute dv = (DefaultValueAttribute)p.Attributes[typeof(DefaultValueAttribute)];
                // IsReadOnly is true for a property marked ReadOnly(true), which today is only
                // IperfMeasurmentNum. That property takes the PropertyInfo branch. Every other
                // property has ReadOnly(false) or no ReadOnly attribute and goes through the
                // descriptor's SetValue.
                if (dv != null && p.IsReadOnly)
                    GetType().GetProperty(p.Name).SetValue(this, dv.Value, null);
                else if (dv != null)
                    p.SetValue(this, dv.Value);
            }
        }

        /// <summary>
        /// Validates cross-field rules in a fixed order and throws FactoryServiceException, with
        /// "Check ecfg" as its second argument, at the first violation. It returns normally when
        /// every rule passes and changes no values. Because it stops at the first failure,
        /// correcting one setting may reveal the next.
        /// </summary>
        public void Check()
        {
            // IsNullOrEmpty treats whitespace as content, so a prefix pattern of a single space
            // passes.
            if (String.IsNullOrEmpty(MinotiaSoftAPPrefix))
                throw new FactoryServiceException("MinotiaSoftAPPrefix (pattern) cannot be empty string", "Check ecfg");
            // For example, MinotiaCheckModuleAnc true with MinotiaModuleAnc empty throws here.
            // With the check false, an empty ANC is allowed.
            if (MinotiaCheckModuleAnc && String.IsNullOrEmpty(MinotiaModuleAnc))
                throw new FactoryServiceException("The check MinotiaModuleANC option requires the definition of the MinotiaModuleANC value to compare", "Check ecfg");
            // Exactly one of the two flags must be set. Read true with Write false passes, and so
            // does the reverse, while true/true and false/false both throw.
            if ((ReadModuleAnc && WriteModuleAnc) ||
                 (!ReadModuleAnc && !WriteModuleAnc))
                throw new FactoryServiceException("Cannot enable or disable both Read and Write ModuleAnc options!" + MinotiaModuleAnc, "Check ecfg");
            // The bounds are inclusive: 0, 1 and 2 pass, while -1 or 3 throw, with the offending
            // value appended to the message.
            if (AdditionalPasswordCounter < 0 || AdditionalPasswordCounter > 2)
                throw new FactoryServiceException("AdditionalPasswordCounter must be between 0 and 2" + AdditionalPasswordCounter, "Check ecfg"); 
        }

        /// <summary>
        /// Builds one name = value line for each public property, reading values only. The result
        /// is plain text suitable for a log.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            // GetProperties without binding flags returns the public instance properties. The
            // runtime does not guarantee their order, so consumers should not depend on the line
            // order.
            foreach (PropertyInfo p in GetType().GetProperties())
            {
                // IsPublic is false for nested types even when they are declared public, so a
                // property whose type is nested inside another class is left out. Top-level public
                // types such as String, Int32 and Boolean pass this test.
                if (p.PropertyType.IsPublic)
                {
                    // An array property must be a String[], since the cast below throws for any
                    // other element type. CertFiles is the only array property.
                    if (p.PropertyType.IsArray)
                    {
                        sb.AppendFormat("{0} = ", p.Name);
                        // A null array skips the loop, leaving the line as "CertFiles = " with
                        // nothing after it.
                        String[] stArray = ((String[])p.GetValue(this, null));
                        if (stArray != null)
                        {
                            // For example, the array {"a.pem","b.pem"} writes "a.pem," and then
                            // "b.pem", giving "CertFiles = a.pem,b.pem" with no trailing comma.
                            for (int i = 0; i < stArray.Length; i++)
                            {
                                // The last element is written without a comma, so the list has a
                                // separator only between elements.
                                if (i == (stArray.Length - 1))
                                    sb.AppendFormat(stArray[i]);
                                else
                                    sb.AppendFormat(stArray[i] + ",");
                            }
                        }
                        // The line is ended even when the array is null or empty, which keeps
                        // exactly one line per property.
                        sb.AppendLine();
                    }

                    else
                    {
                        // AppendFormat formats the boxed value with its own ToString. A null
                        // string prints as empty, and enums print their member name, as in
                        // "KeyPairGenerator = TestStation".
                        sb.AppendFormat("{0} = {1}", p.Name, p.GetValue(this, null));
                        sb.AppendLine();
                    }
                }
            }
            // The returned text ends with a line terminator after the last property.
            return sb.ToString();
        }
    }

}
