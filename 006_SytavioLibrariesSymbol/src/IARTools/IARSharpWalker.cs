// $ANTLR 3.4 C:\\Projects\\Symbol.Net\\IAR\\IARSharpWalker.g 2011-01-12 15:14:56

// The variable 'variable' is assigned but its value is never used.
#pragma warning disable 168, 219
// Unreachable code detected.
#pragma warning disable 162

using Sytavio.Libraries.Symbol.Common; 

using System;
using Antlr.Runtime;
using Hashtable = System.Collections.Hashtable;

using Antlr.Runtime.Tree;


namespace  Sytavio.Libraries.Symbol.IARTools 
{
[System.CLSCompliant(false)]
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "3.4")]
public class IARSharpWalker : TreeParser, Sytavio.Libraries.Symbol.Common.IWalker 
{
	public const int EOF=-1;
	public const int BEGIN=4;
	public const int END=5;
	public const int HEXDIGIT=6;
	public const int HEXVAL=7;
	public const int ID=8;
	public const int LETTER=9;
	public const int NEWLINE=10;
	public const int VAR=11;
	public const int WS=12;

	private Sytavio.Libraries.Symbol.Common.SymbolFileType type;
	public Sytavio.Libraries.Symbol.Common.SymbolFileType WorkingFormat
	{
		get { return type; }
		set
		{
			type = value;
		}
	}


	public Sytavio.Libraries.Symbol.Common.StructUnionLookUpTable GlobalStructUnionLookUpTable = new Sytavio.Libraries.Symbol.Common.StructUnionLookUpTable();
	public Sytavio.Libraries.Symbol.Common.ItemsTable<Sytavio.Libraries.Symbol.Common.Variable> GlobalVariables = new Sytavio.Libraries.Symbol.Common.ItemsTable<Sytavio.Libraries.Symbol.Common.Variable>();
	public Sytavio.Libraries.Symbol.Common.ItemsTable<Sytavio.Libraries.Symbol.Common.Function> Functions = new Sytavio.Libraries.Symbol.Common.ItemsTable<Sytavio.Libraries.Symbol.Common.Function>();
	public Sytavio.Libraries.Symbol.Common.ItemsTable<Sytavio.Libraries.Symbol.Common.SourceFile> SourceFileList = new Sytavio.Libraries.Symbol.Common.ItemsTable<Sytavio.Libraries.Symbol.Common.SourceFile>();

	public IARSharpWalker()
		: base((ITreeNodeStream)null) {
	}
	
	public WalkerReport Walk(ParserReport parserReport)
	{
		WalkerReport report = new WalkerReport();

		CommonTreeNodeStream nodes = null;

		try
		{
		nodes = new CommonTreeNodeStream(parserReport.Ast);
		nodes.TokenStream = (ITokenStream)parserReport.TokenStream;
		this.SetTreeNodeStream(nodes);
		prog();

		report.UnexpectedException = null;
		}
		catch ( Exception ex ) 
		{
			report.UnexpectedException = ex;
		}
		finally
		{
		// Set the present results.
		report.SourceFileList = this.SourceFileList;
		report.GlobalVariables = this.GlobalVariables;
		report.Functions = this.Functions;
		report.GlobalStructUnionLookUpTable = this.GlobalStructUnionLookUpTable;
		report.FileType = this.WorkingFormat;
		}

		return report;
	}
		
	
	


    	public IARSharpWalker(ITreeNodeStream input)
    		: this(input, new RecognizerSharedState()) {
    	}
    	public IARSharpWalker(ITreeNodeStream input, RecognizerSharedState state)
    		: base(input, state) {
    		OnCreated();
    	}
		

	public override string[] TokenNames {
		get { return IARSharpWalker.tokenNames; }
	}

	public override string GrammarFileName {
		get { return "E:\\Projects\\sidekick-client-application\\Symbol.Net\\IAR\\IARSharpWalker.g"; }
	}


	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void OnCreated()
	{
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule(string ruleName, int ruleIndex)
	{
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule(string ruleName, int ruleIndex)
	{
	}


	#region Rules




	#region ENTER Rule "prog"
	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_prog()
	{
	}
	#endregion ENTER Rule "prog"

	#region LEAVE Rule "prog"
	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_prog()
	{
	}
	#endregion LEAVE Rule "prog"
	[GrammarRule("prog")]
	private void prog()
	{
		EnterRule_prog();
		EnterRule("prog", 1);
		TraceIn("prog", 1);
		try
		{
			// C:\\Projects\\Symbol.Net\\IAR\\IARSharpWalker.g:37:5: ( BEGIN NEWLINE ( stat )* END NEWLINE )
			DebugEnterAlt(1);
			{
			DebugLocation(38, 5);
			Match(input,BEGIN,Follow._BEGIN_in_prog49); 
			DebugLocation(38, 13);
			Match(input,NEWLINE,Follow._NEWLINE_in_prog51); 
			DebugLocation(38, 21);
			// C:\\Projects\\Symbol.Net\\IAR\\IARSharpWalker.g:38:21: ( stat )*
			while (true)
			{
				int alt1 = 2;
				int LA1_0 = input.LA(1);

				if ((LA1_0 == VAR))
				{
					alt1 = 1;
				}

				if (alt1 != 1)
					break;

				// C:\\Projects\\Symbol.Net\\IAR\\IARSharpWalker.g:39:7: stat
				DebugLocation(39, 7);
				PushFollow(Follow._stat_in_prog53);
				stat();
				PopFollow();
			}

			DebugLocation(40, 5);
			Match(input,END,Follow._END_in_prog56); 
			DebugLocation(40, 13);
			Match(input,NEWLINE,Follow._NEWLINE_in_prog58); 

			}
		}
		catch (RecognitionException e)
		{
				ReportError(e);
				Recover(input,e);
		}
		finally
		{
			TraceOut("prog", 1);
			LeaveRule("prog", 1);
			LeaveRule_prog();
		}
		DebugLocation(41, 5);

		}


	#region ENTER Rule "stat"
	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_stat()
	{
	}
	#endregion ENTER Rule "stat"

	#region LEAVE Rule "stat"
	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_stat()
	{
	}
	#endregion LEAVE Rule "stat"
	[GrammarRule("stat")]
	private void stat()
	{
		EnterRule_stat();
		EnterRule("stat", 2);
		TraceIn("stat", 2);

		CommonTree HEXVAL1 = default(CommonTree);
		IARSharpWalker.id_return id2 = default(IARSharpWalker.id_return);


		Sytavio.Libraries.Symbol.Common.Variable variable = new Sytavio.Libraries.Symbol.Common.Variable();
		
		try
		{
			// C:\\Projects\\Symbol.Net\\IAR\\IARSharpWalker.g:55:5: ( ^( VAR id HEXVAL ) )
			DebugEnterAlt(1);
			// C:\\Projects\\Symbol.Net\\IAR\\IARSharpWalker.g:56:5: ^( VAR id HEXVAL )
			{
			DebugLocation(56, 5);
			Match(input,VAR,Follow._VAR_in_stat94); 
			DebugLocation(56, 9);
			Match(input, TokenTypes.Down, null); 
			DebugLocation(56, 11);
			PushFollow(Follow._id_in_stat96);
			id2 = id();
			PopFollow();

			DebugLocation(56, 14);
			HEXVAL1=(CommonTree)Match(input,HEXVAL,Follow._HEXVAL_in_stat98); 

			Match(input, TokenTypes.Up, null); DebugLocation(57, 6);
			variable.ID = (id2 != null ? id2.name : null);
							
							variable.SetAddr(true, (HEXVAL1 != null ? HEXVAL1.Text : null));
							
							variable.SetLineCharPos((id2 != null ? id2.line : 0), (id2 != null ? id2.charpos : 0));
							
							this.GlobalVariables.Add(variable);
						

			}
		}
		catch (RecognitionException e)
		{
				ReportError(e);
				Recover(input,e);
		}
		finally
		{
			TraceOut("stat", 2);
			LeaveRule("stat", 2);
			LeaveRule_stat();
		}
		DebugLocation(66, 5);

		}


	#region ENTER Rule "id"
	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_id()
	{
	}
	#endregion ENTER Rule "id"

	#region LEAVE Rule "id"
	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_id()
	{
	}
	#endregion LEAVE Rule "id"
	[GrammarRule("id")]
	private IARSharpWalker.id_return id()
	{
		EnterRule_id();
		EnterRule("id", 3);
		TraceIn("id", 3);
		IARSharpWalker.id_return retval = new IARSharpWalker.id_return();
		retval.Start = (CommonTree)input.LT(1);

		CommonTree set3 = default(CommonTree);

		try 
    	{
    		DebugEnterAlt(1);
    		// C:\\Projects\\Symbol.Net\\IAR\\IARSharpWalker.g:69:5: (set3= BEGIN | END | ID )
    		{
    			DebugLocation(69, 5);
    			set3 = (CommonTree)input.LT(1);
    			if ( (input.LA(1) >= BEGIN && input.LA(1) <= END) || input.LA(1) == ID ) 
    			{
    				input.Consume();
    				state.errorRecovery = false;

    			}
    			else 
    			{
    				MismatchedSetException mse = new MismatchedSetException(null,input);
    				DebugRecognitionException(mse);
    				throw mse;
    			}


    		}

    		DebugLocation(70, 5);
    		 retval.name = (set3 != null ? set3.Text : null);retval.line = set3.Line;retval.charpos = set3.CharPositionInLine; 
    	}
		catch (RecognitionException e)
		{
				ReportError(e);
				Recover(input,e);
		}
		finally
		{
            TraceOut("id", 3);
            LeaveRule("id", 3);
            LeaveRule_id();
        }
        DebugLocation(75, 5);
        return retval;

		}

    #endregion

	internal static readonly string[] tokenNames = new string[] {
		"<invalid>", 
		"<EOR>", 
		"<DOWN>", 
		"<UP>", 
		"BEGIN", 
		"END", 
		"HEXDIGIT", 
		"HEXVAL", 
		"ID", 
		"LETTER", 
		"NEWLINE", 
		"VAR", 
		"WS"
	};

	private static readonly bool[] decisionCanBacktrack = new bool[0];

	private sealed class id_return : TreeRuleReturnScope<CommonTree>
	{
		public string name;
		public int line;
		public int charpos;
	}
 

	#region DFA

	#endregion

	#region Follow sets
	private static class Follow
	{
		public static readonly BitSet _BEGIN_in_prog49 = new BitSet(new ulong[]{0x400UL});
		public static readonly BitSet _NEWLINE_in_prog51 = new BitSet(new ulong[]{0x820UL});
		public static readonly BitSet _stat_in_prog53 = new BitSet(new ulong[]{0x820UL});
		public static readonly BitSet _END_in_prog56 = new BitSet(new ulong[]{0x400UL});
		public static readonly BitSet _NEWLINE_in_prog58 = new BitSet(new ulong[]{0x2UL});
		public static readonly BitSet _VAR_in_stat94 = new BitSet(new ulong[]{0x4UL});
		public static readonly BitSet _id_in_stat96 = new BitSet(new ulong[]{0x80UL});
		public static readonly BitSet _HEXVAL_in_stat98 = new BitSet(new ulong[]{0x8UL});
		public static readonly BitSet _set_in_id127 = new BitSet(new ulong[]{0x2UL});
	}
	#endregion

}
}
