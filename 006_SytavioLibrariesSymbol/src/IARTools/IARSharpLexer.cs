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
			"\u0015\uffff";
		const string DFA5_eofS =
			"\u0015\uffff";
		const string DFA5_minS =
			"";
		const string DFA5_maxS =
			"";
		const string DFA5_acceptS =
			"";
		const string DFA5_specialS =
			"";
		static readonly string[] DFA5_transitionS = {
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"\u0001\u000e",
			"\u0001\u000f",
			"\u0001\uffff",
			"",
			"\u0001\u0011",
			"\u0001\uffff",
			"",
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
		switch ( s )
		{
			case 0:
				int LA5_15 = input.LA(1);
				int index5_15 = input.Index;
				input.Rewind();

				s = -1;
				if ( (( CharPositionInLine <= 5 )) ) { s = 20; }

				else if ( (( CharPositionInLine > 5 )) ) { s = 5; }

				input.Seek(index5_15);
				if ( s >= 0 ) return s;
				break;
			case 1:
				int LA5_16 = input.LA(1);
				int index5_16 = input.Index;
				input.Rewind();

				s = -1;
				if ( (LA5_16 == ' ' || LA5_16 == '#' || (LA5_16 >= '0' && LA5_16 <= ':') || LA5_16 == '?' || (LA5_16 >= 'A' && LA5_16 <= 'Z') || LA5_16 == '_' || (LA5_16 >= 'a' && LA5_16 <= 'z')) && ( CharPositionInLine > 5 )) { s = 5; }

				else s = 16;

				input.Seek(index5_16);
				if ( s >= 0 ) return s;
				break;
			case 2:
				int LA5_4 = input.LA(1);
				int index5_4 = input.Index;
				input.Rewind();

				s = -1;
				if ( (( CharPositionInLine <= 5 )) ) { s = 4; }

				else if ( (( CharPositionInLine > 5 )) ) { s = 5; }

				input.Seek(index5_4);
				if ( s >= 0 ) return s;
				break;
			case 3:
				int LA5_18 = input.LA(1);
				int index5_18 = input.Index;
				input.Rewind();

				s = -1;
				if ( (( CharPositionInLine <= 5 )) ) { s = 18; }

				else if ( (( CharPositionInLine > 5 )) ) { s = 5; }

				input.Seek(index5_18);
				if ( s >= 0 ) return s;
				break;
			case 4:
				int LA5_3 = input.LA(1);
				int index5_3 = input.Index;
				input.Rewind();

				s = -1;
				if ( (LA5_3 == 'N') ) { s = 11; }

				else if ( (LA5_3 == 'H') ) { s = 9; }

				else if ( ((LA5_3 >= '0' && LA5_3 <= '9')||(LA5_3 >= 'A' && LA5_3 <= 'F')) ) { s = 10; }

				else s = 5;

				input.Seek(index5_3);
				if ( s >= 0 ) return s;
				break;
			case 5:
				int LA5_1 = input.LA(1);
				int index5_1 = input.Index;
				input.Rewind();

				s = -1;
				if ( (LA5_1 == 'B') ) { s = 1; }

				else if ( (LA5_1 == 'E') ) { s = 2; }

				else if ( (LA5_1 == 'A' || (LA5_1 >= 'C' && LA5_1 <= 'D') || LA5_1 == 'F') ) { s = 3; }

				else if ( ((LA5_1 >= '0' && LA5_1 <= '9')) ) { s = 4; }

				else if ( (LA5_1 == '#' || LA5_1 == '?' || (LA5_1 >= 'G' && LA5_1 <= 'Z') || LA5_1 == '_' || (LA5_1 >= 'a' && LA5_1 <= 'z')) && ( CharPositionInLine > 5 )) { s = 5; }

				else if ( (LA5_1 == '\r' || LA5_1 == '\n') ) { s = 6; }

				else if ( (LA5_1 == '\t' || LA5_1 == ' ') ) { s = 7; }

				input.Seek(index5_1);
				if ( s >= 0 ) return s;
				break;
			case 6:
				int LA5_17 = input.LA(1);
				int index5_17 = input.Index;
				input.Rewind();

				s = -1;
				if ( (LA5_17 == 'G') ) { s = 12; }

				else if ( (LA5_17 == 'H') ) { s = 9; }

				else if ( ((LA5_17 >= '0' && LA5_17 <= '9')||(LA5_17 >= 'A' && LA5_17 <= 'F')) ) { s = 10; }

				else s = 5;

				input.Seek(index5_17);
				if ( s >= 0 ) return s;
				break;
			case 7:
				int LA5_14 = input.LA(1);
				int index5_14 = input.Index;
				input.Rewind();

				s = -1;
				if ( (LA5_14 == 'D') ) { s = 14; }

				else s = 5;

				input.Seek(index5_14);
				if ( s >= 0 ) return s;
				break;
			case 8:
				int LA5_5 = input.LA(1);
				int index5_5 = input.Index;
				input.Rewind();

				s = -1;
				if ( (LA5_5 == 'H') ) { s = 9; }

				else if ( ((LA5_5 >= '0' && LA5_5 <= '9')||(LA5_5 >= 'A' && LA5_5 <= 'F')) ) { s = 10; }

				else s = 5;

				input.Seek(index5_5);
				if ( s >= 0 ) return s;
				break;
			case 9:
				int LA5_2 = input.LA(1);
				int index5_2 = input.Index;
				input.Rewind();

				s = -1;
				if ( (LA5_2 == 'N') ) { s = 17; }

				else s = 5;

				input.Seek(index5_2);
				if ( s >= 0 ) return s;
				break;
			case 10:
				int LA5_6 = input.LA(1);
				int index5_6 = input.Index;
				input.Rewind();

				s = -1;
				if ( (LA5_6 == 'I') ) { s = 15; }

				else s = 5;

				input.Seek(index5_6);
				if ( s >= 0 ) return s;
				break;
			case 11:
				int LA5_19 = input.LA(1);
				int index5_19 = input.Index;
				input.Rewind();

				s = -1;
				if ( (LA5_19 == 'E') ) { s = 8; }

				else if ( (LA5_19 == 'H') ) { s = 9; }

				else if ( ((LA5_19 >= '0' && LA5_19 <= '9')||(LA5_19 >= 'A' && LA5_19 <= 'D')||LA5_19 == 'F') ) { s = 10; }

				else s = 5;

				input.Seek(index5_19);
				if ( s >= 0 ) return s;
				break;
			case 12:
				int LA5_7 = input.LA(1);
				int index5_7 = input.Index;
				input.Rewind();

				s = -1;
				if ( (LA5_7 == 'H') ) { s = 9; }

				else if ( ((LA5_7 >= '0' && LA5_7 <= '9')||(LA5_7 >= 'A' && LA5_7 <= 'F')) ) { s = 10; }

				else s = 5;

				input.Seek(index5_7);
				if ( s >= 0 ) return s;
				break;
			case 13:
				int LA5_13 = input.LA(1);
				int index5_13 = input.Index;
				input.Rewind();

				s = -1;
				if ( (LA5_13 == ' '||LA5_13 == '#'||(LA5_13 >= '0' && LA5_13 <= ':')||LA5_13 == '?'||(LA5_13 >= 'A' && LA5_13 <= 'Z')||LA5_13 == '_'||(LA5_13 >= 'a' && LA5_13 <= 'z')) && ( CharPositionInLine > 5 )) { s = 5; }

				else s = 19;

				input.Seek(index5_13);
				if ( s >= 0 ) return s;
				break;
			case 14:
				int LA5_20 = input.LA(1);
				int index5_20 = input.Index;
				input.Rewind();

				s = -1;
				if ( (LA5_20 == ' '||LA5_20 == '#'||(LA5_20 >= '0' && LA5_20 <= ':')||LA5_20 == '?'||(LA5_20 >= 'A' && LA5_20 <= 'Z')||LA5_20 == '_'||(LA5_20 >= 'a' && LA5_20 <= 'z')) && ( CharPositionInLine > 5 )) { s = 5; }

				else s = 13;

				input.Seek(index5_20);
				if ( s >= 0 ) return s;
				break;
		}
		NoViableAltException nvae =
			new NoViableAltException(dfa.Description, 5, _s, input);
		dfa.Error(nvae);
		throw nvae;
	}
	#endregion DFA

}
}
