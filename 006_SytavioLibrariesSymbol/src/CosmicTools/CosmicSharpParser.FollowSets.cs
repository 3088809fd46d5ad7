/*
 * Fills the static BitSet fields of CosmicSharpParser's nested Follow class. Each field is named
 * after a token or rule, then "_in_", then the rule it sits in, then a number. Each BitSet is
 * built from an array of 64-bit words, in which bit n of word k marks token type 64·k+n. These are
 * sets of token types of the kind Antlr.Runtime recognizers take as a follow argument when
 * matching and recovering from errors. All assignments happen in one static constructor, so every
 * parser instance shares the same set objects.
 */
namespace Sytavio.Libraries.Symbol.CosmicTools
{
    using Antlr.Runtime;
public partial class CosmicSharpParser
{
    private static partial class Follow {
        /// <summary>
        /// The language runs this constructor once, before the first access to any static member of
        /// Follow. Every set therefore exists before a parsing method can read one. Each assignment
        /// builds its own array and BitSet and reads no other field, so the order of these lines
        /// does not matter.
        /// </summary>
        static Follow() {
            // A two-word array covers token types 0–127, and a one-word array only 0–63. Word 1 is
            // passed only where one of the set's token types is 64 or higher.
            _stat_in_prog560 = new BitSet(new ulong[]{0x208C420050802872UL,0x000000000000A985UL});
            // Each alternative of stat ends with an entry holding this same single-bit value, as
            // do the closing entries of most other rules below.
            _NEWLINE_in_stat608 = new BitSet(new ulong[]{0x0000000000000002UL});
            _NOGLOBALS_in_stat629 = new BitSet(new ulong[]{0x0004000000000000UL});
            _NEWLINE_in_stat631 = new BitSet(new ulong[]{0x0000000000000002UL});
            // The var run here and the structunion run that starts four lines below hold identical
            // values entry for entry. A set depends on the elements that follow it, not on the
            // rule that came before.
            _var_in_stat653 = new BitSet(new ulong[]{0x0000000000000400UL});
            _AT_in_stat655 = new BitSet(new ulong[]{0x0000004000000000UL});
            _HEXVAL_in_stat657 = new BitSet(new ulong[]{0x0004000000000000UL});
            _NEWLINE_in_stat659 = new BitSet(new ulong[]{0x0000000000000002UL});
            _structunion_in_stat693 = new BitSet(new ulong[]{0x0000000000000400UL});
            _AT_in_stat695 = new BitSet(new ulong[]{0x0000004000000000UL});
            _HEXVAL_in_stat697 = new BitSet(new ulong[]{0x0004000000000000UL});
            _NEWLINE_in_stat699 = new BitSet(new ulong[]{0x0000000000000002UL});
            _function_in_stat733 = new BitSet(new ulong[]{0x0000000000000002UL});
            _FILENAME_in_stat761 = new BitSet(new ulong[]{0x0004000000000000UL});
            _NEWLINE_in_stat763 = new BitSet(new ulong[]{0x0000000000000002UL});
            // The funcheader and funcbody entries differ in a few bits of word 0, so sets for
            // neighbouring rule calls are not interchangeable.
            _funcheader_in_function803 = new BitSet(new ulong[]{0x2081420040802870UL,0x000000000000A985UL});
            _funcbody_in_function805 = new BitSet(new ulong[]{0x2085460040802870UL,0x000000000000A985UL});
            _NEWLINE_in_function809 = new BitSet(new ulong[]{0x0000000000000002UL});
            _LASTNEWLINE_in_function811 = new BitSet(new ulong[]{0x0000000000000002UL});
            _var_in_funcheader853 = new BitSet(new ulong[]{0x8000000000000000UL});
            _SETOFPAREN_in_funcheader855 = new BitSet(new ulong[]{0x0000100000000000UL});
            _LINES_in_funcheader857 = new BitSet(new ulong[]{0x0000000000400000UL});
            // Word 0 is all zero here, yet it must still be passed so that the nonzero value lands
            // in word 1. The trailing number separates this DIGITS entry from the one two lines
            // down, which holds a different set.
            _DIGITS_in_funcheader861 = new BitSet(new ulong[]{0x0000000000000000UL,0x0000000000000400UL});
            _TO_in_funcheader863 = new BitSet(new ulong[]{0x0000000000400000UL});
            _DIGITS_in_funcheader867 = new BitSet(new ulong[]{0x0000000000000400UL});
            _AT_in_funcheader869 = new BitSet(new ulong[]{0x0000004000000000UL});
            _HEXVAL_in_funcheader873 = new BitSet(new ulong[]{0x0000008000000000UL});
            _HYPHENMINUS_in_funcheader875 = new BitSet(new ulong[]{0x0000004000000000UL});
            _HEXVAL_in_funcheader879 = new BitSet(new ulong[]{0x0004000000000000UL});
            _NEWLINE_in_funcheader881 = new BitSet(new ulong[]{0x0000000000000002UL});
            _NOLOCALS_in_funcbody958 = new BitSet(new ulong[]{0x0004000000000000UL});
            _NEWLINE_in_funcbody960 = new BitSet(new ulong[]{0x0000000000000002UL});
            _var_in_funcbody1003 = new BitSet(new ulong[]{0x0000000000000400UL});
            // The AT entries of funcbody's var and structunion alternatives carry the same
            // two-word value. Each opens the same choice of what may follow the AT.
            _AT_in_funcbody1005 = new BitSet(new ulong[]{0x200000C000400000UL,0x0000000000001000UL});
            _HYPHENMINUS_in_funcbody1011 = new BitSet(new ulong[]{0x0000000000400000UL});
            _DIGITS_in_funcbody1015 = new BitSet(new ulong[]{0x0000000100000000UL});
            _FROM_in_funcbody1017 = new BitSet(new ulong[]{0x0000000080000000UL});
            _FRAME_in_funcbody1019 = new BitSet(new ulong[]{0x0200000000000000UL});
            // This POINTER entry differs from the one in the structunion alternative further down
            // by one bit. Entries with the same token name in similar-looking runs can't be
            // assumed equal.
            _POINTER_in_funcbody1021 = new BitSet(new ulong[]{0x0005000000000000UL});
            // Only word 1 is nonzero, the same pattern as the TO entries of funcheader.
            _MOVED_in_funcbody1024 = new BitSet(new ulong[]{0x0000000000000000UL,0x0000000000000400UL});
            _TO_in_funcbody1026 = new BitSet(new ulong[]{0x2000000000000000UL,0x0000000000001000UL});
            _register_in_funcbody1028 = new BitSet(new ulong[]{0x0004000000000000UL});
            _HEXVAL_in_funcbody1059 = new BitSet(new ulong[]{0x0004000000000000UL});
            _register_in_funcbody1077 = new BitSet(new ulong[]{0x0004000000000000UL});
            _NEWLINE_in_funcbody1091 = new BitSet(new ulong[]{0x0000000000000002UL});
            _structunion_in_funcbody1128 = new BitSet(new ulong[]{0x0000000000000400UL});
            _AT_in_funcbody1130 = new BitSet(new ulong[]{0x200000C000400000UL,0x0000000000001000UL});
            _HYPHENMINUS_in_funcbody1136 = new BitSet(new ulong[]{0x0000000000400000UL});
            _DIGITS_in_funcbody1140 = new BitSet(new ulong[]{0x0000000100000000UL});
            _FROM_in_funcbody1142 = new BitSet(new ulong[]{0x0000000080000000UL});
            _FRAME_in_funcbody1144 = new BitSet(new ulong[]{0x0200000000000000UL});
            _POINTER_in_funcbody1146 = new BitSet(new ulong[]{0x0004000000000000UL});
            _HEXVAL_in_funcbody1168 = new BitSet(new ulong[]{0x0004000000000000UL});
            _register_in_funcbody1186 = new BitSet(new ulong[]{0x0004000000000000UL});
            _NEWLINE_in_funcbody1200 = new BitSet(new ulong[]{0x0000000000000002UL});
            // The register entries separate the REGX that closes an alternative, holding the
            // single-bit closing value, from the REGX followed by COLON, which holds a different
            // set. The trailing number keeps the two apart.
            _REGISTER_in_register1236 = new BitSet(new ulong[]{0x5000000000000000UL});
            _REGA_in_register1241 = new BitSet(new ulong[]{0x0000000000000002UL});
            _REGX_in_register1245 = new BitSet(new ulong[]{0x0000000000000002UL});
            _REGX_in_register1249 = new BitSet(new ulong[]{0x0000000000040000UL});
            _COLON_in_register1251 = new BitSet(new ulong[]{0x1000000000000000UL});
            _REGA_in_register1255 = new BitSet(new ulong[]{0x0000000000000002UL});
            _UNKNOWN_in_register1262 = new BitSet(new ulong[]{0x2000000000000000UL});
            _REGISTER_in_register1264 = new BitSet(new ulong[]{0x0000000000000002UL});
            // In structunion, each successive entry before the braces holds a different set, so an
            // edit to one leaves its neighbours untouched.
            _ctypespecifier_in_structunion1318 = new BitSet(new ulong[]{0x0000000000000870UL,0x0000000000000900UL});
            _typespecifier_in_structunion1321 = new BitSet(new ulong[]{0x0000000000000000UL,0x0000000000000900UL});
            _structuniondt_in_structunion1324 = new BitSet(new ulong[]{0x7061110180001460UL});
            _id_in_structunion1326 = new BitSet(new ulong[]{0x0040000000000000UL});
            _OPENCURBRACKET_in_structunion1329 = new BitSet(new ulong[]{0x0004000000000000UL});
            // The NEWLINE after the opening brace and the structunionbody entry share one value,
            // as both can be followed by the same tokens.
            _NEWLINE_in_structunion1331 = new BitSet(new ulong[]{0x208042004080B870UL,0x000000000000A985UL});
            _structunionbody_in_structunion1341 = new BitSet(new ulong[]{0x208042004080B870UL,0x000000000000A985UL});
            _CLOSECURBRACKET_in_structunion1345 = new BitSet(new ulong[]{0x7021110180001660UL});
            _idneighbours_in_structunion1347 = new BitSet(new ulong[]{0x0000000000000002UL});
            _structunion_in_structunionbody1418 = new BitSet(new ulong[]{0x0020000000000000UL});
            _OFFSET_in_structunionbody1420 = new BitSet(new ulong[]{0x0000000000400000UL});
            _DIGITS_in_structunionbody1422 = new BitSet(new ulong[]{0x0004000000000000UL});
            _NEWLINE_in_structunionbody1424 = new BitSet(new ulong[]{0x0000000000000002UL});
            _var_in_structunionbody1458 = new BitSet(new ulong[]{0x0020000000000000UL});
            _OFFSET_in_structunionbody1460 = new BitSet(new ulong[]{0x0000000000400000UL});
            _DIGITS_in_structunionbody1462 = new BitSet(new ulong[]{0x0004000000000000UL});
            _NEWLINE_in_structunionbody1464 = new BitSet(new ulong[]{0x0000000000000002UL});
            // The bitfield alternative of structunionbody has the longest chain of single-word
            // entries in the list. Each entry names one next element, apart from the closing
            // NEWLINE.
            _simpledt_in_structunionbody1498 = new BitSet(new ulong[]{0x0000000000001000UL});
            _BITFIELD_in_structunionbody1501 = new BitSet(new ulong[]{0x7021110180001460UL});
            _id_in_structunionbody1503 = new BitSet(new ulong[]{0x0000000000040000UL});
            _COLON_in_structunionbody1505 = new BitSet(new ulong[]{0x0000000000400000UL});
            _DIGITS_in_structunionbody1509 = new BitSet(new ulong[]{0x0080000000000000UL});
            _OPENPAREN_in_structunionbody1511 = new BitSet(new ulong[]{0x0000000000400000UL});
            _DIGITS_in_structunionbody1515 = new BitSet(new ulong[]{0x0000000000010000UL});
            _CLOSEPAREN_in_structunionbody1517 = new BitSet(new ulong[]{0x0020000000000000UL});
            _OFFSET_in_structunionbody1519 = new BitSet(new ulong[]{0x0000000000400000UL});
            _DIGITS_in_structunionbody1523 = new BitSet(new ulong[]{0x0004000000000000UL});
            _NEWLINE_in_structunionbody1525 = new BitSet(new ulong[]{0x0000000000000002UL});
            // datatypepref and ASTERISK in var hold the same value.
            _datatypepref_in_var1598 = new BitSet(new ulong[]{0x70A1110180001660UL});
            _ASTERISK_in_var1600 = new BitSet(new ulong[]{0x70A1110180001660UL});
            // id and ARRAYDIM in var share one value, which includes the bit used by the closing
            // entries.
            _id_in_var1604 = new BitSet(new ulong[]{0x0000000000000102UL});
            _ARRAYDIM_in_var1606 = new BitSet(new ulong[]{0x0000000000000102UL});
            _funcptr_in_var1648 = new BitSet(new ulong[]{0x0000000000000002UL});
            // funcptr appears inside its own follow entries, so these sets serve nested calls of
            // that rule too.
            _OPENPAREN_in_funcptr1701 = new BitSet(new ulong[]{0x0000000000000200UL});
            _ASTERISK_in_funcptr1703 = new BitSet(new ulong[]{0x70A1110180001660UL});
            _funcptr_in_funcptr1707 = new BitSet(new ulong[]{0x0000000000010000UL});
            _id_in_funcptr1709 = new BitSet(new ulong[]{0x0000000000010100UL});
            _ARRAYDIM_in_funcptr1714 = new BitSet(new ulong[]{0x0000000000010100UL});
            _CLOSEPAREN_in_funcptr1719 = new BitSet(new ulong[]{0x8000000000000000UL});
            _SETOFPAREN_in_funcptr1721 = new BitSet(new ulong[]{0x0000000000000102UL});
            _ARRAYDIM_in_funcptr1726 = new BitSet(new ulong[]{0x0000000000000102UL});
            // Each of these datatypepref sets contains only bits that are also in the set before
            // it. Checked word by word: word 0 narrows first, then word 1.
            _ctypespecifier_in_datatypepref1801 = new BitSet(new ulong[]{0x0080420040802870UL,0x000000000000A905UL});
            _typespecifier_in_datatypepref1804 = new BitSet(new ulong[]{0x0080420040802000UL,0x000000000000A905UL});
            _typemodifier_in_datatypepref1807 = new BitSet(new ulong[]{0x0080420040802000UL,0x0000000000008901UL});
            _datatype_in_datatypepref1810 = new BitSet(new ulong[]{0x0000000000000002UL});
            // The idneighbours entries repeat the id and ARRAYDIM pairing seen in var. Only the
            // ASTERISK entry's value differs from var's.
            _ASTERISK_in_idneighbours1863 = new BitSet(new ulong[]{0x7021110180001660UL});
            _id_in_idneighbours1866 = new BitSet(new ulong[]{0x0000000000000102UL});
            _ARRAYDIM_in_idneighbours1868 = new BitSet(new ulong[]{0x0000000000000102UL});
            _simpledt_in_datatype2045 = new BitSet(new ulong[]{0x0000000000000002UL});
            // This entry combines the closing bit with the bits of id's entry in structunion.
            _structuniondt_in_datatype2074 = new BitSet(new ulong[]{0x7021110180001462UL});
            _id_in_datatype2076 = new BitSet(new ulong[]{0x0000000000000002UL});
            _OPENPAREN_in_datatype2111 = new BitSet(new ulong[]{0x0000420040802000UL,0x0000000000008001UL});
            _simpledt_in_datatype2113 = new BitSet(new ulong[]{0x0000000000010000UL});
            _CLOSEPAREN_in_datatype2115 = new BitSet(new ulong[]{0x0000000002000000UL});
            // ENUM's set includes the closing bit, so ENUM may also end datatype without an ID
            // after it.
            _ENUM_in_datatype2117 = new BitSet(new ulong[]{0x0000010000000002UL});
            _ID_in_datatype2119 = new BitSet(new ulong[]{0x0000000000000002UL});
            // The synpred4 entries copy the var run of stat with the same numbers and values. The
            // synpred5 and synpred6 entries do the same for the structunion and function runs.
            _var_in_synpred4_CosmicSharp653 = new BitSet(new ulong[]{0x0000000000000400UL});
            _AT_in_synpred4_CosmicSharp655 = new BitSet(new ulong[]{0x0000004000000000UL});
            _HEXVAL_in_synpred4_CosmicSharp657 = new BitSet(new ulong[]{0x0004000000000000UL});
            _NEWLINE_in_synpred4_CosmicSharp659 = new BitSet(new ulong[]{0x0000000000000002UL});
            _structunion_in_synpred5_CosmicSharp693 = new BitSet(new ulong[]{0x0000000000000400UL});
            _AT_in_synpred5_CosmicSharp695 = new BitSet(new ulong[]{0x0000004000000000UL});
            _HEXVAL_in_synpred5_CosmicSharp697 = new BitSet(new ulong[]{0x0004000000000000UL});
            _NEWLINE_in_synpred5_CosmicSharp699 = new BitSet(new ulong[]{0x0000000000000002UL});
            _function_in_synpred6_CosmicSharp733 = new BitSet(new ulong[]{0x0000000000000002UL});
            // Unlike the synpred4–6 entries, this number matches no other entry in the list. Its
            // value is the single-bit closing set.
            _CLOSECURBRACKET_in_synpred24_CosmicSharp1335 = new BitSet(new ulong[]{0x0000000000000002UL});
        }
    }
}
}
