/*
 * Holds the CosmicSharp parser's token-name table, three speculative match fragments, the
 * follow-set declarations, and the helper that runs a fragment as a syntactic predicate.
 * EvaluatePredicate takes a fragment such as synpred5_CosmicSharp_fragment, raises the
 * backtracking level, marks the token stream, runs the fragment, then rewinds the stream. Each
 * fragment matches its elements in order and returns at the first one that leaves state.failed
 * set, so that flag tells the helper whether the alternative would match. The Follow bitsets are
 * pushed around subrule calls to give error recovery the tokens expected after each grammar
 * element.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using Sytavio.Libraries.Symbol.Common;
using Sytavio.XYMLibrary;

namespace Sytavio.Libraries.Symbol.CosmicTools
{
	using Antlr.Runtime;
	using Hashtable = System.Collections.Hashtable;

			using System;

	public partial class CosmicSharpParser : Parser, IParser
	{
		/// <summary>
		/// Display names of the token types in the order of their numeric values: the first four
		/// entries are ANTLR's reserved invalid, end-of-rule, tree-down and tree-up types, and the
		/// rest follow alphabetically. ANTLR recognizers look names up here by token type when
		/// printing tokens, for example in error messages. Inserting, removing or reordering an
		/// entry therefore shifts every later name away from its type constant.
		/// </summary>
		internal static readonly string[] tokenNames = new string[] {
			"<invalid>", 
			"<EOR>", 
			"<DOWN>", 
			"<UP>", 
			"ABSOLUTE", 
			"ARG", 
			"ARGUMENT", 
			"ARRAY", 
			"ARRAYDIM", 
			"ASTERISK", 
			"AT", 
			"AUTO", 
			"BITFIELD", 
			"CHAR", 
			"CHILDREN", 
			"CLOSECURBRACKET", 
			"CLOSEPAREN", 
			"CLOSESQBRACKET", 
			"COLON", 
			"COMPLEXDATATYPE", 
			"CONTENT", 
			"DATATYPE", 
			"DIGITS", 
			"DOUBLE", 
			"EMPTY", 
			"ENUM", 
			"EXTARRAY", 
			"FFPOFFSET", 
			"FILENAME", 
			"FILENAMECHARS", 
			"FLOAT", 
			"FRAME", 
			"FROM", 
			"FUNC", 
			"FUNCHDR", 
			"FUNCPTR", 
			"HEXADDR", 
			"HEXDIGIT", 
			"HEXVAL", 
			"HYPHENMINUS", 
			"ID", 
			"INT", 
			"LASTNEWLINE", 
			"LETTER", 
			"LINES", 
			"LOCALSTRUCTUNION", 
			"LONG", 
			"MEMBERS", 
			"MOVED", 
			"MOVEDTO", 
			"NEWLINE", 
			"NOGLOBALS", 
			"NOLOCALS", 
			"OFFSET", 
			"OPENCURBRACKET", 
			"OPENPAREN", 
			"OPENSQBRACKET", 
			"POINTER", 
			"PTR", 
			"REG", 
			"REGA", 
			"REGISTER", 
			"REGX", 
			"SETOFPAREN", 
			"SHORT", 
			"SHORTOFFSET", 
			"SIGNED", 
			"SIMPLEDATATYPE", 
			"SOURCEFILE", 
			"SOURCEFILETAG", 
			"SQM", 
			"STATIC", 
			"STRUCT", 
			"STRUCTUNION", 
			"TO", 
			"UNION", 
			"UNKNOWN", 
			"UNSIGNED", 
			"VAR", 
			"VOID", 
			"WS"
		};

		/// <summary>
		/// Trace hooks marked Conditional: calls to them are dropped unless the ANTLR_TRACE symbol
		/// is defined when the calling code is compiled, so by default entering or leaving the
		/// fragment costs nothing.
		/// </summary>
		[Conditional("ANTLR_TRACE")]
	    protected virtual void EnterRule_synpred5_CosmicSharp_fragment() { }
	    [Conditional("ANTLR_TRACE")]
	    protected virtual void LeaveRule_synpred5_CosmicSharp_fragment() { }

	    /// <summary>
	    /// Speculatively matches a struct or union declaration followed by an AT token, a HEXVAL
	    /// token and a NEWLINE. It returns nothing, and the caller reads state.failed afterwards.
	    /// It is meant to run through EvaluatePredicate, which rewinds the input, so the tokens
	    /// consumed here are read again by the real parse.
	    /// </summary>
	    public void synpred5_CosmicSharp_fragment()
	    {
	        // CosmicSharp.g3:55:4: ( structunion AT HEXVAL NEWLINE )
	        // CosmicSharp.g3:55:4: structunion AT HEXVAL NEWLINE
	        {
	            // The follow set is pushed before the subrule call and popped after it, so
	            // recovery inside structunion knows that AT is the next expected token.
	            PushFollow(Follow._structunion_in_synpred5_CosmicSharp693);
	            structunion();

	            PopFollow();

	            // Returning at the first failure leaves state.failed true, and EvaluatePredicate
	            // turns that into a false result without matching the remaining tokens.
	            if (state.failed)
	                return;


	            // With state.backtracking above zero, an ANTLR Match that does not find the
	            // expected token sets state.failed and returns instead of reporting an error,
	            // which is why every step is followed by a check.
	            Match(input, AT, Follow._AT_in_synpred5_CosmicSharp695);
	            if (state.failed)
	                return;




	            Match(input, HEXVAL, Follow._HEXVAL_in_synpred5_CosmicSharp697);
	            if (state.failed)
	                return;




	            // The NEWLINE check is the last step, so the fragment succeeds only when the whole
	            // four-element sequence matched.
	            Match(input, NEWLINE, Follow._NEWLINE_in_synpred5_CosmicSharp699);
	            if (state.failed)
	                return;
	        }
	    }

	    [Conditional("ANTLR_TRACE")]
	    protected virtual void EnterRule_synpred6_CosmicSharp_fragment() { }
	    [Conditional("ANTLR_TRACE")]
	    protected virtual void LeaveRule_synpred6_CosmicSharp_fragment() { }

	    /// <summary>
	    /// Succeeds when the upcoming tokens parse as a complete function according to the function
	    /// rule; any failure inside that rule shows up in state.failed after PopFollow.
	    /// </summary>
	    public void synpred6_CosmicSharp_fragment()
	    {
	        // CosmicSharp.g3:58:4: ( function )
	        // CosmicSharp.g3:58:4: function
	        {
	            PushFollow(Follow._function_in_synpred6_CosmicSharp733);
	            function();

	            PopFollow();

	            if (state.failed)
	                return;
	        }
	    }

	    [Conditional("ANTLR_TRACE")]
	    protected virtual void EnterRule_synpred24_CosmicSharp_fragment() { }
	    [Conditional("ANTLR_TRACE")]
	    protected virtual void LeaveRule_synpred24_CosmicSharp_fragment() { }

	    /// <summary>
	    /// The shortest predicate: it tests only whether the next token is CLOSECURBRACKET,
	    /// consuming one token on success before EvaluatePredicate rewinds.
	    /// </summary>
	    public void synpred24_CosmicSharp_fragment()
	    {
	        // CosmicSharp.g3:135:23: ( CLOSECURBRACKET )
	        // CosmicSharp.g3:135:23: CLOSECURBRACKET
	        {
	            Match(input, CLOSECURBRACKET, Follow._CLOSECURBRACKET_in_synpred24_CosmicSharp1335);
	            if (state.failed)
	                return;
	        }
	    }

	    private static partial class Follow
        {

            /// <summary>
            /// Each field is the set of token types allowed to follow one grammar element at one
            /// position, named as element, rule and position number. For example, _AT_in_stat655
            /// belongs to the AT token inside rule stat. These sets are what PushFollow and Match
            /// receive for error recovery.
            /// </summary>
            public static readonly BitSet _stat_in_prog560;
            public static readonly BitSet _NEWLINE_in_stat608;
            public static readonly BitSet _NOGLOBALS_in_stat629;
            public static readonly BitSet _NEWLINE_in_stat631;
            public static readonly BitSet _var_in_stat653;
            public static readonly BitSet _AT_in_stat655;
            public static readonly BitSet _HEXVAL_in_stat657;
            public static readonly BitSet _NEWLINE_in_stat659;
            public static readonly BitSet _structunion_in_stat693;
            public static readonly BitSet _AT_in_stat695;
            public static readonly BitSet _HEXVAL_in_stat697;
            public static readonly BitSet _NEWLINE_in_stat699;
            public static readonly BitSet _function_in_stat733;
            public static readonly BitSet _FILENAME_in_stat761;
            public static readonly BitSet _NEWLINE_in_stat763;
            public static readonly BitSet _funcheader_in_function803;
            public static readonly BitSet _funcbody_in_function805;
            public static readonly BitSet _NEWLINE_in_function809;
            public static readonly BitSet _LASTNEWLINE_in_function811;
            public static readonly BitSet _var_in_funcheader853;
            public static readonly BitSet _SETOFPAREN_in_funcheader855;
            public static readonly BitSet _LINES_in_funcheader857;
            public static readonly BitSet _DIGITS_in_funcheader861;
            public static readonly BitSet _TO_in_funcheader863;
            public static readonly BitSet _DIGITS_in_funcheader867;
            public static readonly BitSet _AT_in_funcheader869;
            public static readonly BitSet _HEXVAL_in_funcheader873;
            public static readonly BitSet _HYPHENMINUS_in_funcheader875;
            public static readonly BitSet _HEXVAL_in_funcheader879;
            public static readonly BitSet _NEWLINE_in_funcheader881;
            public static readonly BitSet _NOLOCALS_in_funcbody958;
            public static readonly BitSet _NEWLINE_in_funcbody960;
            public static readonly BitSet _var_in_funcbody1003;
            public static readonly BitSet _AT_in_funcbody1005;
            public static readonly BitSet _HYPHENMINUS_in_funcbody1011;
            public static readonly BitSet _DIGITS_in_funcbody1015;
            public static readonly BitSet _FROM_in_funcbody1017;
            public static readonly BitSet _FRAME_in_funcbody1019;
            public static readonly BitSet _POINTER_in_funcbody1021;
            public static readonly BitSet _MOVED_in_funcbody1024;
            public static readonly BitSet _TO_in_funcbody1026;
            public static readonly BitSet _register_in_funcbody1028;
            public static readonly BitSet _HEXVAL_in_funcbody1059;
            public static readonly BitSet _register_in_funcbody1077;
            public static readonly BitSet _NEWLINE_in_funcbody1091;
            public static readonly BitSet _structunion_in_funcbody1128;
            public static readonly BitSet _AT_in_funcbody1130;
            public static readonly BitSet _HYPHENMINUS_in_funcbody1136;
            public static readonly BitSet _DIGITS_in_funcbody1140;
            public static readonly BitSet _FROM_in_funcbody1142;
            public static readonly BitSet _FRAME_in_funcbody1144;
            public static readonly BitSet _POINTER_in_funcbody1146;
            public static readonly BitSet _HEXVAL_in_funcbody1168;
            public static readonly BitSet _register_in_funcbody1186;
            public static readonly BitSet _NEWLINE_in_funcbody1200;
            public static readonly BitSet _REGISTER_in_register1236;
            public static readonly BitSet _REGA_in_register1241;
            public static readonly BitSet _REGX_in_register1245;
            public static readonly BitSet _REGX_in_register1249;
            public static readonly BitSet _COLON_in_register1251;
            public static readonly BitSet _REGA_in_register1255;
            public static readonly BitSet _UNKNOWN_in_register1262;
            public static readonly BitSet _REGISTER_in_register1264;
            public static readonly BitSet _ctypespecifier_in_structunion1318;
            public static readonly BitSet _typespecifier_in_structunion1321;
            public static readonly BitSet _structuniondt_in_structunion1324;
            public static readonly BitSet _id_in_structunion1326;
            public static readonly BitSet _OPENCURBRACKET_in_structunion1329;
            public static readonly BitSet _NEWLINE_in_structunion1331;
            public static readonly BitSet _structunionbody_in_structunion1341;
            public static readonly BitSet _CLOSECURBRACKET_in_structunion1345;
            public static readonly BitSet _idneighbours_in_structunion1347;
            public static readonly BitSet _structunion_in_structunionbody1418;
            public static readonly BitSet _OFFSET_in_structunionbody1420;
            public static readonly BitSet _DIGITS_in_structunionbody1422;
            public static readonly BitSet _NEWLINE_in_structunionbody1424;
            public static readonly BitSet _var_in_structunionbody1458;
            public static readonly BitSet _OFFSET_in_structunionbody1460;
            public static readonly BitSet _DIGITS_in_structunionbody1462;
            public static readonly BitSet _NEWLINE_in_structunionbody1464;
            public static readonly BitSet _simpledt_in_structunionbody1498;
            public static readonly BitSet _BITFIELD_in_structunionbody1501;
            public static readonly BitSet _id_in_structunionbody1503;
            public static readonly BitSet _COLON_in_structunionbody1505;
            public static readonly BitSet _DIGITS_in_structunionbody1509;
            public static readonly BitSet _OPENPAREN_in_structunionbody1511;
            public static readonly BitSet _DIGITS_in_structunionbody1515;
            public static readonly BitSet _CLOSEPAREN_in_structunionbody1517;
            public static readonly BitSet _OFFSET_in_structunionbody1519;
            public static readonly BitSet _DIGITS_in_structunionbody1523;
            public static readonly BitSet _NEWLINE_in_structunionbody1525;
            public static readonly BitSet _datatypepref_in_var1598;
            public static readonly BitSet _ASTERISK_in_var1600;
            public static readonly BitSet _id_in_var1604;
            public static readonly BitSet _ARRAYDIM_in_var1606;
            public static readonly BitSet _funcptr_in_var1648;
            public static readonly BitSet _OPENPAREN_in_funcptr1701;
            public static readonly BitSet _ASTERISK_in_funcptr1703;
            public static readonly BitSet _funcptr_in_funcptr1707;
            public static readonly BitSet _id_in_funcptr1709;
            public static readonly BitSet _ARRAYDIM_in_funcptr1714;
            public static readonly BitSet _CLOSEPAREN_in_funcptr1719;
            public static readonly BitSet _SETOFPAREN_in_funcptr1721;
            public static readonly BitSet _ARRAYDIM_in_funcptr1726;
            public static readonly BitSet _ctypespecifier_in_datatypepref1801;
            public static readonly BitSet _typespecifier_in_datatypepref1804;
            public static readonly BitSet _typemodifier_in_datatypepref1807;
            public static readonly BitSet _datatype_in_datatypepref1810;
            public static readonly BitSet _ASTERISK_in_idneighbours1863;
            public static readonly BitSet _id_in_idneighbours1866;
            public static readonly BitSet _ARRAYDIM_in_idneighbours1868;
            public static readonly BitSet _simpledt_in_datatype2045;
            public static readonly BitSet _structuniondt_in_datatype2074;
            public static readonly BitSet _id_in_datatype2076;
            public static readonly BitSet _OPENPAREN_in_datatype2111;
            public static readonly BitSet _simpledt_in_datatype2113;
            public static readonly BitSet _CLOSEPAREN_in_datatype2115;
            public static readonly BitSet _ENUM_in_datatype2117;
            public static readonly BitSet _ID_in_datatype2119;
            /// <summary>
            /// The synpred entries repeat the positions of the matching stat and structunion
            /// elements (653 to 699, 733, 1335), because the predicate fragments replay those same
            /// elements and need their own follow sets.
            /// </summary>
            public static readonly BitSet _var_in_synpred4_CosmicSharp653;
            public static readonly BitSet _AT_in_synpred4_CosmicSharp655;
            public static readonly BitSet _HEXVAL_in_synpred4_CosmicSharp657;
            public static readonly BitSet _NEWLINE_in_synpred4_CosmicSharp659;
            public static readonly BitSet _structunion_in_synpred5_CosmicSharp693;
            public static readonly BitSet _AT_in_synpred5_CosmicSharp695;
            public static readonly BitSet _HEXVAL_in_synpred5_CosmicSharp697;
            public static readonly BitSet _NEWLINE_in_synpred5_CosmicSharp699;
            public static readonly BitSet _function_in_synpred6_CosmicSharp733;
            public static readonly BitSet _CLOSECURBRACKET_in_synpred24_CosmicSharp1335;
        }

		    /// <summary>
		    /// An empty array: it holds no per-decision backtracking flags.
		    /// </summary>
		    static readonly bool[] decisionCanBacktrack = new bool[0];

	    /// <summary>
	    /// Runs a fragment speculatively and returns true if it matched without setting
	    /// state.failed. For example, when the next tokens are a struct declaration, AT, HEXVAL and
	    /// NEWLINE, EvaluatePredicate(synpred5_CosmicSharp_fragment) returns true, and the stream
	    /// is back where it was before the call.
	    /// </summary>
	    bool EvaluatePredicate(System.Action fragment)
	    {
	        bool result = false;
	        // Because backtracking is a counter and not a flag, predicates evaluated inside a
	        // fragment also run in backtracking mode, and only the outermost call returns the
	        // parser to normal matching.
	        state.backtracking++;
	        // Mark records the current stream position so the Rewind below can restore it whether
	        // the fragment matched or not.
	        int start = input.Mark();
	        try
	        {
	            fragment(); // can never throw exception
	        }
	        catch (RecognitionException re)
	        {
	            // A RecognitionException is written to standard error and not rethrown, so the
	            // caller always gets a boolean back.
	            Console.Error.WriteLine("impossible: " + re);
	        }
	        // The result must be read before state.failed is cleared below, or every predicate
	        // would report success.
	        result = !state.failed;
	        // Rewinding undoes the tokens the fragment consumed, so the chosen alternative starts
	        // matching from the original position.
	        input.Rewind(start);
	        state.backtracking--;
	        // The flag is cleared so that a failed prediction does not look like a failure to the
	        // rule that asked for it.
	        state.failed = false;
	        return result;
	    }
	}
}
