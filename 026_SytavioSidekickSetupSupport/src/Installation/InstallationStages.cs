/*
 * Holds the fixed step lists for each installation stage: prerequisites, SQL Server Express,
 * LocalDB with its prerequisites, and the SidekickPC package in a full-server and a LocalDB
 * variant. Each step names a command relative to the package folder and its command-line options.
 * Where needed it also gives an operating-system filter, the exit codes that count as success, and
 * a package path. The lists are public static mutable fields shared by all readers.
 */
using System.Collections.Generic;

namespace Sytavio.SidekickSetupSupport.Installation
{
	static class InstallationStages
	{
       /// <summary>
       /// A single MSI step with the reduced-UI option /qr and no operating-system filter;
       /// PackageRelativePath repeats the command path.
       /// </summary>
       public static List<InstallationStep> SidekickRequirements = new List<InstallationStep> { 
            new InstallationStep{
                Title = "Microsoft WSE", 
                Command = @"Microsoft.WSE\Microsoft WSE 3.0 Runtime.msi",
                Options = "/qr",
                PackageRelativePath = @"Microsoft.WSE\Microsoft WSE 3.0 Runtime.msi"
            },
        };

		/// <summary>
		/// The four Windows Installer 4.5 entries differ only in OperatingSystem and package, and
		/// are written in the same form as the example name in ArgumentsChecker's error. Exit code
		/// 3010 is the Windows code for success with a restart required. The native client
		/// uninstall also accepts 1605, the msiexec code for a product that is not installed, so an
		/// absent package does not count as failure.
		/// </summary>
		public static List<InstallationStep> SqlServerRequirements = new List<InstallationStep> { 
            new InstallationStep { 
                Title = "Microsoft Windows Installer 4.5", 
                OperatingSystem = "Windows XP 32 bit",
                Command = "Microsoft.WindowsInstaller\\WindowsXP-KB942288-v3-x86.exe", 
                Options = "/passive /norestart",
                SuccessErrorCodes = new int[]{ 0, 1, 3010 }
            },
			
			new InstallationStep { 
                Title = "Microsoft Windows Installer 4.5", 
                OperatingSystem = "Windows Vista 32 bit",
                Command = "Microsoft.WindowsInstaller\\Windows6.0-KB942288-v2-x86.msu", 
                Options = "/quiet /norestart",
                SuccessErrorCodes = new int[]{ 0, 1, 3010 }
            },

            // 64 BIT
            
            new InstallationStep { 
                OperatingSystem = "Windows XP 64 bit", 
                Title = "Microsoft Windows Installer 4.5", 
                Command = "Microsoft.WindowsInstaller\\WindowsServer2003-KB942288-v4-x64.exe",
                Options = "/passive /norestart",
                SuccessErrorCodes = new int[]{ 0, 1, 3010 }
            },
			
			new InstallationStep { 
                Title = "Microsoft Windows Installer 4.5", 
                OperatingSystem = "Windows Vista 64 bit", 
                Command = "Microsoft.WindowsInstaller\\Windows6.0-KB942288-v2-x64.msu",
                Options = "/quiet /norestart",
                SuccessErrorCodes = new int[]{ 0, 1, 3010 }
            },

            new InstallationStep { 
                Title = "Microsoft SQLServer Native Client - Uninstall", 
                Command = "msiexec",
                Options = "/x sqlncli.msi /passive",
                SuccessErrorCodes = new int[] { 0, 1605 },
                PackageRelativePath = "sqlncli.msi"
            },
		};

        /// <summary>
        /// The configuration file is given through a %ROOT% token inside quotes instead of a fixed
        /// path, and no SuccessErrorCodes are listed.
        /// </summary>
        public static List<InstallationStep> SqlServer = new List<InstallationStep>{
            new InstallationStep { 
                Title = "Microsoft SQLServer",
                Command = "Microsoft.SQLExpress\\2008.R2.SP2\\SQLEXPR_x86_ENU.exe",
                Options = @"/CONFIGURATIONFILE=""%ROOT%\Microsoft.SQLExpress\2008.R2.SP2\SQLSetupPar.ini"""
            }
        };

        /// <summary>
        /// Only the Vista-family Windows Installer entries appear here; there are no XP entries and
        /// no native client uninstall.
        /// </summary>
        public static List<InstallationStep> SqlServerLocalDBRequirements = new List<InstallationStep>{

            new InstallationStep { 
                Title = "Microsoft Windows Installer 4.5", 
                OperatingSystem = "Windows Vista 32 bit",
                Command = "Microsoft.WindowsInstaller\\Windows6.0-KB942288-v2-x86.msu", 
                Options = "/quiet /norestart",
                SuccessErrorCodes = new int[]{ 0, 1, 3010 }
            },

            // 64 BIT

            new InstallationStep { 
                Title = "Microsoft Windows Installer 4.5", 
                OperatingSystem = "Windows Vista 64 bit", 
                Command = "Microsoft.WindowsInstaller\\Windows6.0-KB942288-v2-x64.msu",
                Options = "/quiet /norestart",
                SuccessErrorCodes = new int[]{ 0, 1, 3010 }
            }
        };

        /// <summary>
        /// OperatingSystem holds only the bitness, "64 bit" or "32 bit", not a full system name;
        /// both titles end with a space.
        /// </summary>
        public static List<InstallationStep> SqlServerLocalDB = new List<InstallationStep>
        {
             new InstallationStep { 
                Title = "Microsoft SQLServer LocalDB 2014 ",
                Command = "Microsoft.SQLExpress\\2014.LocalDB\\64bit\\SqlLocalDB.msi",
                OperatingSystem = "64 bit",
                Options = @"/qr IACCEPTSQLLOCALDBLICENSETERMS=YES",
                PackageRelativePath = @"Microsoft.SQLExpress\2014.LocalDB\64bit\SqlLocalDB.msi"
            },
            new InstallationStep { 
                Title = "Microsoft SQLServer LocalDB 2014 ",
                Command = "Microsoft.SQLExpress\\2014.LocalDB\\32bit\\SqlLocalDB.msi",
                OperatingSystem = "32 bit", 
                Options = @"/qr IACCEPTSQLLOCALDBLICENSETERMS=YES",
                PackageRelativePath = @"Microsoft.SQLExpress\2014.LocalDB\32bit\SqlLocalDB.msi"
            }  
        };

        /// <summary>
        /// The command starts with ..\, one folder above the package root, and TARGETDIR is
        /// unquoted.
        /// </summary>
        public static List<InstallationStep> Sidekick = new List<InstallationStep>{
            new InstallationStep{
                Title = "SidekickPC",
                Command = @"..\SidekickPCSetup.msi",
                Options = @"/qr TARGETDIR=C:\Sytavio\SidekickPC"
            }
        };

        /// <summary>
        /// Same package as Sidekick, plus DATASOURCE pointing at the (localdb)\MSSQLLOCALDB
        /// instance; TARGETDIR is quoted here.
        /// </summary>
        public static List<InstallationStep> Sidekick4LocalDB = new List<InstallationStep> 
        { 
            new InstallationStep { Title = "SidekickPC", 
                                   Command = @"..\SidekickPCSetup.msi",
                                   Options = @"/qr TARGETDIR=""C:\Sytavio\SidekickPC"" DATASOURCE=""(localdb)\MSSQLLOCALDB""" } 
        };
	}
}
