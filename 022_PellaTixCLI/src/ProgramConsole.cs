/*
 * Console output for the CLI: plain message lines, and the usage text that Main prints when
 * argument parsing fails.
 */
using System;

namespace PellaTix.CLI
{
    class ProgramConsole
    {
        internal static void WriteLine(string message)
        {
            Console.WriteLine(message);
        }

        internal static void WriteProgramHelp()
        {
            // A verbatim string, so its line breaks and leading spaces print exactly as written;
            // its result section matches ProgramResult, 1 for success and 0 for error.
            string help = @"
        PellaTix.CLI -ecfgfile=<path of ecfg file> (with extension)
                               -macaddress=<NIUX MAC address, six groups of two hex digits separated by (-) or (:) or without separator>
        	                     -com=<serial COM port number useed for the UART test>
        								       -hwanc=<hardware version (variant) of the MINOTIA X (with revision)>
                               [-pnc=<Product Number Code>]
                               [-elc=<Engineering Level Code >]
                               [-sn=<Serial Number>]
        
        
        [Examples for Supplier NIUX v >= 4.00]
        PellaTix.CLI -ecfgfile=tstCfg.SUPPLIER.ecfg -macaddress=784561924ba6 -hwanc=A03418402B -com=18

        [Results]
        A successfully performed sequence allows application to return value 1;
        A value of 0 indicates that errors occurred during the execution.";


            // Goes through WriteLine, so help and messages share one output path.
            WriteLine(help);
        }
    }
}
