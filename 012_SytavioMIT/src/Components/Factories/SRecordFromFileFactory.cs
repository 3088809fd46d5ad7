/*
 * Loads an S-record file by parsing its whole text three ways: as bank 0, as bank 1 and without a
 * bank. It returns the first parse that reports READ_DATA_OK, tagged with the file name and raw
 * text. It throws ObjectFactoryException when the file is absent or all three parses fail.
 */
using System.IO;

namespace Sytavio.MIT.Components.Factories
{
    using SRecord = global::Sytavio.RENBETIX.SRec.ISRecord;
    using Sytavio.MIT.Interfaces;
    using Sytavio.SRecord;
    using Sytavio.RENBETIX.SRec;

    internal class SRecordFromFileFactory : ISRecordFromFileFactory
    {
        /// <summary>
        /// Load the specified file;
        /// Try to load it at the bank0, if it fails try at the bank1 and if it still fails, just load it;
        /// If every single load fails, it fails! Otherwise, return the reference;
        /// </summary>
        /// <param name="path">Path to S-Record file</param>
        /// <returns></returns>
        public SRecord Instantiate (string path)
        {
            // The single-argument overload always builds SimpleSRecord objects.
            return Instantiate(path, false);
        }


        public SRecord Instantiate (string path, bool useNewImplementation)
        {
            // A missing file skips straight to the exception at the end of the method.
            if (File.Exists(path))
            {
                string s_record_content = File.ReadAllText(path);
                SRecord bank0 = null;
                SRecord bank1 = null;
                SRecord normal = null;
                // The two branches differ only in where the record objects come from, the shared
                // factory or new SimpleSRecord instances; loading and selection below are the
                // same.
                if (useNewImplementation)
                {
                    ISRecordFactory fac = Factories.SRecordFactory;
                    bank0 = fac.Instantiate();
                    bank1 = fac.Instantiate();
                    normal = fac.Instantiate();
                }
                else
                {
                    bank0 = new SimpleSRecord();
                    bank1 = new SimpleSRecord();
                    normal = new SimpleSRecord();
                }
                // All three loads run every time, even when bank 0 succeeds, so each one needs its
                // own record object.
                global::Sytavio.RENBETIX.Motorola.ReturnCodes ret_bank0 = bank0.LoadData(s_record_content, global::Sytavio.RENBETIX.Motorola.BankInfo.BANK_0);
                global::Sytavio.RENBETIX.Motorola.ReturnCodes ret_bank1 = bank1.LoadData(s_record_content, global::Sytavio.RENBETIX.Motorola.BankInfo.BANK_1);
                global::Sytavio.RENBETIX.Motorola.ReturnCodes ret_normal = normal.LoadData(s_record_content);

                SRecord ref_to_return = null;

                // Preference order is bank 0, then bank 1, then unbanked, so a file that parses in
                // both banks is returned as bank 0.
                if (ret_bank0 == global::Sytavio.RENBETIX.Motorola.ReturnCodes.READ_DATA_OK)
                    ref_to_return = bank0;
                else if (ret_bank1 == global::Sytavio.RENBETIX.Motorola.ReturnCodes.READ_DATA_OK)
                    ref_to_return = bank1;
                else if (ret_normal == global::Sytavio.RENBETIX.Motorola.ReturnCodes.READ_DATA_OK)
                    ref_to_return = normal;

                if (ref_to_return != null)
                {
                    //Salvar o nome original do arquivo;
                    ref_to_return.OriginalFileName = Path.GetFileName(path);
                    // The raw text is kept alongside the parsed data. OriginalFileName holds only
                    // the name part, so fw/app.s19 gives app.s19.
                    ref_to_return.OriginalContent = s_record_content;
                    return ref_to_return;
                }
                else
                {
                    // The message lists all three return codes so the error from each parse mode
                    // can be seen.
                    throw new ObjectFactoryException(string.Format("Loading the s-record located at {0} returned the error {1} when loading BANK0, {2} when loading BANK1 and {3} whene loading without specifying bank. Please, check correctness of this file!", path, ret_bank0, ret_bank1, ret_normal));
                }
            }

            throw new ObjectFactoryException(string.Format("Impossible to instantiate the s-record located at {0}. Check its path!", path));
        }
    }
}
