/*
 * Sorts a set of board programming files into firmware and parameter roles for one product line.
 * Execute picks the strategy for that line, flattens nested additional contents into one flat
 * list, checks memory type and file count, then passes the list to the line's recognition
 * function, which fills a RecognitionReport. Strategies are built once in the constructor, and
 * most failures go through SetException, which adds the line's general message. Food Preservation
 * asks the firmware retriever which file it knows, Dish Care goes by file extension, and Fabric
 * Care matches a token at the end of the module or file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.Bridge.Interfaces;
using System.IO;

namespace Sytavio.Bridge.Services
{
    internal class SRecordFileRecognizer : ISRecordFileRecognizer
    {
        /// <summary>
        /// Holds, for one product line, the exact number of flattened files expected, the text
        /// added to every error for that line, and the function that assigns the files to report
        /// roles.
        /// </summary>
        class RecognitionStrategy
        {
            public uint NumberOfFiles { get; set; }
            public string GeneralMessage { get; set; }
            public Func<ContentAndType[], RecognitionReport> RecognitionFunction { get; set; }
        }

        public SRecordFileRecognizer(IFirmwareCodeRetriever retriever)
        {
            // Strategies must be filled before Execute or SetException run, since both index into
            // it.
            InitializeStrategies();
            Retriever = retriever;
        }

        Dictionary<ProductLine, RecognitionStrategy> Strategies { get; set; }
        IFirmwareCodeRetriever Retriever { get; set; }

        public RecognitionReport Execute(ProductLine line, params ContentAndType[] contents)
        {
            if (!Strategies.ContainsKey(line))
            {
                throw new MITException("Currently, the system is not able to recognize files for product line " + line);
            }

            // The count check below uses the flattened list, so one item carrying two additional
            // contents counts as three files.
            var cons = FlattenAdditionalContents(contents);

            if (cons.Length == 0)
            {
                throw SetException(line, "Cannot recognize the files if not even a single file is provided");
            }

            // A single content with any memory type other than FlashInternal rejects the whole
            // set.
            if (cons.Any(c => c.MemType != MemoryType.FlashInternal))
            {
                throw SetException(line, "Files for memory type FlashExternal were provided but they are not supported");
            }

            // The count must match exactly; for example, two files for Dish Care fail here, before
            // any recognition runs.
            if (cons.Length != Strategies[line].NumberOfFiles)
            {
                throw SetException(line, "A wrong number of files was provided");
            }

            return Strategies[line].RecognitionFunction(cons);
        }

        void InitializeStrategies()
        {
            var strategies = new Dictionary<ProductLine, RecognitionStrategy>()
            {
                { 
                    ProductLine.FoodPreservation, 
                    new RecognitionStrategy() 
                    { 
                        NumberOfFiles = 2, 
                        GeneralMessage = "exactly 2 files (firmware and storage) have to be provided when programming boards for Food Preservation.",
                        RecognitionFunction = (c) => RecognizeFoodPreservationFiles(c)
                    }
                },
                { 
                    ProductLine.FabricCare, 
                    new RecognitionStrategy() 
                    {
                        NumberOfFiles = 3, 
                        GeneralMessage = "exactly 3 files (firmware, CCF and MCF) have to be provided when programming boards for Fabric Care; if they are not production files you should at least change the file extension to \".ccf\" and \".mcf\" for CCF and MCF files, respectively.",
                        RecognitionFunction = (c) => RecognizeFabricCareFiles(c)
                    }
                },
                { 
                    ProductLine.DishCare, 
                    new RecognitionStrategy() 
                    {
                        NumberOfFiles = 3, 
                        GeneralMessage = "exactly 3 files (firmware, CCF and MCF) have to be provided when programming boards for Dish Care; CCF and MCF filesmust have file extension \".ccf\" and \".mcf\", respectively.", 
                        RecognitionFunction = (c) => RecognizeDishCareFiles(c)
                    }
                }
            };

            Strategies = strategies;
        }

        private RecognitionReport RecognizeDishCareFiles(ContentAndType[] contentAndTypes)
        {
            // Path.GetExtension turns "board.ccf" into ".ccf", and the upper-case comparison lets
            // ".Ccf" match too. These queries are lazy and run again on each Any, Contains and
            // First below.
            var ccfList = contentAndTypes.Select(c => new { c, ext = Path.GetExtension(c.Contents.OriginalFileName) }).Where(a => a.ext != null && a.ext.ToUpperInvariant() == ".CCF").Select(a => a.c);
            var mcfList = contentAndTypes.Select(c => new { c, ext = Path.GetExtension(c.Contents.OriginalFileName) }).Where(a => a.ext != null && a.ext.ToUpperInvariant() == ".MCF").Select(a => a.c);
            // Firmware is whatever is neither CCF nor MCF. With a.ccf, b.ccf and c.mcf, this list
            // is empty and the firmware check below throws.
            var firmwareList = contentAndTypes.Where(s => !ccfList.Contains(s) && !mcfList.Contains(s));

            if (!ccfList.Any())
            {
                throw SetException(ProductLine.DishCare, "Cannot find CCF file on the base of the file extension");
            }

            if (!mcfList.Any())
            {
                throw SetException(ProductLine.DishCare, "Cannot find MCF file on the base of the file extension");
            }

            if (!firmwareList.Any())
            {
                throw SetException(ProductLine.DishCare, "Cannot firmware firmware file because, probably, you have inserted a MCF or CCF file in place of the firmware");
            }

            // When a role has several candidates, First takes the earliest one in flattened input
            // order.
            return new RecognitionReport()
            {
                Firmware = firmwareList.First().Contents,
                BaseModelParameters = ccfList.First().Contents,
                PncParameters = mcfList.First().Contents
            };
        }

        /// <summary>
        /// Walks depth-first: each item is cloned with AdditionalContents cleared, then its own
        /// nested items follow it, so [A{B{C}}, D] becomes [A, B, C, D]. Only the clone is cleared,
        /// and c's AdditionalContents is still read for the recursion.
        /// </summary>
        ContentAndType[] FlattenAdditionalContents(ContentAndType[] contents)
        {
            var contentAndTypes = new List<ContentAndType>();

            foreach (var c in contents)
            {
                var cont = c.Clone();
                cont.AdditionalContents = null;
                contentAndTypes.Add(cont);

                if (c.AdditionalContents != null)
                {
                    contentAndTypes.AddRange(FlattenAdditionalContents(c.AdditionalContents));
                }
            }

            return contentAndTypes.ToArray();
        }

        private RecognitionReport RecognizeFabricCareFiles(ContentAndType[] contents)
        {
            var ccfList = InferFileTypeFollowingFabricCareConventions(contents, "CCF");
            var mcfList = InferFileTypeFollowingFabricCareConventions(contents, "MCF");
            // CCF and MCF each match exactly one file, because the helper throws otherwise; the
            // rest of the three files is taken as firmware.
            var firmwareList = contents.Where(s => !ccfList.Contains(s) && !mcfList.Contains(s));

            return new RecognitionReport()
            {
                Firmware = firmwareList.First().Contents,
                BaseModelParameters = ccfList.First().Contents,
                PncParameters = mcfList.First().Contents
            };
        }

        IEnumerable<ContentAndType> InferFileTypeFollowingFabricCareConventions(IEnumerable<ContentAndType> contents, string token)
        {
            // EndsWith with ignoreCase true and a null culture compares without case using the
            // current culture. A file matches when either its first module or its file name ends
            // with the token, so "setup.ccf" matches "CCF".
            var list = contents.Where(c => c.Contents.FirstModule.EndsWith(token, true, null) || c.Contents.OriginalFileName.EndsWith(token, true, null));

            // Exactly one match is accepted; zero and several matches each throw their own error.
            switch (list.Count())
            {
                case 1:
                    return list;
                case 0:
                    throw SetException(ProductLine.FabricCare, string.Format("No {0} file was provided", token));
                default:
                    throw SetException(ProductLine.FabricCare, string.Format("Too many {0} files were provided", token));
            }
        }

        private RecognitionReport RecognizeFoodPreservationFiles(ContentAndType[] contents)
        {
            // A file counts as firmware when the retriever returns non-null for it. The Select is
            // lazy, so each Count and First below calls the retriever again for each file.
            var matches = contents.Select(c => new { match = Retriever.Execute(ProductLine.FoodPreservation, c.Contents) != null, c});
            
            if (matches.Count(m => m.match) > 1)
            {
                throw SetException(ProductLine.FoodPreservation, "More than 1 firmware was provided ");
            }

            if (matches.Count(m => m.match) == 0)
            {
                throw SetException(ProductLine.FoodPreservation, "No firmware was provided ");
            }

            // With exactly two files and one match, the other file is the storage file and goes
            // into PncParameters, while BaseModelParameters stays null.
            return new RecognitionReport()
            {
                Firmware = matches.First(m => m.match).c.Contents,
                BaseModelParameters = null,
                PncParameters = matches.First(m => !m.match).c.Contents
            };
        }

        MITException SetException(ProductLine productLine, string reason)
        {
            // Joins the reason and the line's general message with " - ". Throws for a product
            // line that has no strategy, because it indexes Strategies directly.
            return new MITException(reason + " - " + Strategies[productLine].GeneralMessage);
        }
    }
}
