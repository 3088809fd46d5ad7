/*
 * Merges arguments given directly with arguments read from a file named by one of them. Merge
 * copies every given argument into a case-insensitive table. If the file argument name is present,
 * the file's lines become the base argument set and that entry is dropped from the table;
 * otherwise the base set starts empty. Every remaining given argument is then written over the
 * base set, so a direct argument overrides a file argument with the same name.
 */
using System.Collections;
using System.Collections.Specialized;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.Arguments
{
    internal class ArgumentsMerger : IArgumentsMerger
    {
        private IArgumentsFileReader reader;
        private IArgumentsFactory factory;
        private string input_file_argname;

        public ArgumentsMerger(IArgumentsFileReader reader, IArgumentsFactory factory)
        {
            this.reader = reader;
            this.factory = factory;
        }

        #region IArgumentsMerger Members

        public IArguments Merge(IArguments args, string inputFileArgname)
        {
            input_file_argname = inputFileArgname;

            Hashtable table = CollectionsUtil.CreateCaseInsensitiveHashtable();

            foreach (string key in args.Names)
            {
                table[key] = args[key];
            }

            IArguments final_args = null;
            {
                if (table.ContainsKey(inputFileArgname))
                {
                    string[] lines_from_file_args = reader.Read(args[inputFileArgname]);
                    final_args = factory.Instantiate(lines_from_file_args);

                    table.Remove(inputFileArgname);
                }
                else
                {
                    final_args = factory.Instantiate(new string[] {});
                }

                foreach (DictionaryEntry entry in table)
                {
                    final_args[entry.Key as string] = table[entry.Key] as string;
                }

                return final_args;
            }
        }

        #endregion
    }
}
