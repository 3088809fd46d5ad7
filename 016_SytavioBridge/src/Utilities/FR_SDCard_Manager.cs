/*
 * Makes sure an FRB file is on a FlashRunner SD card, uploading it only when no BINARIES file has
 * the same name, compared case-insensitively. Before an upload it lists every folder to total the
 * space used against a fixed 1 GB capacity. It then deletes the oldest binaries until the space
 * left after the upload reaches 5 percent of capacity. Listings are parsed into lists sorted by
 * file time, which fixes the deletion order, and failures travel as ProtocolResultException until
 * they are returned as a ProtocolResult.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Sytavio.Bridge.Devices.FlashRunner;
using Sytavio.Bridge.Protocols;

namespace Sytavio.Bridge.Utilities
{
    public class FR_SDCard_Manager
    {
        /// <summary>
        /// 1024^3 is 1,073,741,824 bytes, which fits in Int32; all space arithmetic below is done
        /// in int.
        /// </summary>
        private const Int32 Capacity_SDCARD = 1024 * 1024 * 1024; // 1GB
        private FlashRunnerProtocol Protocol;
        /// <summary>
        /// 5 / 100 * 1,073,741,824 gives a target of 53,687,091 free bytes after truncation.
        /// </summary>
        private double RequiredFreeSDCardPercentage = 5;

        /// <summary>
        /// Keyed by file date and time, so iteration runs oldest first; ExtractDetails makes equal
        /// times unique.
        /// </summary>
        private SortedList<DateTime, FileDetails> BinaryFilesInSDCard;
        private SortedList<DateTime, FileDetails> AllFilesInSDCard;

        /// <summary>
        /// Set by CalculateSDCARDFreeSpace, then reduced in FreeSDCardSpace by the size of the file
        /// about to be uploaded.
        /// </summary>
        private int UsedSpace_SDCARD;
        private int FreeSpace_SDCARD;

        private struct FileDetails
        {
            public String Name;
            public Int32 Size;
            public DateTime DateCreated;
        }

        public FR_SDCard_Manager(FlashRunnerProtocol protocol)
        {
            Protocol = protocol;
        }

        private ProtocolResult SendFRBFileToFlashRunner(FRBHeader FRB)
        {
            return Protocol.FR_Wrapper.SendFRBFile(FRB);
        }

        public ProtocolResult SendFRBFileIfNecessary(FRBHeader FRB)
        {
            String ans;
            // Rebuilt on each call so that no file from an earlier listing carries over.
            BinaryFilesInSDCard = new SortedList<DateTime, FileDetails>();

            try
            {
                Protocol.ChangeDirectory(SDCardDirectory.BINARIES);
                ans = Protocol.GetContent();
                ExtractDetails(ans, ref BinaryFilesInSDCard);

                if (!FRBPresentOnSDCard(FRB))
                {
                    // Free space must be computed before FreeSDCardSpace subtracts the FRB size
                    // from it, and room is made before the upload.
                    ThrowIfFailed(CalculateSDCARDFreeSpace(ans));
                    FreeSDCardSpace(FRB);
                    ThrowIfFailed(SendFRBFileToFlashRunner(FRB));
                }

                return ProtocolResult.OK;
            }
            catch (ProtocolResultException e)
            {
                // A failed step is returned as its result instead of propagating.
                return e.Result;
            }
        }

        private bool FRBPresentOnSDCard(FRBHeader frbFile)
        {
            foreach (KeyValuePair<DateTime, FileDetails> pair in BinaryFilesInSDCard)
            {
                if (String.Compare(pair.Value.Name, frbFile.FRB_SRC_FILE_NAME, true) == 0) //Not Case sensitive.
                    return true;
            }

            return false;
        }

        private void FreeSDCardSpace(FRBHeader FRB)
        {
            // Example: with 60,000,000 bytes free and a 10,000,000-byte FRB, 50,000,000 remain,
            // which is below 53,687,091, so 3,687,091 bytes must be freed.
            int FreeSpace_SDCARD_Ideal = (int)(RequiredFreeSDCardPercentage / 100 * Capacity_SDCARD);
            FreeSpace_SDCARD -= FRB.Buffer.Length;
            if (FreeSpace_SDCARD < FreeSpace_SDCARD_Ideal)
            {
                int SpaceToFree = FreeSpace_SDCARD_Ideal - FreeSpace_SDCARD;
                int SpaceFreed = 0;
                // Deletes BINARIES files oldest first and stops once their summed size covers the
                // shortfall; if all of them together are smaller, every one is removed.
                foreach (KeyValuePair<DateTime, FileDetails> pair in BinaryFilesInSDCard)
                {
                    Protocol.RemoveFile(SDCardDirectory.BINARIES, pair.Value.Name);
                    SpaceFreed += pair.Value.Size;
                    if (SpaceFreed >= SpaceToFree)
                        break;
                }
            }
        }

        private ProtocolResult CalculateSDCARDFreeSpace(String ans)
        {
            AllFilesInSDCard = new SortedList<DateTime, FileDetails>();
            // All six SDCardDirectory values are listed, so usage counts every folder and not just
            // binaries.
            var folders = new List<SDCardDirectory>
            {
                SDCardDirectory.NONE,
                SDCardDirectory.ALGOS,
                SDCardDirectory.BINARIES,
                SDCardDirectory.LICENSES,
                SDCardDirectory.LOGS,
                SDCardDirectory.SCRIPTS
            };

            foreach (var folder in folders)
            {
                try
                {
                    Protocol.ChangeDirectory(folder);
                    ans = Protocol.GetContent();
                }
                catch (ProtocolResultException e)
                {
                    // A listing failure ends the count and is returned; the caller turns it into
                    // an exception through ThrowIfFailed.
                    return e.Result;
                }

                // Every folder's files go into one list, and duplicate times are shifted rather
                // than dropped.
                ExtractDetails(ans, ref AllFilesInSDCard);
            }

            UsedSpace_SDCARD = 0;
            foreach (KeyValuePair<DateTime, FileDetails> pair in AllFilesInSDCard)
            {
                UsedSpace_SDCARD += pair.Value.Size;
            }

            // Example: 200,000,000 bytes in use leaves 873,741,824 free.
            FreeSpace_SDCARD = Capacity_SDCARD - UsedSpace_SDCARD;

            return ProtocolResult.OK;
        }

        private void ExtractDetails(String ans, ref SortedList<DateTime,FileDetails> list)
        {
            // The answer is split on carriage returns, and only lines matching the pattern yield a
            // file entry.
            String[] ansLines = Regex.Split(ans, "\r");
            // Captures a name with a three-character extension (the . matches any character), a
            // decimal size, a date in nn/nn/nnnn form and, after two spaces, an hh:mm:ss time.
            String r = @"(\w+.\w{3})\s+(\d+)\s(\d\d/\d\d/\d\d\d\d)\s{2}(\d\d:\d\d:\d\d)";

            for (int i = 0; i < ansLines.Length; i++)
            {
                Regex rx = new Regex(r);
                Match m = rx.Match(ansLines[i]);

                if (m.Success)
                {
                    FileDetails fd = new FileDetails();
                    fd.Name = m.Groups[1].ToString();
                    fd.Size = Convert.ToInt32(m.Groups[2].ToString());
                    fd.DateCreated = ConvertStringToDateTime(m.Groups[3].ToString() + " " + m.Groups[4].ToString());

                    // Equal timestamps would clash as keys, so each later file moves forward 1 ms
                    // until its key is free; three equal times become t, t+1 ms and t+2 ms.
                    while (list.ContainsKey(fd.DateCreated))
                        fd.DateCreated = fd.DateCreated.AddMilliseconds(1d);

                    list.Add(fd.DateCreated, fd);
                }
            }
        }

        private DateTime ConvertStringToDateTime(String date)
        {
            // The en-US culture reads the date month first; a value Parse cannot accept throws
            // FormatException, which the ProtocolResultException handlers do not catch.
            IFormatProvider culture = new CultureInfo("en-US", true);
            DateTime ret;
            ret = DateTime.Parse(date, culture, System.Globalization.DateTimeStyles.NoCurrentDateDefault);
            return ret;
        }

        private void ThrowIfFailed(ProtocolResult protocolResult)
        {
            // Turning a non-OK result into an exception lets SendFRBFileIfNecessary stop its
            // sequence at the first failure and return that result.
            if (protocolResult != ProtocolResult.OK)
                throw new ProtocolResultException(protocolResult);
        }
    }
}
