// Generated head of CosmicSharpParser and the rules of CosmicSharp.g that the other partial files
// lack (prog, stat, datatype, simpledt, structuniondt, typemodifier, ctypespecifier, typespecifier and
// the synpred4 fragment), as the ANTLR 3 CSharp3 target generates them from that grammar.

// The variable 'variable' is assigned but its value is never used.
#pragma warning disable 219
// Unreachable code detected.
#pragma warning disable 162

using System.Collections.Generic;
using System.Diagnostics;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using Sytavio.Libraries.Symbol.Common;
using RewriteRuleITokenStream = Antlr.Runtime.Tree.RewriteRuleTokenStream;

namespace  Sytavio.Libraries.Symbol.CosmicTools 
{
public partial class CosmicSharpParser : Parser, IParser
{
	/// <summary>
	/// Token type codes shared with the lexer; each decision compares a token's type against these.
	/// Lookahead tests use ranges (ABSOLUTE..ARGUMENT 4..6, NEWLINE..NOGLOBALS 50..51, REGA..REGX
	/// 60..62, STATIC..STRUCT 71..72), so renumbering must keep those groups contiguous. EOF is -1,
	/// the type LA returns past the end of input.
	/// </summary>
	public const int EOF=-1;
	public const int ABSOLUTE=4;
	public const int ARG=5;
	public const int ARGUMENT=6;
	public const int ARRAY=7;
	public const int ARRAYDIM=8;
	public const int ASTERISK=9;
	public const int AT=10;
	public const int AUTO=11;
	public const int BITFIELD=12;
	public const int CHAR=13;
	public const int CHILDREN=14;
	public const int CLOSECURBRACKET=15;
	public const int CLOSEPAREN=16;
	public const int CLOSESQBRACKET=17;
	public const int COLON=18;
	public const int COMPLEXDATATYPE=19;
	public const int CONTENT=20;
	public const int DATATYPE=21;
	public const int DIGITS=22;
	public const int DOUBLE=23;
	public const int EMPTY=24;
	public const int ENUM=25;
	public const int EXTARRAY=26;
	public const int FFPOFFSET=27;
	public const int FILENAME=28;
	public const int FILENAMECHARS=29;
	public const int FLOAT=30;
	public const int FRAME=31;
	public const int FROM=32;
	public const int FUNC=33;
	public const int FUNCHDR=34;
	public const int FUNCPTR=35;
	public const int HEXADDR=36;
	public const int HEXDIGIT=37;
	public const int HEXVAL=38;
	public const int HYPHENMINUS=39;
	public const int ID=40;
	public const int INT=41;
	public const int LASTNEWLINE=42;
	public const int LETTER=43;
	public const int LINES=44;
	public const int LOCALSTRUCTUNION=45;
	public const int LONG=46;
	public const int MEMBERS=47;
	public const int MOVED=48;
	public const int MOVEDTO=49;
	public const int NEWLINE=50;
	public const int NOGLOBALS=51;
	public const int NOLOCALS=52;
	public const int OFFSET=53;
	public const int OPENCURBRACKET=54;
	public const int OPENPAREN=55;
	public const int OPENSQBRACKET=56;
	public const int POINTER=57;
	public const int PTR=58;
	public const int REG=59;
	public const int REGA=60;
	public const int REGISTER=61;
	public const int REGX=62;
	public const int SETOFPAREN=63;
	public const int SHORT=64;
	public const int SHORTOFFSET=65;
	public const int SIGNED=66;
	public const int SIMPLEDATATYPE=67;
	public const int SOURCEFILE=68;
	public const int SOURCEFILETAG=69;
	public const int SQM=70;
	public const int STATIC=71;
	public const int STRUCT=72;
	public const int STRUCTUNION=73;
	public const int TO=74;
	public const int UNION=75;
	public const int UNKNOWN=76;
	public const int UNSIGNED=77;
	public const int VAR=78;
	public const int VOID=79;
	public const int WS=80;

	/// <summary>
	/// Receives every RecognitionException passed to ReportError while parsing. These are syntax
	/// errors the rules recovered from instead of throwing, and Go hands this same list object to
	/// each ParserReport as Errors.
	/// </summary>
	public List<RecognitionException> errors = new List<RecognitionException>();

	/// <summary>
	/// Builds a parser over an existing token stream with fresh recognizer state.
	/// </summary>
	public CosmicSharpParser(ITokenStream input)
		: this(input, new RecognizerSharedState())
	{
	}
	/// <summary>
	/// ruleMemo gets 88 slots, so any rule index from 0 to 87 can hold memoized backtracking
	/// results; rules here use indices such as 1 for prog and 23 for synpred4. CommonTreeAdaptor
	/// makes every rule build CommonTree nodes, which Go relies on when casting the result.
	/// </summary>
	public CosmicSharpParser(ITokenStream input, RecognizerSharedState state)
		: base(input, state)
	{
		this.state.ruleMemo = new System.Collections.Generic.Dictionary<int, int>[87+1];

		TreeAdaptor = new CommonTreeAdaptor();
		OnCreated();
	}

	/// <summary>
	/// Creates a parser without input, for use through the Go methods, which assign TokenStream
	/// before parsing. OnCreated is not called on this path.
	/// </summary>
	public CosmicSharpParser() : base(null)
	{
		/* empty impl for ambiguity issue in CASM bridge interface */
		this.state.ruleMemo = new System.Collections.Generic.Dictionary<int, int>[87+1];
		TreeAdaptor = new CommonTreeAdaptor();
	}

	/// <summary>
	/// Tree factory that every rule uses to create, join and post-process nodes; it must be set
	/// before any rule runs.
	/// </summary>
	private ITreeAdaptor adaptor;

	public ITreeAdaptor TreeAdaptor
	{
		get
		{
			return adaptor;
		}

		set
		{
			this.adaptor = value;
		}
	}

	/// <summary>
	/// The base recognizer maps token type codes to names through this table when it formats error
	/// messages.
	/// </summary>
	public override string[] TokenNames { get { return CosmicSharpParser.tokenNames; } }
	/// <summary>
	/// Passed to the per-rule debug enter and exit hooks.
	/// </summary>
	public override string GrammarFileName { get { return "D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g"; } }

	/// <summary>
	/// These trace hooks are empty. The Conditional attribute removes their call sites unless
	/// ANTLR_TRACE is defined at compile time.
	/// </summary>
	[Conditional("ANTLR_TRACE")]
	protected virtual void OnCreated() {}
	[Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule(string ruleName, int ruleIndex) {}
	[Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule(string ruleName, int ruleIndex) {}

	#region Rules
	[Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_prog() {}
	[Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_prog() {}
	// $ANTLR start "prog"
	// CosmicSharp.g:38:1: prog : ( stat )+ ;
	[GrammarRule("prog")]
	private AstParserRuleReturnScope<object, IToken> prog()
	{
		// Top rule: it matches one or more stat and appends each statement's tree to a nil root,
		// giving a flat list. Statements rewritten to nothing contribute null, which AddChild
		// skips. After post-processing, input of only blank lines yields a null tree, a single
		// statement yields that statement's node, and several statements yield the nil list.
		EnterRule_prog();
		EnterRule("prog", 1);
		TraceIn("prog", 1);
		AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
		retval.Start = (IToken)input.LT(1);
		int prog_StartIndex = input.Index;

		object root_0 = default(object);

		AstParserRuleReturnScope<object, IToken> stat1 = default(AstParserRuleReturnScope<object, IToken>);

		try { DebugEnterRule(GrammarFileName, "prog");
		DebugLocation(38, 1);
		try
		{
			// Memo shortcut for rule 1 while speculating.
			if (state.backtracking > 0 && AlreadyParsedRule(input, 1)) { return retval; }

			// CosmicSharp.g:39:2: ( ( stat )+ )
			DebugEnterAlt(1);
			// CosmicSharp.g:39:4: ( stat )+
			{
			// The nil root collects the statement trees as siblings instead of nesting them.
			root_0 = (object)adaptor.Nil();

			DebugLocation(39, 4);
			// CosmicSharp.g:39:4: ( stat )+
			int cnt1=0;
			try { DebugEnterSubRule(1);
			while (true)
			{
				int alt1=2;
				try { DebugEnterDecision(1, false);
				int LA1_1 = input.LA(1);

				// Lookahead is the union of the first tokens of every stat form; any other token,
				// such as LASTNEWLINE or EOF, ends the loop. Example: three statements then EOF
				// give cnt1 = 3 and a normal exit, while EOF as the first token gives cnt1 = 0 and
				// an EarlyExitException.
				if (((LA1_1>=ABSOLUTE && LA1_1<=ARGUMENT)||LA1_1==AUTO||LA1_1==CHAR||LA1_1==DOUBLE||LA1_1==FILENAME||LA1_1==FLOAT||LA1_1==INT||LA1_1==LONG||(LA1_1>=NEWLINE && LA1_1<=NOGLOBALS)||LA1_1==OPENPAREN||LA1_1==REGISTER||LA1_1==SHORT||LA1_1==SIGNED||(LA1_1>=STATIC && LA1_1<=STRUCT)||LA1_1==UNION||LA1_1==UNSIGNED||LA1_1==VOID))
				{
					alt1 = 1;
				}


				} finally { DebugExitDecision(1); }
				switch (alt1)
				{
				case 1:
					DebugEnterAlt(1);
					// CosmicSharp.g:39:6: stat
					{
					DebugLocation(39, 6);
					PushFollow(Follow._stat_in_prog560);
					stat1=stat();
					PopFollow();
					if (state.failed) return retval;
					if (state.backtracking == 0) adaptor.AddChild(root_0, stat1.Tree);

					}
					break;

				default:
					if (cnt1 >= 1)
						goto loop1;

					// While speculating, failure is signalled through state.failed instead of an
					// exception.
					if (state.backtracking>0) {state.failed=true; return retval;}
					EarlyExitException eee1 = new EarlyExitException( 1, input );
					DebugRecognitionException(eee1);
					throw eee1;
				}
				cnt1++;
			}
			loop1:
				;

			} finally { DebugExitSubRule(1); }


			}

			retval.Stop = (IToken)input.LT(-1);

			// RulePostProcessing turns a nil root with no children into null and one with a single
			// child into that child; otherwise the nil list stays.
			if (state.backtracking == 0) {
			retval.Tree = (object)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
			}
		}
		catch (RecognitionException re)
		{
			// Catches recognition errors not handled inside stat, such as the early exit above.
			// The error is recorded, tokens are skipped, and an error node spanning the rule's
			// tokens becomes the tree, so Go still receives a tree.
			ReportError(re);
			Recover(input,re);
			retval.Tree = (object)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);

		}
		finally
		{
			TraceOut("prog", 1);
			LeaveRule("prog", 1);
			LeaveRule_prog();
			// The outcome is memoized for rule 1 only during backtracking.
			if (state.backtracking > 0) { Memoize(input, 1, prog_StartIndex); }

		}
		DebugLocation(40, 1);
		} finally { DebugExitRule(GrammarFileName, "prog"); }
		return retval;

	}
	// $ANTLR end "prog"
	[Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_stat() {}
	[Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_stat() {}
	// $ANTLR start "stat"
	// CosmicSharp.g:42:1: stat : ( NEWLINE ->| NOGLOBALS NEWLINE ->| var AT HEXVAL NEWLINE -> ^( VAR var ^( HEXADDR HEXVAL ) ) | structunion AT HEXVAL NEWLINE -> ^( STRUCTUNION structunion ^( HEXADDR HEXVAL ) ) | function -> ^( FUNC function ) | FILENAME NEWLINE -> ^( SOURCEFILE FILENAME ) );
	[GrammarRule("stat")]
	private AstParserRuleReturnScope<object, IToken> stat()
	{
		// Classifies one line of the listing into one of six forms: blank line, NOGLOBALS line,
		// variable at an address, struct or union at an address, function block, or source file
		// name. Blank and NOGLOBALS lines produce no tree, and the others are wrapped in VAR,
		// STRUCTUNION, FUNC or SOURCEFILE roots. NEWLINE, NOGLOBALS and FILENAME decide the form
		// alone; type and storage keywords are resolved by syntactic predicates.
		EnterRule_stat();
		EnterRule("stat", 2);
		TraceIn("stat", 2);
		AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
		retval.Start = (IToken)input.LT(1);
		int stat_StartIndex = input.Index;

		object root_0 = default(object);

		IToken NEWLINE2 = default(IToken);
		IToken NOGLOBALS3 = default(IToken);
		IToken NEWLINE4 = default(IToken);
		IToken AT6 = default(IToken);
		IToken HEXVAL7 = default(IToken);
		IToken NEWLINE8 = default(IToken);
		IToken AT10 = default(IToken);
		IToken HEXVAL11 = default(IToken);
		IToken NEWLINE12 = default(IToken);
		IToken FILENAME14 = default(IToken);
		IToken NEWLINE15 = default(IToken);
		AstParserRuleReturnScope<object, IToken> var5 = default(AstParserRuleReturnScope<object, IToken>);
		AstParserRuleReturnScope<object, IToken> structunion9 = default(AstParserRuleReturnScope<object, IToken>);
		AstParserRuleReturnScope<object, IToken> function13 = default(AstParserRuleReturnScope<object, IToken>);

		object NEWLINE2_tree = default(object);
		object NOGLOBALS3_tree = default(object);
		object NEWLINE4_tree = default(object);
		object AT6_tree = default(object);
		object HEXVAL7_tree = default(object);
		object NEWLINE8_tree = default(object);
		object AT10_tree = default(object);
		object HEXVAL11_tree = default(object);
		object NEWLINE12_tree = default(object);
		object FILENAME14_tree = default(object);
		object NEWLINE15_tree = default(object);
		RewriteRuleITokenStream stream_AT=new RewriteRuleITokenStream(adaptor,"token AT");
		RewriteRuleITokenStream stream_HEXVAL=new RewriteRuleITokenStream(adaptor,"token HEXVAL");
		RewriteRuleITokenStream stream_NEWLINE=new RewriteRuleITokenStream(adaptor,"token NEWLINE");
		RewriteRuleITokenStream stream_NOGLOBALS=new RewriteRuleITokenStream(adaptor,"token NOGLOBALS");
		RewriteRuleITokenStream stream_FILENAME=new RewriteRuleITokenStream(adaptor,"token FILENAME");
		RewriteRuleSubtreeStream stream_var=new RewriteRuleSubtreeStream(adaptor,"rule var");
		RewriteRuleSubtreeStream stream_function=new RewriteRuleSubtreeStream(adaptor,"rule function");
		RewriteRuleSubtreeStream stream_structunion=new RewriteRuleSubtreeStream(adaptor,"rule structunion");
		try { DebugEnterRule(GrammarFileName, "stat");
		DebugLocation(42, 1);
		try
		{
			if (state.backtracking > 0 && AlreadyParsedRule(input, 2)) { return retval; }

			// CosmicSharp.g:43:2: ( NEWLINE ->| NOGLOBALS NEWLINE ->| var AT HEXVAL NEWLINE -> ^( VAR var ^( HEXADDR HEXVAL ) ) | structunion AT HEXVAL NEWLINE -> ^( STRUCTUNION structunion ^( HEXADDR HEXVAL ) ) | function -> ^( FUNC function ) | FILENAME NEWLINE -> ^( SOURCEFILE FILENAME ) )
			int alt2=6;
			try { DebugEnterDecision(2, false);
			switch (input.LA(1))
			{
			case NEWLINE:
				{
				alt2 = 1;
				}
				break;
			case NOGLOBALS:
				{
				alt2 = 2;
				}
				break;
			case REGISTER:
			case STATIC:
				{
				int LA2_2 = input.LA(2);

				// Predicates are tried in a fixed order, variable, then struct/union, then
				// function, and the first one that matches wins. EvaluatePredicate runs the test
				// speculatively with the input marked and rewound, so nothing is consumed by the
				// test itself.
				if ((EvaluatePredicate(synpred4_CosmicSharp_fragment)))
				{
					alt2 = 3;
				}
				else if ((EvaluatePredicate(synpred5_CosmicSharp_fragment)))
				{
					alt2 = 4;
				}
				else if ((EvaluatePredicate(synpred6_CosmicSharp_fragment)))
				{
					alt2 = 5;
				}
				else
				{
					// No predicate matched. While speculating this is a silent failure; otherwise
					// NoViableAltException carries decision 2 and a state number that tells which
					// group of first tokens failed.
					if (state.backtracking>0) {state.failed=true; return retval;}
					NoViableAltException nvae = new NoViableAltException("", 2, 3, input, 2);
					DebugRecognitionException(nvae);
					throw nvae;
				}
				}
				break;
			case ABSOLUTE:
			case ARG:
			case ARGUMENT:
			case AUTO:
				{
				// ABSOLUTE, ARG, ARGUMENT and AUTO can begin a variable, a struct/union or a
				// function line, as can STATIC, REGISTER, STRUCT and UNION, so all three
				// predicates are tried.
				int LA2_2 = input.LA(2);

				if ((EvaluatePredicate(synpred4_CosmicSharp_fragment)))
				{
					alt2 = 3;
				}
				else if ((EvaluatePredicate(synpred5_CosmicSharp_fragment)))
				{
					alt2 = 4;
				}
				else if ((EvaluatePredicate(synpred6_CosmicSharp_fragment)))
				{
					alt2 = 5;
				}
				else
				{
					if (state.backtracking>0) {state.failed=true; return retval;}
					NoViableAltException nvae = new NoViableAltException("", 2, 4, input, 2);
					DebugRecognitionException(nvae);
					throw nvae;
				}
				}
				break;
			case SIGNED:
			case UNSIGNED:
				{
				int LA2_2 = input.LA(2);

				// SIGNED and UNSIGNED are not tested as the start of a struct/union line, so only
				// the variable and function predicates run. The same holds for simple type
				// keywords and OPENPAREN below.
				if ((EvaluatePredicate(synpred4_CosmicSharp_fragment)))
				{
					alt2 = 3;
				}
				else if ((EvaluatePredicate(synpred6_CosmicSharp_fragment)))
				{
					alt2 = 5;
				}
				else
				{
					if (state.backtracking>0) {state.failed=true; return retval;}
					NoViableAltException nvae = new NoViableAltException("", 2, 5, input, 2);
					DebugRecognitionException(nvae);
					throw nvae;
				}
				}
				break;
			case CHAR:
			case DOUBLE:
			case FLOAT:
			case INT:
			case LONG:
			case SHORT:
			case VOID:
				{
				int LA2_2 = input.LA(2);

				if ((EvaluatePredicate(synpred4_CosmicSharp_fragment)))
				{
					alt2 = 3;
				}
				else if ((EvaluatePredicate(synpred6_CosmicSharp_fragment)))
				{
					alt2 = 5;
				}
				else
				{
					if (state.backtracking>0) {state.failed=true; return retval;}
					NoViableAltException nvae = new NoViableAltException("", 2, 6, input, 2);
					DebugRecognitionException(nvae);
					throw nvae;
				}
				}
				break;
			case STRUCT:
			case UNION:
				{
				int LA2_2 = input.LA(2);

				if ((EvaluatePredicate(synpred4_CosmicSharp_fragment)))
				{
					alt2 = 3;
				}
				else if ((EvaluatePredicate(synpred5_CosmicSharp_fragment)))
				{
					alt2 = 4;
				}
				else if ((EvaluatePredicate(synpred6_CosmicSharp_fragment)))
				{
					alt2 = 5;
				}
				else
				{
					if (state.backtracking>0) {state.failed=true; return retval;}
					NoViableAltException nvae = new NoViableAltException("", 2, 7, input, 2);
					DebugRecognitionException(nvae);
					throw nvae;
				}
				}
				break;
			case OPENPAREN:
				{
				int LA2_2 = input.LA(2);

				if ((EvaluatePredicate(synpred4_CosmicSharp_fragment)))
				{
					alt2 = 3;
				}
				else if ((EvaluatePredicate(synpred6_CosmicSharp_fragment)))
				{
					alt2 = 5;
				}
				else
				{
					if (state.backtracking>0) {state.failed=true; return retval;}
					NoViableAltException nvae = new NoViableAltException("", 2, 8, input, 2);
					DebugRecognitionException(nvae);
					throw nvae;
				}
				}
				break;
			case FILENAME:
				{
				alt2 = 6;
				}
				break;
			default:
				{
					if (state.backtracking>0) {state.failed=true; return retval;}
					// Any other first token, EOF included, cannot start a statement; prog's
					// lookahead set normally keeps stat from being entered with such a token.
					NoViableAltException nvae = new NoViableAltException("", 2, 0, input, 1);
					DebugRecognitionException(nvae);
					throw nvae;
				}
			}

			} finally { DebugExitDecision(2); }
			switch (alt2)
			{
			case 1:
				DebugEnterAlt(1);
				// CosmicSharp.g:43:4: NEWLINE
				{
				DebugLocation(43, 4);
				// Blank line: the NEWLINE is matched and then dropped.
				NEWLINE2=(IToken)Match(input,NEWLINE,Follow._NEWLINE_in_stat608); if (state.failed) return retval; 
				if (state.backtracking == 0) stream_NEWLINE.Add(NEWLINE2);



				{
				// AST REWRITE
				// elements: 
				// token labels: 
				// rule labels: retval
				// token list labels: 
				// rule list labels: 
				// wildcard labels: 
				if (state.backtracking == 0) {
				retval.Tree = root_0;
				RewriteRuleSubtreeStream stream_retval=new RewriteRuleSubtreeStream(adaptor,"rule retval",retval!=null?retval.Tree:null);

				root_0 = (object)adaptor.Nil();
				// 43:12: ->
				{
					DebugLocation(44, 2);
					// Setting root_0 to null makes the statement produce no tree, so prog adds
					// nothing for it.
					root_0 = null;
				}

				retval.Tree = root_0;
				}
				}

				}
				break;
			case 2:
				DebugEnterAlt(2);
				// CosmicSharp.g:44:4: NOGLOBALS NEWLINE
				{
				DebugLocation(44, 4);
				// NOGLOBALS followed by NEWLINE is consumed and likewise rewritten to no tree.
				NOGLOBALS3=(IToken)Match(input,NOGLOBALS,Follow._NOGLOBALS_in_stat629); if (state.failed) return retval; 
				if (state.backtracking == 0) stream_NOGLOBALS.Add(NOGLOBALS3);

				DebugLocation(44, 14);
				NEWLINE4=(IToken)Match(input,NEWLINE,Follow._NEWLINE_in_stat631); if (state.failed) return retval; 
				if (state.backtracking == 0) stream_NEWLINE.Add(NEWLINE4);



				{
				// AST REWRITE
				// elements: 
				// token labels: 
				// rule labels: retval
				// token list labels: 
				// rule list labels: 
				// wildcard labels: 
				if (state.backtracking == 0) {
				retval.Tree = root_0;
				RewriteRuleSubtreeStream stream_retval=new RewriteRuleSubtreeStream(adaptor,"rule retval",retval!=null?retval.Tree:null);

				root_0 = (object)adaptor.Nil();
				// 44:22: ->
				{
					DebugLocation(45, 2);
					root_0 = null;
				}

				retval.Tree = root_0;
				}
				}

				}
				break;
			case 3:
				DebugEnterAlt(3);
				// CosmicSharp.g:45:4: var AT HEXVAL NEWLINE
				{
				DebugLocation(45, 4);
				// Variable line, matched in the same order that synpred4 has just confirmed: var,
				// AT, HEXVAL, NEWLINE.
				PushFollow(Follow._var_in_stat653);
				var5=var();
				PopFollow();
				if (state.failed) return retval;
				if (state.backtracking == 0) stream_var.Add(var5.Tree);
				DebugLocation(45, 8);
				AT6=(IToken)Match(input,AT,Follow._AT_in_stat655); if (state.failed) return retval; 
				if (state.backtracking == 0) stream_AT.Add(AT6);

				DebugLocation(45, 11);
				HEXVAL7=(IToken)Match(input,HEXVAL,Follow._HEXVAL_in_stat657); if (state.failed) return retval; 
				if (state.backtracking == 0) stream_HEXVAL.Add(HEXVAL7);

				DebugLocation(45, 18);
				NEWLINE8=(IToken)Match(input,NEWLINE,Follow._NEWLINE_in_stat659); if (state.failed) return retval; 
				if (state.backtracking == 0) stream_NEWLINE.Add(NEWLINE8);



				{
				// AST REWRITE
				// elements: var, HEXVAL
				// token labels: 
				// rule labels: retval
				// token list labels: 
				// rule list labels: 
				// wildcard labels: 
				if (state.backtracking == 0) {
				retval.Tree = root_0;
				RewriteRuleSubtreeStream stream_retval=new RewriteRuleSubtreeStream(adaptor,"rule retval",retval!=null?retval.Tree:null);

				root_0 = (object)adaptor.Nil();
				// 45:26: -> ^( VAR var ^( HEXADDR HEXVAL ) )
				{
					DebugLocation(45, 29);
					// CosmicSharp.g:45:29: ^( VAR var ^( HEXADDR HEXVAL ) )
					{
					object root_1 = (object)adaptor.Nil();
					DebugLocation(45, 31);
					// Builds VAR(var, HEXADDR(HEXVAL)); the AT and NEWLINE tokens are matched but
					// not kept in the tree.
					root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(VAR, "VAR"), root_1);

					DebugLocation(45, 35);
					adaptor.AddChild(root_1, stream_var.NextTree());
					DebugLocation(45, 39);
					// CosmicSharp.g:45:39: ^( HEXADDR HEXVAL )
					{
					object root_2 = (object)adaptor.Nil();
					DebugLocation(45, 41);
					root_2 = (object)adaptor.BecomeRoot((object)adaptor.Create(HEXADDR, "HEXADDR"), root_2);

					DebugLocation(45, 49);
					adaptor.AddChild(root_2, stream_HEXVAL.NextNode());

					adaptor.AddChild(root_1, root_2);
					}

					adaptor.AddChild(root_0, root_1);
					}

				}

				retval.Tree = root_0;
				}
				}

				}
				break;
			case 4:
				DebugEnterAlt(4);
				// CosmicSharp.g:46:4: structunion AT HEXVAL NEWLINE
				{
				DebugLocation(46, 4);
				// Same shape as the variable line, with structunion in place of var.
				PushFollow(Follow._structunion_in_stat693);
				structunion9=structunion();
				PopFollow();
				if (state.failed) return retval;
				if (state.backtracking == 0) stream_structunion.Add(structunion9.Tree);
				DebugLocation(46, 16);
				AT10=(IToken)Match(input,AT,Follow._AT_in_stat695); if (state.failed) return retval; 
				if (state.backtracking == 0) stream_AT.Add(AT10);

				DebugLocation(46, 19);
				HEXVAL11=(IToken)Match(input,HEXVAL,Follow._HEXVAL_in_stat697); if (state.failed) return retval; 
				if (state.backtracking == 0) stream_HEXVAL.Add(HEXVAL11);

				DebugLocation(46, 26);
				NEWLINE12=(IToken)Match(input,NEWLINE,Follow._NEWLINE_in_stat699); if (state.failed) return retval; 
				if (state.backtracking == 0) stream_NEWLINE.Add(NEWLINE12);



				{
				// AST REWRITE
				// elements: structunion, HEXVAL
				// token labels: 
				// rule labels: retval
				// token list labels: 
				// rule list labels: 
				// wildcard labels: 
				if (state.backtracking == 0) {
				retval.Tree = root_0;
				RewriteRuleSubtreeStream stream_retval=new RewriteRuleSubtreeStream(adaptor,"rule retval",retval!=null?retval.Tree:null);

				root_0 = (object)adaptor.Nil();
				// 46:34: -> ^( STRUCTUNION structunion ^( HEXADDR HEXVAL ) )
				{
					DebugLocation(46, 37);
					// CosmicSharp.g:46:37: ^( STRUCTUNION structunion ^( HEXADDR HEXVAL ) )
					{
					object root_1 = (object)adaptor.Nil();
					DebugLocation(46, 39);
					// Builds STRUCTUNION(structunion, HEXADDR(HEXVAL)).
					root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(STRUCTUNION, "STRUCTUNION"), root_1);

					DebugLocation(46, 51);
					adaptor.AddChild(root_1, stream_structunion.NextTree());
					DebugLocation(46, 63);
					// CosmicSharp.g:46:63: ^( HEXADDR HEXVAL )
					{
					object root_2 = (object)adaptor.Nil();
					DebugLocation(46, 65);
					root_2 = (object)adaptor.BecomeRoot((object)adaptor.Create(HEXADDR, "HEXADDR"), root_2);

					DebugLocation(46, 73);
					adaptor.AddChild(root_2, stream_HEXVAL.NextNode());

					adaptor.AddChild(root_1, root_2);
					}

					adaptor.AddChild(root_0, root_1);
					}

				}

				retval.Tree = root_0;
				}
				}

				}
				break;
			case 5:
				DebugEnterAlt(5);
				// CosmicSharp.g:47:4: function
				{
				DebugLocation(47, 4);
				// Function block: the whole multi-line form is parsed by function.
				PushFollow(Follow._function_in_stat733);
				function13=function();
				PopFollow();
				if (state.failed) return retval;
				if (state.backtracking == 0) stream_function.Add(function13.Tree);


				{
				// AST REWRITE
				// elements: function
				// token labels: 
				// rule labels: retval
				// token list labels: 
				// rule list labels: 
				// wildcard labels: 
				if (state.backtracking == 0) {
				retval.Tree = root_0;
				RewriteRuleSubtreeStream stream_retval=new RewriteRuleSubtreeStream(adaptor,"rule retval",retval!=null?retval.Tree:null);

				root_0 = (object)adaptor.Nil();
				// 47:13: -> ^( FUNC function )
				{
					DebugLocation(47, 16);
					// CosmicSharp.g:47:16: ^( FUNC function )
					{
					object root_1 = (object)adaptor.Nil();
					DebugLocation(47, 18);
					root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(FUNC, "FUNC"), root_1);

					DebugLocation(47, 23);
					// function returns a nil list of FUNCHDR and CHILDREN. AddChild with a nil
					// tree adopts its children, so the result is FUNC(FUNCHDR, CHILDREN) and not
					// FUNC(nil).
					adaptor.AddChild(root_1, stream_function.NextTree());

					adaptor.AddChild(root_0, root_1);
					}

				}

				retval.Tree = root_0;
				}
				}

				}
				break;
			case 6:
				DebugEnterAlt(6);
				// CosmicSharp.g:48:4: FILENAME NEWLINE
				{
				DebugLocation(48, 4);
				// Source file line: FILENAME then NEWLINE, rewritten to SOURCEFILE(FILENAME).
				FILENAME14=(IToken)Match(input,FILENAME,Follow._FILENAME_in_stat761); if (state.failed) return retval; 
				if (state.backtracking == 0) stream_FILENAME.Add(FILENAME14);

				DebugLocation(48, 13);
				NEWLINE15=(IToken)Match(input,NEWLINE,Follow._NEWLINE_in_stat763); if (state.failed) return retval; 
				if (state.backtracking == 0) stream_NEWLINE.Add(NEWLINE15);



				{
				// AST REWRITE
				// elements: FILENAME
				// token labels: 
				// rule labels: retval
				// token list labels: 
				// rule list labels: 
				// wildcard labels: 
				if (state.backtracking == 0) {
				retval.Tree = root_0;
				RewriteRuleSubtreeStream stream_retval=new RewriteRuleSubtreeStream(adaptor,"rule retval",retval!=null?retval.Tree:null);

				root_0 = (object)adaptor.Nil();
				// 48:21: -> ^( SOURCEFILE FILENAME )
				{
					DebugLocation(48, 24);
					// CosmicSharp.g:48:24: ^( SOURCEFILE FILENAME )
					{
					object root_1 = (object)adaptor.Nil();
					DebugLocation(48, 26);
					root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(SOURCEFILE, "SOURCEFILE"), root_1);

					DebugLocation(48, 37);
					adaptor.AddChild(root_1, stream_FILENAME.NextNode());

					adaptor.AddChild(root_0, root_1);
					}

				}

				retval.Tree = root_0;
				}
				}

				}
				break;

			}
			retval.Stop = (IToken)input.LT(-1);

			if (state.backtracking == 0) {
			retval.Tree = (object)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
			}
		}
		catch (RecognitionException re)
		{
			// Errors are recovered here, so one bad line yields an error node and prog continues
			// with the next statement if its first token is in prog's lookahead set.
			ReportError(re);
			Recover(input,re);
			retval.Tree = (object)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);

		}
		finally
		{
			TraceOut("stat", 2);
			LeaveRule("stat", 2);
			LeaveRule_stat();
			if (state.backtracking > 0) { Memoize(input, 2, stat_StartIndex); }

		}
		DebugLocation(49, 1);
		} finally { DebugExitRule(GrammarFileName, "stat"); }
		return retval;

	}
	// $ANTLR end "stat"
	// $ANTLR start "datatype"
	// CosmicSharp.g:118:1: datatype : ( simpledt -> ^( SIMPLEDATATYPE simpledt ) | structuniondt ( id )? -> ^( COMPLEXDATATYPE ^( structuniondt ( id )? ) ) | OPENPAREN simpledt CLOSEPAREN ENUM ( ID )? -> ^( COMPLEXDATATYPE ^( ENUM ( ID )? simpledt ) ) );
	[GrammarRule("datatype")]
	private AstParserRuleReturnScope<object, IToken> datatype()
	{
		// Parses a data type in one of three forms chosen by the first token. A simple type
		// keyword gives SIMPLEDATATYPE(keyword). STRUCT or UNION with an optional id gives
		// COMPLEXDATATYPE(keyword(id)). OPENPAREN simpledt CLOSEPAREN ENUM with an optional ID
		// gives COMPLEXDATATYPE(ENUM(ID, simpledt)). SIGNED, UNSIGNED and storage keywords are
		// rejected here.
		EnterRule_datatype();
		EnterRule("datatype", 14);
		TraceIn("datatype", 14);
		AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
		retval.Start = (IToken)input.LT(1);
		int datatype_StartIndex = input.Index;

		object root_0 = default(object);

		IToken OPENPAREN100 = default(IToken);
		IToken CLOSEPAREN102 = default(IToken);
		IToken ENUM103 = default(IToken);
		IToken ID104 = default(IToken);
		AstParserRuleReturnScope<object, IToken> simpledt97 = default(AstParserRuleReturnScope<object, IToken>);
		AstParserRuleReturnScope<object, IToken> structuniondt98 = default(AstParserRuleReturnScope<object, IToken>);
		AstParserRuleReturnScope<object, IToken> id99 = default(AstParserRuleReturnScope<object, IToken>);
		AstParserRuleReturnScope<object, IToken> simpledt101 = default(AstParserRuleReturnScope<object, IToken>);

		object OPENPAREN100_tree = default(object);
		object CLOSEPAREN102_tree = default(object);
		object ENUM103_tree = default(object);
		object ID104_tree = default(object);
		RewriteRuleITokenStream stream_ENUM=new RewriteRuleITokenStream(adaptor,"token ENUM");
		RewriteRuleITokenStream stream_CLOSEPAREN=new RewriteRuleITokenStream(adaptor,"token CLOSEPAREN");
		RewriteRuleITokenStream stream_OPENPAREN=new RewriteRuleITokenStream(adaptor,"token OPENPAREN");
		RewriteRuleITokenStream stream_ID=new RewriteRuleITokenStream(adaptor,"token ID");
		RewriteRuleSubtreeStream stream_simpledt=new RewriteRuleSubtreeStream(adaptor,"rule simpledt");
		RewriteRuleSubtreeStream stream_structuniondt=new RewriteRuleSubtreeStream(adaptor,"rule structuniondt");
		RewriteRuleSubtreeStream stream_id=new RewriteRuleSubtreeStream(adaptor,"rule id");
		try { DebugEnterRule(GrammarFileName, "datatype");
		DebugLocation(118, 1);
		try
		{
			// Memo shortcut for rule 14 while speculating.
			if (state.backtracking > 0 && AlreadyParsedRule(input, 14)) { return retval; }

			// CosmicSharp.g:119:2: ( simpledt -> ^( SIMPLEDATATYPE simpledt ) | structuniondt ( id )? -> ^( COMPLEXDATATYPE ^( structuniondt ( id )? ) ) | OPENPAREN simpledt CLOSEPAREN ENUM ( ID )? -> ^( COMPLEXDATATYPE ^( ENUM ( ID )? simpledt ) ) )
			int alt34=3;
			try { DebugEnterDecision(34, false);
			switch (input.LA(1))
			{
			case CHAR:
			case DOUBLE:
			case FLOAT:
			case INT:
			case LONG:
			case SHORT:
			case VOID:
				{
				alt34 = 1;
				}
				break;
			case STRUCT:
			case UNION:
				{
				alt34 = 2;
				}
				break;
			case OPENPAREN:
				{
				alt34 = 3;
				}
				break;
			default:
				{
					if (state.backtracking>0) {state.failed=true; return retval;}
					NoViableAltException nvae = new NoViableAltException("", 34, 0, input, 1);
					DebugRecognitionException(nvae);
					throw nvae;
				}
			}

			} finally { DebugExitDecision(34); }
			switch (alt34)
			{
			case 1:
				DebugEnterAlt(1);
				// CosmicSharp.g:119:4: simpledt
				{
				DebugLocation(119, 4);
				PushFollow(Follow._simpledt_in_datatype2045);
				simpledt97=simpledt();
				PopFollow();
				if (state.failed) return retval;
				if (state.backtracking == 0) stream_simpledt.Add(simpledt97.Tree);


				{
				// AST REWRITE
				// elements: simpledt
				// token labels: 
				// rule labels: retval
				// token list labels: 
				// rule list labels: 
				// wildcard labels: 
				if (state.backtracking == 0) {
				retval.Tree = root_0;
				RewriteRuleSubtreeStream stream_retval=new RewriteRuleSubtreeStream(adaptor,"rule retval",retval!=null?retval.Tree:null);

				root_0 = (object)adaptor.Nil();
				// 119:13: -> ^( SIMPLEDATATYPE simpledt )
				{
					DebugLocation(119, 16);
					// CosmicSharp.g:119:16: ^( SIMPLEDATATYPE simpledt )
					{
					object root_1 = (object)adaptor.Nil();
					DebugLocation(119, 18);
					root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(SIMPLEDATATYPE, "SIMPLEDATATYPE"), root_1);

					DebugLocation(119, 33);
					adaptor.AddChild(root_1, stream_simpledt.NextTree());

					adaptor.AddChild(root_0, root_1);
					}

				}

				retval.Tree = root_0;
				}
				}

				}
				break;
			case 2:
				DebugEnterAlt(2);
				// CosmicSharp.g:120:4: structuniondt ( id )?
				{
				DebugLocation(120, 4);
				PushFollow(Follow._structuniondt_in_datatype2074);
				structuniondt98=structuniondt();
				PopFollow();
				if (state.failed) return retval;
				if (state.backtracking == 0) stream_structuniondt.Add(structuniondt98.Tree);
				DebugLocation(120, 18);
				// CosmicSharp.g:120:18: ( id )?
				int alt32=2;
				try { DebugEnterSubRule(32);
				try { DebugEnterDecision(32, false);
				int LA32_1 = input.LA(1);

				// The optional id is taken only when up to three tokens of lookahead show it is a
				// name. The first token must be one id can match. The second must be in the listed
				// set, or be AT or OFFSET followed by ARRAYDIM, AT, OFFSET or SETOFPAREN. Example:
				// STRUCT ID ID takes the first ID as the name, while STRUCT AT HEXVAL takes no
				// name and leaves AT for what follows the type.
				if (((LA32_1>=ARG && LA32_1<=ARGUMENT)||LA32_1==AT||LA32_1==BITFIELD||(LA32_1>=FRAME && LA32_1<=FROM)||LA32_1==ID||LA32_1==LINES||LA32_1==MOVED||LA32_1==OFFSET||(LA32_1>=REGA && LA32_1<=REGX)))
				{
					switch (input.LA(2))
					{
					case ARG:
					case ARGUMENT:
					case ASTERISK:
					case BITFIELD:
					case FRAME:
					case FROM:
					case ID:
					case LINES:
					case MOVED:
					case OPENPAREN:
					case REGA:
					case REGISTER:
					case REGX:
						{
						alt32 = 1;
						}
						break;
					case AT:
						{
						int LA32_3 = input.LA(3);

						if ((LA32_3==ARRAYDIM||LA32_3==AT||LA32_3==OFFSET||LA32_3==SETOFPAREN))
						{
							alt32 = 1;
						}
						}
						break;
					case OFFSET:
						{
						int LA32_3 = input.LA(3);

						if ((LA32_3==ARRAYDIM||LA32_3==AT||LA32_3==OFFSET||LA32_3==SETOFPAREN))
						{
							alt32 = 1;
						}
						}
						break;
					}

				}
				} finally { DebugExitDecision(32); }
				switch (alt32)
				{
				case 1:
					DebugEnterAlt(1);
					// CosmicSharp.g:120:18: id
					{
					DebugLocation(120, 18);
					PushFollow(Follow._id_in_datatype2076);
					id99=id();
					PopFollow();
					if (state.failed) return retval;
					if (state.backtracking == 0) stream_id.Add(id99.Tree);

					}
					break;

				}
				} finally { DebugExitSubRule(32); }



				{
				// AST REWRITE
				// elements: structuniondt, id
				// token labels: 
				// rule labels: retval
				// token list labels: 
				// rule list labels: 
				// wildcard labels: 
				if (state.backtracking == 0) {
				retval.Tree = root_0;
				RewriteRuleSubtreeStream stream_retval=new RewriteRuleSubtreeStream(adaptor,"rule retval",retval!=null?retval.Tree:null);

				root_0 = (object)adaptor.Nil();
				// 120:22: -> ^( COMPLEXDATATYPE ^( structuniondt ( id )? ) )
				{
					DebugLocation(120, 25);
					// CosmicSharp.g:120:25: ^( COMPLEXDATATYPE ^( structuniondt ( id )? ) )
					{
					object root_1 = (object)adaptor.Nil();
					DebugLocation(120, 27);
					root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(COMPLEXDATATYPE, "COMPLEXDATATYPE"), root_1);

					DebugLocation(120, 43);
					// CosmicSharp.g:120:43: ^( structuniondt ( id )? )
					{
					object root_2 = (object)adaptor.Nil();
					DebugLocation(120, 45);
					// The STRUCT or UNION node from structuniondt becomes the root and carries the
					// optional name as its child: COMPLEXDATATYPE(STRUCT(id)), or
					// COMPLEXDATATYPE(UNION) without a name.
					root_2 = (object)adaptor.BecomeRoot(stream_structuniondt.NextNode(), root_2);

					DebugLocation(120, 59);
					// CosmicSharp.g:120:59: ( id )?
					if (stream_id.HasNext)
					{
						DebugLocation(120, 59);
						adaptor.AddChild(root_2, stream_id.NextTree());

					}
					stream_id.Reset();

					adaptor.AddChild(root_1, root_2);
					}

					adaptor.AddChild(root_0, root_1);
					}

				}

				retval.Tree = root_0;
				}
				}

				}
				break;
			case 3:
				DebugEnterAlt(3);
				// CosmicSharp.g:121:4: OPENPAREN simpledt CLOSEPAREN ENUM ( ID )?
				{
				DebugLocation(121, 4);
				// Enum form: in the input the parenthesised simple type comes before ENUM and the
				// optional name, but in the tree it is placed after the name.
				OPENPAREN100=(IToken)Match(input,OPENPAREN,Follow._OPENPAREN_in_datatype2111); if (state.failed) return retval; 
				if (state.backtracking == 0) stream_OPENPAREN.Add(OPENPAREN100);

				DebugLocation(121, 14);
				PushFollow(Follow._simpledt_in_datatype2113);
				simpledt101=simpledt();
				PopFollow();
				if (state.failed) return retval;
				if (state.backtracking == 0) stream_simpledt.Add(simpledt101.Tree);
				DebugLocation(121, 23);
				CLOSEPAREN102=(IToken)Match(input,CLOSEPAREN,Follow._CLOSEPAREN_in_datatype2115); if (state.failed) return retval; 
				if (state.backtracking == 0) stream_CLOSEPAREN.Add(CLOSEPAREN102);

				DebugLocation(121, 34);
				ENUM103=(IToken)Match(input,ENUM,Follow._ENUM_in_datatype2117); if (state.failed) return retval; 
				if (state.backtracking == 0) stream_ENUM.Add(ENUM103);

				DebugLocation(121, 39);
				// CosmicSharp.g:121:39: ( ID )?
				int alt33=2;
				try { DebugEnterSubRule(33);
				try { DebugEnterDecision(33, false);
				int LA33_1 = input.LA(1);

				// Same three-token test as for the struct name, except that the first token must
				// be ID itself.
				if ((LA33_1==ID))
				{
					switch (input.LA(2))
					{
					case ARG:
					case ARGUMENT:
					case ASTERISK:
					case BITFIELD:
					case FRAME:
					case FROM:
					case ID:
					case LINES:
					case MOVED:
					case OPENPAREN:
					case REGA:
					case REGISTER:
					case REGX:
						{
						alt33 = 1;
						}
						break;
					case AT:
						{
						int LA33_3 = input.LA(3);

						if ((LA33_3==ARRAYDIM||LA33_3==AT||LA33_3==OFFSET||LA33_3==SETOFPAREN))
						{
							alt33 = 1;
						}
						}
						break;
					case OFFSET:
						{
						int LA33_3 = input.LA(3);

						if ((LA33_3==ARRAYDIM||LA33_3==AT||LA33_3==OFFSET||LA33_3==SETOFPAREN))
						{
							alt33 = 1;
						}
						}
						break;
					}

				}
				} finally { DebugExitDecision(33); }
				switch (alt33)
				{
				case 1:
					DebugEnterAlt(1);
					// CosmicSharp.g:121:39: ID
					{
					DebugLocation(121, 39);
					ID104=(IToken)Match(input,ID,Follow._ID_in_datatype2119); if (state.failed) return retval; 
					if (state.backtracking == 0) stream_ID.Add(ID104);


					}
					break;

				}
				} finally { DebugExitSubRule(33); }



				{
				// AST REWRITE
				// elements: ENUM, ID, simpledt
				// token labels: 
				// rule labels: retval
				// token list labels: 
				// rule list labels: 
				// wildcard labels: 
				if (state.backtracking == 0) {
				retval.Tree = root_0;
				RewriteRuleSubtreeStream stream_retval=new RewriteRuleSubtreeStream(adaptor,"rule retval",retval!=null?retval.Tree:null);

				root_0 = (object)adaptor.Nil();
				// 121:43: -> ^( COMPLEXDATATYPE ^( ENUM ( ID )? simpledt ) )
				{
					DebugLocation(121, 46);
					// CosmicSharp.g:121:46: ^( COMPLEXDATATYPE ^( ENUM ( ID )? simpledt ) )
					{
					object root_1 = (object)adaptor.Nil();
					DebugLocation(121, 48);
					root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(COMPLEXDATATYPE, "COMPLEXDATATYPE"), root_1);

					DebugLocation(121, 64);
					// CosmicSharp.g:121:64: ^( ENUM ( ID )? simpledt )
					{
					object root_2 = (object)adaptor.Nil();
					DebugLocation(121, 66);
					// The ENUM token becomes the root, with the optional ID first and the simple
					// type last. OPENPAREN INT CLOSEPAREN ENUM ID gives COMPLEXDATATYPE(ENUM(ID,
					// INT)); without the ID it gives COMPLEXDATATYPE(ENUM(INT)).
					root_2 = (object)adaptor.BecomeRoot(stream_ENUM.NextNode(), root_2);

					DebugLocation(121, 71);
					// CosmicSharp.g:121:71: ( ID )?
					if (stream_ID.HasNext)
					{
						DebugLocation(121, 71);
						adaptor.AddChild(root_2, stream_ID.NextNode());

					}
					stream_ID.Reset();
					DebugLocation(121, 75);
					adaptor.AddChild(root_2, stream_simpledt.NextTree());

					adaptor.AddChild(root_1, root_2);
					}

					adaptor.AddChild(root_0, root_1);
					}

				}

				retval.Tree = root_0;
				}
				}

				}
				break;

			}
			retval.Stop = (IToken)input.LT(-1);

			if (state.backtracking == 0) {
			retval.Tree = (object)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
			}
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (object)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);

		}
		finally
		{
			TraceOut("datatype", 14);
			LeaveRule("datatype", 14);
			LeaveRule_datatype();
			if (state.backtracking > 0) { Memoize(input, 14, datatype_StartIndex); }

		}
		DebugLocation(122, 1);
		} finally { DebugExitRule(GrammarFileName, "datatype"); }
		return retval;

	}
	// $ANTLR end "datatype"
	[Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_simpledt() {}
	[Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_simpledt() {}
	// $ANTLR start "simpledt"
	// CosmicSharp.g:124:1: simpledt : ( CHAR | DOUBLE | FLOAT | INT | LONG | SHORT | VOID );
	[GrammarRule("simpledt")]
	private AstParserRuleReturnScope<object, IToken> simpledt()
	{
		// Matches exactly one of CHAR, DOUBLE, FLOAT, INT, LONG, SHORT or VOID with a set test on
		// one token. The consumed token becomes the only child of a nil root, which
		// post-processing reduces to that token's node. Any other token raises
		// MismatchedSetException, or sets state.failed while speculating.
		EnterRule_simpledt();
		EnterRule("simpledt", 15);
		TraceIn("simpledt", 15);
		AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
		retval.Start = (IToken)input.LT(1);
		int simpledt_StartIndex = input.Index;

		object root_0 = default(object);

		IToken set105 = default(IToken);

		object set105_tree = default(object);
		try { DebugEnterRule(GrammarFileName, "simpledt");
		DebugLocation(124, 1);
		try
		{
			if (state.backtracking > 0 && AlreadyParsedRule(input, 15)) { return retval; }

			// CosmicSharp.g:125:2: ( CHAR | DOUBLE | FLOAT | INT | LONG | SHORT | VOID )
			DebugEnterAlt(1);
			// CosmicSharp.g:
			{
			root_0 = (object)adaptor.Nil();

			DebugLocation(125, 2);

			set105=(IToken)input.LT(1);
			if (input.LA(1)==CHAR||input.LA(1)==DOUBLE||input.LA(1)==FLOAT||input.LA(1)==INT||input.LA(1)==LONG||input.LA(1)==SHORT||input.LA(1)==VOID)
			{
				input.Consume();
				if (state.backtracking == 0) adaptor.AddChild(root_0, (object)adaptor.Create(set105));
				// After a good match, error recovery mode is cleared so that later errors are
				// reported again, and the failure flag is reset.
				state.errorRecovery=false;state.failed=false;
			}
			else
			{
				if (state.backtracking>0) {state.failed=true; return retval;}
				MismatchedSetException mse = new MismatchedSetException(null,input);
				DebugRecognitionException(mse);
				throw mse;
			}


			}

			retval.Stop = (IToken)input.LT(-1);

			if (state.backtracking == 0) {
			retval.Tree = (object)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
			}
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (object)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);

		}
		finally
		{
			TraceOut("simpledt", 15);
			LeaveRule("simpledt", 15);
			LeaveRule_simpledt();
			if (state.backtracking > 0) { Memoize(input, 15, simpledt_StartIndex); }

		}
		DebugLocation(126, 1);
		} finally { DebugExitRule(GrammarFileName, "simpledt"); }
		return retval;

	}
	// $ANTLR end "simpledt"
	[Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_structuniondt() {}
	[Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_structuniondt() {}
	// $ANTLR start "structuniondt"
	// CosmicSharp.g:128:1: structuniondt : ( STRUCT | UNION );
	[GrammarRule("structuniondt")]
	private AstParserRuleReturnScope<object, IToken> structuniondt()
	{
		// Accepts STRUCT or UNION as a single token node, with the same set test as simpledt.
		EnterRule_structuniondt();
		EnterRule("structuniondt", 16);
		TraceIn("structuniondt", 16);
		AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
		retval.Start = (IToken)input.LT(1);
		int structuniondt_StartIndex = input.Index;

		object root_0 = default(object);

		IToken set106 = default(IToken);

		object set106_tree = default(object);
		try { DebugEnterRule(GrammarFileName, "structuniondt");
		DebugLocation(128, 1);
		try
		{
			if (state.backtracking > 0 && AlreadyParsedRule(input, 16)) { return retval; }

			// CosmicSharp.g:129:2: ( STRUCT | UNION )
			DebugEnterAlt(1);
			// CosmicSharp.g:
			{
			root_0 = (object)adaptor.Nil();

			DebugLocation(129, 2);

			set106=(IToken)input.LT(1);
			if (input.LA(1)==STRUCT||input.LA(1)==UNION)
			{
				input.Consume();
				if (state.backtracking == 0) adaptor.AddChild(root_0, (object)adaptor.Create(set106));
				state.errorRecovery=false;state.failed=false;
			}
			else
			{
				if (state.backtracking>0) {state.failed=true; return retval;}
				MismatchedSetException mse = new MismatchedSetException(null,input);
				DebugRecognitionException(mse);
				throw mse;
			}


			}

			retval.Stop = (IToken)input.LT(-1);

			if (state.backtracking == 0) {
			retval.Tree = (object)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
			}
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (object)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);

		}
		finally
		{
			TraceOut("structuniondt", 16);
			LeaveRule("structuniondt", 16);
			LeaveRule_structuniondt();
			if (state.backtracking > 0) { Memoize(input, 16, structuniondt_StartIndex); }

		}
		DebugLocation(130, 1);
		} finally { DebugExitRule(GrammarFileName, "structuniondt"); }
		return retval;

	}
	// $ANTLR end "structuniondt"
	[Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_typemodifier() {}
	[Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_typemodifier() {}
	// $ANTLR start "typemodifier"
	// CosmicSharp.g:132:1: typemodifier : ( SIGNED | UNSIGNED );
	[GrammarRule("typemodifier")]
	private AstParserRuleReturnScope<object, IToken> typemodifier()
	{
		// Accepts SIGNED or UNSIGNED as a single token node.
		EnterRule_typemodifier();
		EnterRule("typemodifier", 17);
		TraceIn("typemodifier", 17);
		AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
		retval.Start = (IToken)input.LT(1);
		int typemodifier_StartIndex = input.Index;

		object root_0 = default(object);

		IToken set107 = default(IToken);

		object set107_tree = default(object);
		try { DebugEnterRule(GrammarFileName, "typemodifier");
		DebugLocation(132, 1);
		try
		{
			if (state.backtracking > 0 && AlreadyParsedRule(input, 17)) { return retval; }

			// CosmicSharp.g:133:2: ( SIGNED | UNSIGNED )
			DebugEnterAlt(1);
			// CosmicSharp.g:
			{
			root_0 = (object)adaptor.Nil();

			DebugLocation(133, 2);

			set107=(IToken)input.LT(1);
			if (input.LA(1)==SIGNED||input.LA(1)==UNSIGNED)
			{
				input.Consume();
				if (state.backtracking == 0) adaptor.AddChild(root_0, (object)adaptor.Create(set107));
				state.errorRecovery=false;state.failed=false;
			}
			else
			{
				if (state.backtracking>0) {state.failed=true; return retval;}
				MismatchedSetException mse = new MismatchedSetException(null,input);
				DebugRecognitionException(mse);
				throw mse;
			}


			}

			retval.Stop = (IToken)input.LT(-1);

			if (state.backtracking == 0) {
			retval.Tree = (object)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
			}
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (object)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);

		}
		finally
		{
			TraceOut("typemodifier", 17);
			LeaveRule("typemodifier", 17);
			LeaveRule_typemodifier();
			if (state.backtracking > 0) { Memoize(input, 17, typemodifier_StartIndex); }

		}
		DebugLocation(134, 1);
		} finally { DebugExitRule(GrammarFileName, "typemodifier"); }
		return retval;

	}
	// $ANTLR end "typemodifier"
	[Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_ctypespecifier() {}
	[Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_ctypespecifier() {}
	// $ANTLR start "ctypespecifier"
	// CosmicSharp.g:136:1: ctypespecifier : ( STATIC | REGISTER );
	[GrammarRule("ctypespecifier")]
	private AstParserRuleReturnScope<object, IToken> ctypespecifier()
	{
		// Accepts STATIC or REGISTER as a single token node.
		EnterRule_ctypespecifier();
		EnterRule("ctypespecifier", 18);
		TraceIn("ctypespecifier", 18);
		AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
		retval.Start = (IToken)input.LT(1);
		int ctypespecifier_StartIndex = input.Index;

		object root_0 = default(object);

		IToken set108 = default(IToken);

		object set108_tree = default(object);
		try { DebugEnterRule(GrammarFileName, "ctypespecifier");
		DebugLocation(136, 1);
		try
		{
			if (state.backtracking > 0 && AlreadyParsedRule(input, 18)) { return retval; }

			// CosmicSharp.g:137:2: ( STATIC | REGISTER )
			DebugEnterAlt(1);
			// CosmicSharp.g:
			{
			root_0 = (object)adaptor.Nil();

			DebugLocation(137, 2);

			set108=(IToken)input.LT(1);
			if (input.LA(1)==REGISTER||input.LA(1)==STATIC)
			{
				input.Consume();
				if (state.backtracking == 0) adaptor.AddChild(root_0, (object)adaptor.Create(set108));
				state.errorRecovery=false;state.failed=false;
			}
			else
			{
				if (state.backtracking>0) {state.failed=true; return retval;}
				MismatchedSetException mse = new MismatchedSetException(null,input);
				DebugRecognitionException(mse);
				throw mse;
			}


			}

			retval.Stop = (IToken)input.LT(-1);

			if (state.backtracking == 0) {
			retval.Tree = (object)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
			}
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (object)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);

		}
		finally
		{
			TraceOut("ctypespecifier", 18);
			LeaveRule("ctypespecifier", 18);
			LeaveRule_ctypespecifier();
			if (state.backtracking > 0) { Memoize(input, 18, ctypespecifier_StartIndex); }

		}
		DebugLocation(138, 1);
		} finally { DebugExitRule(GrammarFileName, "ctypespecifier"); }
		return retval;

	}
	// $ANTLR end "ctypespecifier"
	[Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_typespecifier() {}
	[Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_typespecifier() {}
	// $ANTLR start "typespecifier"
	// CosmicSharp.g:140:1: typespecifier : ( ABSOLUTE | ARG | ARGUMENT | AUTO );
	[GrammarRule("typespecifier")]
	private AstParserRuleReturnScope<object, IToken> typespecifier()
	{
		// Accepts ABSOLUTE, ARG, ARGUMENT or AUTO as a single token node.
		EnterRule_typespecifier();
		EnterRule("typespecifier", 19);
		TraceIn("typespecifier", 19);
		AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
		retval.Start = (IToken)input.LT(1);
		int typespecifier_StartIndex = input.Index;

		object root_0 = default(object);

		IToken set109 = default(IToken);

		object set109_tree = default(object);
		try { DebugEnterRule(GrammarFileName, "typespecifier");
		DebugLocation(140, 1);
		try
		{
			if (state.backtracking > 0 && AlreadyParsedRule(input, 19)) { return retval; }

			// CosmicSharp.g:141:2: ( ABSOLUTE | ARG | ARGUMENT | AUTO )
			DebugEnterAlt(1);
			// CosmicSharp.g:
			{
			root_0 = (object)adaptor.Nil();

			DebugLocation(141, 2);

			set109=(IToken)input.LT(1);
			// ABSOLUTE..ARGUMENT spans codes 4 to 6, which covers ABSOLUTE, ARG and ARGUMENT.
			if ((input.LA(1)>=ABSOLUTE && input.LA(1)<=ARGUMENT)||input.LA(1)==AUTO)
			{
				input.Consume();
				if (state.backtracking == 0) adaptor.AddChild(root_0, (object)adaptor.Create(set109));
				state.errorRecovery=false;state.failed=false;
			}
			else
			{
				if (state.backtracking>0) {state.failed=true; return retval;}
				MismatchedSetException mse = new MismatchedSetException(null,input);
				DebugRecognitionException(mse);
				throw mse;
			}


			}

			retval.Stop = (IToken)input.LT(-1);

			if (state.backtracking == 0) {
			retval.Tree = (object)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
			}
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (object)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);

		}
		finally
		{
			TraceOut("typespecifier", 19);
			LeaveRule("typespecifier", 19);
			LeaveRule_typespecifier();
			if (state.backtracking > 0) { Memoize(input, 19, typespecifier_StartIndex); }

		}
		DebugLocation(142, 1);
		} finally { DebugExitRule(GrammarFileName, "typespecifier"); }
		return retval;

	}
	// $ANTLR end "typespecifier"
	[Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_synpred4_CosmicSharp_fragment() {}
	[Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_synpred4_CosmicSharp_fragment() {}

	// $ANTLR start synpred4_CosmicSharp
	private void synpred4_CosmicSharp_fragment()
	{
		// A recognition-only copy of stat's variable form, run through EvaluatePredicate to test
		// whether the next tokens form var AT HEXVAL NEWLINE. It builds no tree and reports a
		// mismatch only through state.failed. The caller rewinds the input afterwards, so its
		// consumption never persists.
		EnterRule_synpred4_CosmicSharp_fragment();
		EnterRule("synpred4_CosmicSharp_fragment", 23);
		TraceIn("synpred4_CosmicSharp_fragment", 23);
		try
		{
			// CosmicSharp.g:45:4: ( var AT HEXVAL NEWLINE )
			DebugEnterAlt(1);
			// CosmicSharp.g:45:4: var AT HEXVAL NEWLINE
			{
			DebugLocation(45, 4);
			PushFollow(Follow._var_in_synpred4_CosmicSharp653);
			var();
			PopFollow();
			// Each step stops at the first failure, so later matches never run on misaligned
			// input.
			if (state.failed) return;
			DebugLocation(45, 8);
			Match(input,AT,Follow._AT_in_synpred4_CosmicSharp655); if (state.failed) return;
			DebugLocation(45, 11);
			Match(input,HEXVAL,Follow._HEXVAL_in_synpred4_CosmicSharp657); if (state.failed) return;
			DebugLocation(45, 18);
			Match(input,NEWLINE,Follow._NEWLINE_in_synpred4_CosmicSharp659); if (state.failed) return;

			}

		}
		finally
		{
			TraceOut("synpred4_CosmicSharp_fragment", 23);
			LeaveRule("synpred4_CosmicSharp_fragment", 23);
			LeaveRule_synpred4_CosmicSharp_fragment();
		}
	}
	// $ANTLR end synpred4_CosmicSharp
	#endregion Rules

	public override void ReportError(RecognitionException e)
	{
		// Keeps the base behaviour of displaying the error and also adds the exception to errors.
		// The base call skips the display while error recovery is active, but the exception is
		// still added here.
		base.ReportError(e);
		errors.Add(e);
	}

	/// <summary>
	/// Opens the named file and parses its underlying stream; the reader is disposed after Go has
	/// copied the bytes.
	/// </summary>
	public ParserReport Go(string filename)
	{
		using (System.IO.StreamReader reader = new System.IO.StreamReader(filename))
			return Go(reader.BaseStream);
	}

	/// <summary>
	/// Wraps the byte array in a MemoryStream and parses it.
	/// </summary>
	public ParserReport Go(byte[] fileArray)
	{
		return Go(new System.IO.MemoryStream(fileArray));
	}

	/// <summary>
	/// Parses a whole listing into a ParserReport. The stream's bytes are copied, lexed by
	/// CosmicSharpLexer, buffered in a CommonTokenStream and parsed from prog. On success the
	/// report holds the tree and the token stream. If an exception escapes the rules, both are null
	/// and the exception is kept instead. Errors is set in both cases.
	/// </summary>
	public ParserReport Go(System.IO.Stream fileStream)
	{
		ParserReport report = new ParserReport();

		ANTLRInputStream stream = null;
		CosmicSharpLexer lex = null;
		CommonTokenStream tokenStream = null;

		// The input is copied into a fresh MemoryStream sized to the byte count returned by
		// Tools.GetStreamBytes.
		byte[] buf = Tools.GetStreamBytes(fileStream);
		System.IO.MemoryStream filestream = new System.IO.MemoryStream(buf.Length);
		filestream.Write(buf, 0, buf.Length);
		// Writing leaves the position at the end, so the copy is rewound before ANTLRInputStream
		// reads it.
		filestream.Seek(0, System.IO.SeekOrigin.Begin);

		try
		{
			stream = new ANTLRInputStream(filestream);
			lex = new CosmicSharpLexer(stream);
			tokenStream = new CommonTokenStream(lex);
			// The token stream must be attached before prog runs, since every rule reads through
			// input.
			this.TokenStream = tokenStream;
			var ret = prog();
			// The cast holds because the constructors install CommonTreeAdaptor. The tree is null
			// when the input has only blank or NOGLOBALS lines, and is an error node when prog
			// itself failed, for example on empty input.
			report.Ast = (CommonTree)ret.Tree;
			report.TokenStream = tokenStream;
			report.UnexpectedException = null;
		}
		catch (System.Exception e)
		{
			report.Ast = null;
			report.TokenStream = null;
			report.UnexpectedException = e;
		}
		finally
		{
			// Runs on both paths, so syntax errors collected before a failure are still reported.
			report.Errors = errors;
		}

		return report;
	}
}

} // namespace Sytavio.Libraries.Symbol.CosmicTools
