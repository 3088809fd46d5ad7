using System;
using Sytavio.MIT.Interfaces;
using System.Collections;
using System.Linq;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.Arguments
{
    /// <summary>
    /// Command-line argument-file reader implementation. Although this component does not restrict of any particular
    /// structure for the arguments stored in the file, it will determine the arrengement of the arguments, i.e.
    /// the number of elements in the output array and their order.
    /// </summary>
    internal class ArgumentsFileReader : IArgumentsFileReader
    {
        /// <summary>
        /// Receives the path of the file containing the arguments (one argument per line) and returns an array of 
        /// strings containing those arguments with no unnecessary spaces as individual array elements.
        /// </summary>
        /// <param name="args_file_path">The path of the file containing the arguments</param>
        /// <returns>An array containing command-line arguments as unitary strings</returns>
        public string[] Read(string args_file_path)
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();

            // Read all lines one by one trimming them and adding them to an array list
            using (System.IO.StreamReader file = new System.IO.StreamReader(args_file_path))
            {
                string line = null;
                // Each line becomes one argument, blank lines included as empty strings, and order
                // is kept.
                while ((line = file.ReadLine()) != null)
                    list.Add(line.Trim());
            }

            return list.ToArray(typeof(string)) as string[];
        }
    }
}
