using System.Diagnostics;
using Antlr.Runtime;
using System.Collections.Generic;

using Stack = System.Collections.Generic.Stack<object>;
using List = System.Collections.IList;
using ArrayList = System.Collections.Generic.List<object>;
using System;
using System.CodeDom.Compiler;

namespace Sytavio.Libraries.Symbol.IARTools
{
using System;

[System.CodeDom.Compiler.GeneratedCodeAttribute("ANTLR", "3.4")]
[System.CLSCompliant(false)]
public class IARSharpLexer : Lexer {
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

	private DFA5 dfa5;

	public IARSharpLexer()
	{
	}

	public IARSharpLexer( ICharStream input )
		: this( input, new RecognizerSharedState() )
	{
	}

	public IARSharpLexer( ICharStream input, RecognizerSharedState state )
		: base( input, state )
	{
	}

	public override string GrammarFileName
	{
		get { return "C:\\Shigoto\\MKS\\Tools\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\IAR\\IARSharp.g"; }
	}

	[Conditional("ANTLR_TRACE")]
	protected virtual void OnCreated()
	{
	}

	[Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule( string ruleName, int ruleIndex )
	{
	}

	[Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule( string ruleName, int ruleIndex )
	{
	}

	[Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_BEGIN() {}
	[Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_BEGIN() {}

	// $ANTLR start "BEGIN"
	[GrammarRule("BEGIN")]
	private void mBEGIN()
	{
		int _type = BEGIN;
		int _channel = 0;

		Match( "BEGIN" );


		this.state.type = _type;
		this.state.channel = _channel;
	}
	// $ANTLR end "BEGIN"

	[Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_END() {}
	[Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_END() {}

	// $ANTLR start "END"
	[GrammarRule("END")]
	private void mEND()
	{
		int _type = END;
		int _channel = 0;

		Match( "END" );


		this.state.type = _type;
		this.state.channel = _channel;
	}
	// $ANTLR end "END"

	[Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_HEXDIGIT() {}
	[Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_HEXDIGIT() {}

	// $ANTLR start "HEXDIGIT"
	[GrammarRule("HEXDIGIT")]
	private void mHEXDIGIT()
	{
		if ( ( input.LA(1) >= '0' && input.LA(1) <= '9' ) || ( input.LA(1) >= 'A' && input.LA(1) <= 'F' ) )
		{
			input.Consume();
		}
		else
		{
			MismatchedSetException mse = new MismatchedSetException(null,input);
			Recover(mse);
			throw mse;
		}

	}
	// $ANTLR end "HEXDIGIT"

	[Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_LETTER() {}
	[Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_LETTER() {}

	// $ANTLR start "LETTER"
	[GrammarRule("LETTER")]
	private void mLETTER()
	{
		if ( input.LA(1) == '#' || input.LA(1) == '?' || ( input.LA(1) >= 'A' && input.LA(1) <= 'Z' ) || input.LA(1) == '_' || ( input.LA(1) >= 'a' && input.LA(1) <= 'z' ) )
		{
			input.Consume();
		}
		else
		{
			MismatchedSetException mse = new MismatchedSetException(null,input);
			Recover(mse);
			throw mse;
		}

	}
	// $ANTLR end "LETTER"

	[Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_HEXVAL() {}
	[Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_HEXVAL() {}

	// $ANTLR start "HEXVAL"
	[GrammarRule("HEXVAL")]
	private void mHEXVAL()
	{
		int _type = HEXVAL;
		int _channel = 0;


		int cnt1=0;
		while (true)
		{
			int alt1=2;
			int LA1_0 = input.LA(1);

			if ( ((LA1_0 >= '0' && LA1_0 <= '9')||(LA1_0 >= 'A' && LA1_0 <= 'F')) )
			{
				alt1 = 1;
			}


			if ( alt1 == 1 )
			{
				if ( (input.LA(1) >= '0' && input.LA(1) <= '9')||(input.LA(1) >= 'A' && input.LA(1) <= 'F') )
				{
					input.Consume();
				}
				else
				{
					MismatchedSetException mse = new MismatchedSetException(null,input);
					Recover(mse);
					throw mse;
				}
			}
			else
			{
				if ( cnt1 >= 1 )
					break;

				EarlyExitException eee = new EarlyExitException(1, input);
				throw eee;
			}
			cnt1++;
		}

		Match('H');

	  Text = Text.Substring(0, Text.Length - 1);


		this.state.type = _type;
		this.state.channel = _channel;
	}
	// $ANTLR end "HEXVAL"

	[Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_ID() {}
	[Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_ID() {}

	// $ANTLR start "ID"
	[GrammarRule("ID")]
	private void mID()
	{
		int _type = ID;
		int _channel = 0;


		if (!( CharPositionInLine > 5 )) throw new FailedPredicateException(input, "ID", "CharPositionInLine > 5");

		mLETTER();

		while (true)
		{
			int alt3=2;
			int LA3_0 = input.LA(1);

			if ( (LA3_0 == ' '||LA3_0 == '#'||(LA3_0 >= '0' && LA3_0 <= ':')||LA3_0 == '?'||(LA3_0 >= 'A' && LA3_0 <= 'Z')||LA3_0 == '_'||(LA3_0 >= 'a' && LA3_0 <= 'z')) )
			{
				alt3=1;
			}

			if ( alt3 != 1 )
				break;

			input.Consume();
		}




		this.state.type = _type;
		this.state.channel = _channel;
	}
	// $ANTLR end "ID"

	[Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_NEWLINE() {}
	[Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_NEWLINE() {}

	// $ANTLR start "NEWLINE"
	[GrammarRule("NEWLINE")]
	private void mNEWLINE()
	{
		int _type = NEWLINE;
		int _channel = 0;


		int alt4=2;
		int LA4_0 = input.LA(1);

		if ( (LA4_0 == '\r') )
		{
			alt4=1;
		}
		switch (alt4)
		{
		case 1:
			{
			Match('\r');
			}
			break;

		}


		Match("\n"); 




		this.state.type = _type;
		this.state.channel = _channel;
	}
	// $ANTLR end "NEWLINE"

	[Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_WS() {}
	[Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_WS() {}

	// $ANTLR start "WS"
	[GrammarRule("WS")]
	private void mWS()
	{
		int _type = WS;
		int _channel = 0;


		int cnt5=0;
		while (true)
		{
			int alt5=2;
			int LA5_0 = input.LA(1);

			if ( (LA5_0 == '\t' || LA5_0 == ' ') )
			{
				alt5 = 1;
			}


			if ( alt5 == 1 )
			{
				if ( input.LA(1) == '\t' || input.LA(1) == ' ' )
				{
					input.Consume();
				}
				else
				{
					MismatchedSetException mse = new MismatchedSetException(null,input);
					Recover(mse);
					throw mse;
				}
			}
			else
			{
				if ( cnt5 >= 1 )
					break;

				EarlyExitException eee = new EarlyExitException(4, input);
				throw eee;
			}
			cnt5++;
		}



		_channel = TokenChannels.Hidden;


		this.state.type = _type;
		this.state.channel = _channel;
	}
	// $ANTLR end "WS"

	public override void mTokens()
	{
		int alt6=6;
		try { alt6 = dfa5.Predict(input); }
		catch (NoViableAltException nvae) {
			throw;
		}
		switch (alt6)
		{
		case 1:
			{
			mBEGIN(); 


			}
			break;
		case 2:
			{
			mEND(); 


			}
			break;
		case 3:
			{
			mHEXVAL(); 


			}
			break;
		case 4:
			{
			mID(); 


			}
			break;
		case 5:
			{
			mNEWLINE(); 


			}
			break;
		case 6:
			{
			mWS(); 


			}
			break;

		}
	}


	#region DFA
	private static readonly bool[] decisionCanBacktrack = new bool[0];

	protected override void InitDFAs()
	{
		base.InitDFAs();
		dfa5 = new DFA5( this, SpecialStateTransition5 );
	}

	class DFA5 : DFA
	{
		const string DFA5_eotS =
			"\u0001\uffff\u0003\u0005\u0004\uffff\u0001\u0005\u0001\u000d\u0003\u0005"+
			"\u0001\uffff\u0001\u0010\u0001\u0005\u0001\uffff\u0001\u0013\u0003\uffff";
		const string DFA5_eofS =
			"\u0015\uffff";
		const string DFA5_minS =
			"\u0001\u0009\u0003\u0030\u0004\uffff\u0001\u0030\u0001\u0020\u0001\u0030"+
			"\u0001\u0044\u0001\u0049\u0001\u0000\u0001\u0020\u0001\u004e\u0001\u0000"+
			"\u0001\u0020\u0001\uffff\u0001\u0000\u0001\uffff";
		const string DFA5_maxS =
			"\u0001\u007a\u0001\u0048\u0001\u004e\u0001\u0048\u0004\uffff\u0001\u0048"+
			"\u0001\u007a\u0001\u0048\u0001\u0044\u0001\u0049\u0001\u0000\u0001\u007a"+
			"\u0001\u004e\u0001\u0000\u0001\u007a\u0001\uffff\u0001\u0000\u0001\uffff";
		const string DFA5_acceptS =
			"\u0004\uffff\u0001\u0003\u0001\u0004\u0001\u0005\u0001\u0006\u000a\uffff"+
			"\u0001\u0002\u0001\uffff\u0001\u0001";
		const string DFA5_specialS =
			"\u0001\u0000\u0001\u0004\u0001\u000a\u0001\u000c\u0004\uffff\u0001\u0003"+
			"\u0001\u000d\u0001\u000b\u0001\u0007\u0001\u0001\u0001\u0009\u0001\u0005"+
			"\u0001\u0002\u0001\u0008\u0001\u000e\u0001\uffff\u0001\u0006\u0001\uffff";
		static readonly string[] DFA5_transitionS = {
			"\u0001\u0007\u0001\u0006\u0002\uffff\u0001\u0006\u0012\uffff\u0001\u0007"+
			"\u0002\uffff\u0001\u0005\u000c\uffff\u000a\u0004\u0005\uffff\u0001\u0005"+
			"\u0001\uffff\u0001\u0003\u0001\u0001\u0002\u0003\u0001\u0002\u0001\u0003"+
			"\u0014\u0005\u0004\uffff\u0001\u0005\u0001\uffff\u001a\u0005",
			"\u000a\u000a\u0007\uffff\u0004\u000a\u0001\u0008\u0001\u000a\u0001\uffff"+
			"\u0001\u0009",
			"\u000a\u000a\u0007\uffff\u0006\u000a\u0001\uffff\u0001\u0009\u0005\uffff"+
			"\u0001\u000b",
			"\u000a\u000a\u0007\uffff\u0006\u000a\u0001\uffff\u0001\u0009",
			"",
			"",
			"",
			"",
			"\u000a\u000a\u0007\uffff\u0006\u000a\u0001\u000c\u0001\u0009",
			"\u0001\u0005\u0002\uffff\u0001\u0005\u000c\uffff\u000b\u0005\u0004\uffff"+
			"\u0001\u0005\u0001\uffff\u001a\u0005\u0004\uffff\u0001\u0005\u0001\uffff"+
			"\u001a\u0005",
			"\u000a\u000a\u0007\uffff\u0006\u000a\u0001\uffff\u0001\u0009",
			"\u0001\u000e",
			"\u0001\u000f",
			"\u0001\uffff",
			"\u0001\u0005\u0002\uffff\u0001\u0005\u000c\uffff\u000b\u0005\u0004\uffff"+
			"\u0001\u0005\u0001\uffff\u001a\u0005\u0004\uffff\u0001\u0005\u0001\uffff"+
			"\u001a\u0005",
			"\u0001\u0011",
			"\u0001\uffff",
			"\u0001\u0005\u0002\uffff\u0001\u0005\u000c\uffff\u000b\u0005\u0004\uffff"+
			"\u0001\u0005\u0001\uffff\u001a\u0005\u0004\uffff\u0001\u0005\u0001\uffff"+
			"\u001a\u0005",
			"",
			"\u0001\uffff",
			"",
			};

		static readonly short[] DFA5_eot = DFA.UnpackEncodedString(DFA5_eotS);
		static readonly short[] DFA5_eof = DFA.UnpackEncodedString(DFA5_eofS);
		static readonly char[] DFA5_min = DFA.UnpackEncodedStringToUnsignedChars(DFA5_minS);
		static readonly char[] DFA5_max = DFA.UnpackEncodedStringToUnsignedChars(DFA5_maxS);
		static readonly short[] DFA5_accept = DFA.UnpackEncodedString(DFA5_acceptS);
		static readonly short[] DFA5_special = DFA.UnpackEncodedString(DFA5_specialS);
		static readonly short[][] DFA5_transition;

		static DFA5()
		{
			int numStates = DFA5_transitionS.Length;
			DFA5_transition = new short[numStates][];
			for ( int i=0; i < numStates; i++ )
			{
				DFA5_transition[i] = DFA.UnpackEncodedString(DFA5_transitionS[i]);
			}
		}

		public DFA5( BaseRecognizer recognizer, SpecialStateTransitionHandler specialStateTransition )
			: base(specialStateTransition)
		{
			this.recognizer = recognizer;
			this.decisionNumber = 5;
			this.eot = DFA5_eot;
			this.eof = DFA5_eof;
			this.min = DFA5_min;
			this.max = DFA5_max;
			this.accept = DFA5_accept;
			this.special = DFA5_special;
			this.transition = DFA5_transition;
		}

		public override string Description
		{
			get { return "1:1: Tokens : ( BEGIN | END | HEXVAL | ID | NEWLINE | WS );"; }
		}

		public override void Error(NoViableAltException nvae)
		{

		}
	}

	int SpecialStateTransition5(DFA dfa, int s, IIntStream _input) //throws NoViableAltException
	{
		IIntStream input = _input;
		int _s = s;
		s = -1;
		int LA5_1 = input.LA(1);
		int index5_1 = input.Index;
		switch (_s)
		{
		case 0:
			{
				input.Rewind();
				if ((LA5_1=='B')) {s = 1;}

				else if ((LA5_1=='E')) {s = 2;}

				else if ((LA5_1=='A'||(LA5_1>='C' && LA5_1<='D')||LA5_1=='F')) {s = 3;}

				else if (((LA5_1>='0' && LA5_1<='9'))) {s = 4;}

				else if ((LA5_1=='#'||LA5_1=='?'||(LA5_1>='G' && LA5_1<='Z')||LA5_1=='_'||(LA5_1>='a' && LA5_1<='z')) && (( CharPositionInLine > 5 ))) {s = 5;}

				else if ((LA5_1=='\n'||LA5_1=='\r')) {s = 6;}

				else if ((LA5_1=='\t'||LA5_1==' ')) {s = 7;}

				input.Seek(index5_1);
				break;
			}
		case 1:
			{
				input.Rewind();
				if ((LA5_1=='I')) {s = 15;}

				else s = 5;

				input.Seek(index5_1);
				break;
			}
		case 2:
			{
				input.Rewind();
				if ((LA5_1=='N')) {s = 17;}

				else s = 5;

				input.Seek(index5_1);
				break;
			}
		case 3:
			{
				input.Rewind();
				if ((LA5_1=='G')) {s = 12;}

				else if ((LA5_1=='H')) {s = 9;}

				else if (((LA5_1>='0' && LA5_1<='9')||(LA5_1>='A' && LA5_1<='F'))) {s = 10;}

				else s = 5;

				input.Seek(index5_1);
				break;
			}
		case 4:
			{
				input.Rewind();
				if ((LA5_1=='E')) {s = 8;}

				else if ((LA5_1=='H')) {s = 9;}

				else if (((LA5_1>='0' && LA5_1<='9')||(LA5_1>='A' && LA5_1<='D')||LA5_1=='F')) {s = 10;}

				else s = 5;

				input.Seek(index5_1);
				break;
			}
		case 5:
			{
				input.Rewind();
				if ((LA5_1==' '||LA5_1=='#'||(LA5_1>='0' && LA5_1<=':')||LA5_1=='?'||(LA5_1>='A' && LA5_1<='Z')||LA5_1=='_'||(LA5_1>='a' && LA5_1<='z')) && (( CharPositionInLine > 5 ))) {s = 5;}

				else s = 16;

				input.Seek(index5_1);
				break;
			}
		case 6:
			{
				input.Rewind();
				if ((!((( CharPositionInLine > 5 ))))) {s = 20;}

				else if ((( CharPositionInLine > 5 ))) {s = 5;}

				input.Seek(index5_1);
				break;
			}
		case 7:
			{
				input.Rewind();
				if ((LA5_1=='D')) {s = 14;}

				else s = 5;

				input.Seek(index5_1);
				break;
			}
		case 8:
			{
				input.Rewind();
				if ((!((( CharPositionInLine > 5 ))))) {s = 18;}

				else if ((( CharPositionInLine > 5 ))) {s = 5;}

				input.Seek(index5_1);
				break;
			}
		case 9:
			{
				input.Rewind();
				if ((!((( CharPositionInLine > 5 ))))) {s = 4;}

				else if ((( CharPositionInLine > 5 ))) {s = 5;}

				input.Seek(index5_1);
				break;
			}
		case 10:
			{
				input.Rewind();
				if ((LA5_1=='N')) {s = 11;}

				else if ((LA5_1=='H')) {s = 9;}

				else if (((LA5_1>='0' && LA5_1<='9')||(LA5_1>='A' && LA5_1<='F'))) {s = 10;}

				else s = 5;

				input.Seek(index5_1);
				break;
			}
		case 11:
			{
				input.Rewind();
				if ((LA5_1=='H')) {s = 9;}

				else if (((LA5_1>='0' && LA5_1<='9')||(LA5_1>='A' && LA5_1<='F'))) {s = 10;}

				else s = 5;

				input.Seek(index5_1);
				break;
			}
		case 12:
			{
				input.Rewind();
				if ((LA5_1=='H')) {s = 9;}

				else if (((LA5_1>='0' && LA5_1<='9')||(LA5_1>='A' && LA5_1<='F'))) {s = 10;}

				else s = 5;

				input.Seek(index5_1);
				break;
			}
		case 13:
			{
				input.Rewind();
				if ((LA5_1==' '||LA5_1=='#'||(LA5_1>='0' && LA5_1<=':')||LA5_1=='?'||(LA5_1>='A' && LA5_1<='Z')||LA5_1=='_'||(LA5_1>='a' && LA5_1<='z')) && (( CharPositionInLine > 5 ))) {s = 5;}

				else s = 13;

				input.Seek(index5_1);
				break;
			}
		case 14:
			{
				input.Rewind();
				if ((LA5_1==' '||LA5_1=='#'||(LA5_1>='0' && LA5_1<=':')||LA5_1=='?'||(LA5_1>='A' && LA5_1<='Z')||LA5_1=='_'||(LA5_1>='a' && LA5_1<='z')) && (( CharPositionInLine > 5 ))) {s = 5;}

				else s = 19;

				input.Seek(index5_1);
				break;
			}

		default:
			break;
		}

		if (s >= 0)
			return s;

		NoViableAltException nvae = new NoViableAltException(dfa.Description, 5, _s, input);
		dfa.Error(nvae);
		throw nvae;
	}
	#endregion DFA

}
}
