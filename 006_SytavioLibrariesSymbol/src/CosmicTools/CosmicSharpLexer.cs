using System;
using Antlr.Runtime;
using System.Collections.Generic;
using Stack = System.Collections.Generic.Stack<object>;
using IList = System.Collections.IList;
using ArrayList = System.Collections.ArrayList;

namespace Sytavio.Libraries.Symbol.CosmicTools
{
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "3.4")]
[System.CLSCompliant(false)]
public class CosmicSharpLexer : Lexer {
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

    	private List<CommonToken> tokens = new List<CommonToken>();
    	
    	public override void Emit( IToken token )
    	{
    		state.token = token;
    		tokens.Add( ( CommonToken )token );
    	}
    	
    	
    	public override IToken NextToken()
    	{
    		base.NextToken();
    		
    		if( tokens.Count == 0 )
    		{
    			return new CommonToken( input, EOF, TokenChannels.Default, 0, 0 );
    		}
    		
    		CommonToken tk = tokens[ 0 ];
    		tokens.RemoveAt( 0 );
    		return tk;
    	}

    public CosmicSharpLexer() 
    {
        OnCreated();
    }

    public CosmicSharpLexer(ICharStream input)
		: this(input, new RecognizerSharedState()) {
    }

    public CosmicSharpLexer(ICharStream input, RecognizerSharedState state) 
		: base(input,state) {
        OnCreated();
    }
    public override string GrammarFileName {
    	get { return "D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g";} 
   	}

    [System.Diagnostics.Conditional("ANTLR_TRACE")]
    protected virtual void OnCreated() {
    }

    [System.Diagnostics.Conditional("ANTLR_TRACE")]
    protected virtual void EnterRule(string ruleName, int ruleIndex) {
    }
    
    [System.Diagnostics.Conditional("ANTLR_TRACE")]
    protected virtual void LeaveRule(string ruleName, int ruleIndex) {
    }

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_ABSOLUTE() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_ABSOLUTE() {
	}

	// $ANTLR start "ABSOLUTE"
	[GrammarRule("ABSOLUTE")]
	private void mABSOLUTE()
	{

				int _type = ABSOLUTE;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:91:10: ( 'absolute' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:91:12: 'absolute'
		{
		DebugLocation(91, 12);
		Match("absolute"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "ABSOLUTE"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_ARG() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_ARG() {
	}

	// $ANTLR start "ARG"
	[GrammarRule("ARG")]
	private void mARG()
	{

				int _type = ARG;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:96:10: ( 'arg' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:96:12: 'arg'
		{
		DebugLocation(96, 12);
		Match("arg"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "ARG"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_ARGUMENT() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_ARGUMENT() {
	}

	// $ANTLR start "ARGUMENT"
	[GrammarRule("ARGUMENT")]
	private void mARGUMENT()
	{

				int _type = ARGUMENT;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:101:10: ( 'argument' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:101:12: 'argument'
		{
		DebugLocation(101, 12);
		Match("argument"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "ARGUMENT"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_ASTERISK() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_ASTERISK() {
	}

	// $ANTLR start "ASTERISK"
	[GrammarRule("ASTERISK")]
	private void mASTERISK()
	{

				int _type = ASTERISK;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:106:10: ( '\\x2a' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:106:12: '\\x2a'
		{
		DebugLocation(106, 12);
		Match('*'); 

		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "ASTERISK"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_AT() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_AT() {
	}

	// $ANTLR start "AT"
	[GrammarRule("AT")]
	private void mAT()
	{

				int _type = AT;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:111:10: ( 'at' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:111:12: 'at'
		{
		DebugLocation(111, 12);
		Match("at"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "AT"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_AUTO() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_AUTO() {
	}

	// $ANTLR start "AUTO"
	[GrammarRule("AUTO")]
	private void mAUTO()
	{

				int _type = AUTO;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:116:10: ( 'auto' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:116:12: 'auto'
		{
		DebugLocation(116, 12);
		Match("auto"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "AUTO"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_BITFIELD() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_BITFIELD() {
	}

	// $ANTLR start "BITFIELD"
	[GrammarRule("BITFIELD")]
	private void mBITFIELD()
	{

				int _type = BITFIELD;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:121:10: ( 'bitfield' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:121:12: 'bitfield'
		{
		DebugLocation(121, 12);
		Match("bitfield"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "BITFIELD"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_CHAR() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_CHAR() {
	}

	// $ANTLR start "CHAR"
	[GrammarRule("CHAR")]
	private void mCHAR()
	{

				int _type = CHAR;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:126:10: ( 'char' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:126:12: 'char'
		{
		DebugLocation(126, 12);
		Match("char"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "CHAR"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_CLOSECURBRACKET() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_CLOSECURBRACKET() {
	}

	// $ANTLR start "CLOSECURBRACKET"
	[GrammarRule("CLOSECURBRACKET")]
	private void mCLOSECURBRACKET()
	{

				int _type = CLOSECURBRACKET;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:131:10: ( '}' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:131:12: '}'
		{
		DebugLocation(131, 12);
		Match('}'); 

		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "CLOSECURBRACKET"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_CLOSEPAREN() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_CLOSEPAREN() {
	}

	// $ANTLR start "CLOSEPAREN"
	[GrammarRule("CLOSEPAREN")]
	private void mCLOSEPAREN()
	{

				int _type = CLOSEPAREN;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:136:10: ( ')' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:136:12: ')'
		{
		DebugLocation(136, 12);
		Match(')'); 

		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "CLOSEPAREN"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_CLOSESQBRACKET() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_CLOSESQBRACKET() {
	}

	// $ANTLR start "CLOSESQBRACKET"
	[GrammarRule("CLOSESQBRACKET")]
	private void mCLOSESQBRACKET()
	{

				int _type = CLOSESQBRACKET;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:141:10: ( ']' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:141:12: ']'
		{
		DebugLocation(141, 12);
		Match(']'); 

		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "CLOSESQBRACKET"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_COLON() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_COLON() {
	}

	// $ANTLR start "COLON"
	[GrammarRule("COLON")]
	private void mCOLON()
	{

				int _type = COLON;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:146:10: ( ':' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:146:12: ':'
		{
		DebugLocation(146, 12);
		Match(':'); 

		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "COLON"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_DOUBLE() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_DOUBLE() {
	}

	// $ANTLR start "DOUBLE"
	[GrammarRule("DOUBLE")]
	private void mDOUBLE()
	{

				int _type = DOUBLE;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:151:10: ( 'double' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:151:12: 'double'
		{
		DebugLocation(151, 12);
		Match("double"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "DOUBLE"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_ENUM() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_ENUM() {
	}

	// $ANTLR start "ENUM"
	[GrammarRule("ENUM")]
	private void mENUM()
	{

				int _type = ENUM;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:156:10: ( 'enum' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:156:12: 'enum'
		{
		DebugLocation(156, 12);
		Match("enum"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "ENUM"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_FLOAT() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_FLOAT() {
	}

	// $ANTLR start "FLOAT"
	[GrammarRule("FLOAT")]
	private void mFLOAT()
	{

				int _type = FLOAT;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:161:10: ( 'float' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:161:12: 'float'
		{
		DebugLocation(161, 12);
		Match("float"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "FLOAT"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_FRAME() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_FRAME() {
	}

	// $ANTLR start "FRAME"
	[GrammarRule("FRAME")]
	private void mFRAME()
	{

				int _type = FRAME;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:166:10: ( 'frame' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:166:12: 'frame'
		{
		DebugLocation(166, 12);
		Match("frame"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "FRAME"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_FROM() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_FROM() {
	}

	// $ANTLR start "FROM"
	[GrammarRule("FROM")]
	private void mFROM()
	{

				int _type = FROM;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:171:10: ( 'from' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:171:12: 'from'
		{
		DebugLocation(171, 12);
		Match("from"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "FROM"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_HYPHENMINUS() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_HYPHENMINUS() {
	}

	// $ANTLR start "HYPHENMINUS"
	[GrammarRule("HYPHENMINUS")]
	private void mHYPHENMINUS()
	{

				int _type = HYPHENMINUS;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:176:10: ( '-' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:176:12: '-'
		{
		DebugLocation(176, 12);
		Match('-'); 

		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "HYPHENMINUS"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_INT() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_INT() {
	}

	// $ANTLR start "INT"
	[GrammarRule("INT")]
	private void mINT()
	{

				int _type = INT;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:181:10: ( 'int' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:181:12: 'int'
		{
		DebugLocation(181, 12);
		Match("int"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "INT"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_LASTNEWLINE() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_LASTNEWLINE() {
	}

	// $ANTLR start "LASTNEWLINE"
	[GrammarRule("LASTNEWLINE")]
	private void mLASTNEWLINE()
	{

				int _type = LASTNEWLINE;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:186:10: ( '@#$%' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:186:12: '@#$%'
		{
		DebugLocation(186, 12);
		Match("@#$%"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "LASTNEWLINE"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_LINES() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_LINES() {
	}

	// $ANTLR start "LINES"
	[GrammarRule("LINES")]
	private void mLINES()
	{

				int _type = LINES;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:191:10: ( 'lines' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:191:12: 'lines'
		{
		DebugLocation(191, 12);
		Match("lines"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "LINES"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_LONG() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_LONG() {
	}

	// $ANTLR start "LONG"
	[GrammarRule("LONG")]
	private void mLONG()
	{

				int _type = LONG;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:196:10: ( 'long' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:196:12: 'long'
		{
		DebugLocation(196, 12);
		Match("long"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "LONG"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_MOVED() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_MOVED() {
	}

	// $ANTLR start "MOVED"
	[GrammarRule("MOVED")]
	private void mMOVED()
	{

				int _type = MOVED;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:201:10: ( 'moved' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:201:12: 'moved'
		{
		DebugLocation(201, 12);
		Match("moved"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "MOVED"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_NOGLOBALS() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_NOGLOBALS() {
	}

	// $ANTLR start "NOGLOBALS"
	[GrammarRule("NOGLOBALS")]
	private void mNOGLOBALS()
	{

				int _type = NOGLOBALS;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:206:10: ( '(no globals)' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:206:12: '(no globals)'
		{
		DebugLocation(206, 12);
		Match("(no globals)"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "NOGLOBALS"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_NOLOCALS() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_NOLOCALS() {
	}

	// $ANTLR start "NOLOCALS"
	[GrammarRule("NOLOCALS")]
	private void mNOLOCALS()
	{

				int _type = NOLOCALS;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:211:10: ( '(no locals)' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:211:12: '(no locals)'
		{
		DebugLocation(211, 12);
		Match("(no locals)"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "NOLOCALS"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_OFFSET() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_OFFSET() {
	}

	// $ANTLR start "OFFSET"
	[GrammarRule("OFFSET")]
	private void mOFFSET()
	{

				int _type = OFFSET;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:216:10: ( 'offset' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:216:12: 'offset'
		{
		DebugLocation(216, 12);
		Match("offset"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "OFFSET"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_OPENCURBRACKET() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_OPENCURBRACKET() {
	}

	// $ANTLR start "OPENCURBRACKET"
	[GrammarRule("OPENCURBRACKET")]
	private void mOPENCURBRACKET()
	{

				int _type = OPENCURBRACKET;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:221:10: ( '{' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:221:12: '{'
		{
		DebugLocation(221, 12);
		Match('{'); 

		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "OPENCURBRACKET"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_OPENPAREN() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_OPENPAREN() {
	}

	// $ANTLR start "OPENPAREN"
	[GrammarRule("OPENPAREN")]
	private void mOPENPAREN()
	{

				int _type = OPENPAREN;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:226:10: ( '(' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:226:12: '('
		{
		DebugLocation(226, 12);
		Match('('); 

		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "OPENPAREN"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_OPENSQBRACKET() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_OPENSQBRACKET() {
	}

	// $ANTLR start "OPENSQBRACKET"
	[GrammarRule("OPENSQBRACKET")]
	private void mOPENSQBRACKET()
	{

				int _type = OPENSQBRACKET;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:231:10: ( '[' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:231:12: '['
		{
		DebugLocation(231, 12);
		Match('['); 

		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "OPENSQBRACKET"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_POINTER() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_POINTER() {
	}

	// $ANTLR start "POINTER"
	[GrammarRule("POINTER")]
	private void mPOINTER()
	{

				int _type = POINTER;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:236:10: ( 'pointer' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:236:12: 'pointer'
		{
		DebugLocation(236, 12);
		Match("pointer"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "POINTER"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_REGA() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_REGA() {
	}

	// $ANTLR start "REGA"
	[GrammarRule("REGA")]
	private void mREGA()
	{

				int _type = REGA;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:241:10: ( 'a' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:241:12: 'a'
		{
		DebugLocation(241, 12);
		Match('a'); 

		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "REGA"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_REGISTER() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_REGISTER() {
	}

	// $ANTLR start "REGISTER"
	[GrammarRule("REGISTER")]
	private void mREGISTER()
	{

				int _type = REGISTER;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:246:10: ( 'register' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:246:12: 'register'
		{
		DebugLocation(246, 12);
		Match("register"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "REGISTER"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_REGX() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_REGX() {
	}

	// $ANTLR start "REGX"
	[GrammarRule("REGX")]
	private void mREGX()
	{

				int _type = REGX;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:251:10: ( 'x' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:251:12: 'x'
		{
		DebugLocation(251, 12);
		Match('x'); 

		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "REGX"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_SETOFPAREN() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_SETOFPAREN() {
	}

	// $ANTLR start "SETOFPAREN"
	[GrammarRule("SETOFPAREN")]
	private void mSETOFPAREN()
	{

				int _type = SETOFPAREN;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:256:10: ( '()' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:256:12: '()'
		{
		DebugLocation(256, 12);
		Match("()"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "SETOFPAREN"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_SHORT() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_SHORT() {
	}

	// $ANTLR start "SHORT"
	[GrammarRule("SHORT")]
	private void mSHORT()
	{

				int _type = SHORT;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:261:10: ( 'short' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:261:12: 'short'
		{
		DebugLocation(261, 12);
		Match("short"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "SHORT"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_SIGNED() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_SIGNED() {
	}

	// $ANTLR start "SIGNED"
	[GrammarRule("SIGNED")]
	private void mSIGNED()
	{

				int _type = SIGNED;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:266:10: ( 'signed' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:266:12: 'signed'
		{
		DebugLocation(266, 12);
		Match("signed"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "SIGNED"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_STATIC() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_STATIC() {
	}

	// $ANTLR start "STATIC"
	[GrammarRule("STATIC")]
	private void mSTATIC()
	{

				int _type = STATIC;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:271:10: ( 'static' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:271:12: 'static'
		{
		DebugLocation(271, 12);
		Match("static"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "STATIC"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_STRUCT() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_STRUCT() {
	}

	// $ANTLR start "STRUCT"
	[GrammarRule("STRUCT")]
	private void mSTRUCT()
	{

				int _type = STRUCT;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:276:10: ( 'struct' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:276:12: 'struct'
		{
		DebugLocation(276, 12);
		Match("struct"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "STRUCT"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_TO() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_TO() {
	}

	// $ANTLR start "TO"
	[GrammarRule("TO")]
	private void mTO()
	{

				int _type = TO;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:281:10: ( 'to' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:281:12: 'to'
		{
		DebugLocation(281, 12);
		Match("to"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "TO"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_UNION() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_UNION() {
	}

	// $ANTLR start "UNION"
	[GrammarRule("UNION")]
	private void mUNION()
	{

				int _type = UNION;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:286:10: ( 'union' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:286:12: 'union'
		{
		DebugLocation(286, 12);
		Match("union"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "UNION"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_UNKNOWN() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_UNKNOWN() {
	}

	// $ANTLR start "UNKNOWN"
	[GrammarRule("UNKNOWN")]
	private void mUNKNOWN()
	{

				int _type = UNKNOWN;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:291:10: ( 'unknown' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:291:12: 'unknown'
		{
		DebugLocation(291, 12);
		Match("unknown"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "UNKNOWN"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_UNSIGNED() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_UNSIGNED() {
	}

	// $ANTLR start "UNSIGNED"
	[GrammarRule("UNSIGNED")]
	private void mUNSIGNED()
	{

				int _type = UNSIGNED;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:296:10: ( 'unsigned' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:296:12: 'unsigned'
		{
		DebugLocation(296, 12);
		Match("unsigned"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "UNSIGNED"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_VOID() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_VOID() {
	}

	// $ANTLR start "VOID"
	[GrammarRule("VOID")]
	private void mVOID()
	{

				int _type = VOID;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:301:10: ( 'void' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:301:12: 'void'
		{
		DebugLocation(301, 12);
		Match("void"); 



		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "VOID"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_HEXDIGIT() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_HEXDIGIT() {
	}

	// $ANTLR start "HEXDIGIT"
	[GrammarRule("HEXDIGIT")]
	private void mHEXDIGIT()
	{

				// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:308:10: ( '0' .. '9' | 'a' .. 'f' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:
		{
		DebugLocation(308, 10);
		if ( (input.LA(1) >= '0' && input.LA(1) <= '9') || (input.LA(1) >= 'a' && input.LA(1) <= 'f') ) 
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

	}
	// $ANTLR end "HEXDIGIT"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_LETTER() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_LETTER() {
	}

	// $ANTLR start "LETTER"
	[GrammarRule("LETTER")]
	private void mLETTER()
	{

				// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:312:10: ( 'A' .. 'Z' | 'a' .. 'z' | '_' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:
		{
		DebugLocation(312, 10);
		if ( (input.LA(1) >= 'A' && input.LA(1) <= 'Z') || input.LA(1) == '_' || (input.LA(1) >= 'a' && input.LA(1) <= 'z') ) 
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

	}
	// $ANTLR end "LETTER"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_HEXVAL() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_HEXVAL() {
	}

	// $ANTLR start "HEXVAL"
	[GrammarRule("HEXVAL")]
	private void mHEXVAL()
	{

				int _type = HEXVAL;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:321:10: ( '0x' ( HEXDIGIT )+ )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:321:12: '0x' ( HEXDIGIT )+
		{
		DebugLocation(321, 12);
		Match("0x"); 

		DebugLocation(322, 10);
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:322:10: ( HEXDIGIT )+
		int cnt1 = 0;
		try { DebugEnterSubRule(1);
		while (true)
		{
			int alt1 = 2;
			try { DebugEnterDecision(1, decisionCanBacktrack[1]);
			int LA1_0 = input.LA(1);

			if ( ((LA1_0 >= '0' && LA1_0 <= '9') || (LA1_0 >= 'a' && LA1_0 <= 'f')) )
			{
				alt1 = 1;
			}


			} finally { DebugExitDecision(1); }
			switch ( alt1 ) 
			{
			case 1:
				DebugEnterAlt(1);
				// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:
				{
				DebugLocation(322, 10);
				if ( (input.LA(1) >= '0' && input.LA(1) <= '9') || (input.LA(1) >= 'a' && input.LA(1) <= 'f') ) 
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
				break;

			default:
				if (cnt1 >= 1) goto loop1;

					EarlyExitException eee1 = new EarlyExitException( 1, input );
					DebugRecognitionException(eee1);
					throw eee1;
			}
			cnt1++;
		}
		loop1:
			;

		} finally { DebugExitSubRule(1); }

		DebugLocation(324, 5);
		 Text = Text.Substring(2, Text.Length-2); 

		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "HEXVAL"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_ID() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_ID() {
	}

	// $ANTLR start "ID"
	[GrammarRule("ID")]
	private void mID()
	{

				int _type = ID;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:328:10: ( LETTER ( LETTER | '0' .. '9' | '.' )* )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:328:12: LETTER ( LETTER | '0' .. '9' | '.' )*
		{
		DebugLocation(328, 12);
		mLETTER(); 
		DebugLocation(329, 5);
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:329:5: ( LETTER | '0' .. '9' | '.' )*
		try { DebugEnterSubRule(2);
		while (true)
		{
			int alt2 = 2;
			try { DebugEnterDecision(2, decisionCanBacktrack[2]);
			int LA2_0 = input.LA(1);

			if ( (LA2_0 == '.' || (LA2_0 >= '0' && LA2_0 <= '9') || (LA2_0 >= 'A' && LA2_0 <= 'Z') || LA2_0 == '_' || (LA2_0 >= 'a' && LA2_0 <= 'z')) )
			{
				alt2 = 1;
			}


			} finally { DebugExitDecision(2); }
			switch ( alt2 ) 
			{
			case 1:
				DebugEnterAlt(1);
				// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:
				{
				DebugLocation(329, 5);
				if ( input.LA(1) == '.' || (input.LA(1) >= '0' && input.LA(1) <= '9') || (input.LA(1) >= 'A' && input.LA(1) <= 'Z') || input.LA(1) == '_' || (input.LA(1) >= 'a' && input.LA(1) <= 'z') ) 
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
				break;

			default:
				goto loop2;
			}
		}

		loop2:
			;

		} finally { DebugExitSubRule(2); }


		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "ID"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_SOURCEFILE() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_SOURCEFILE() {
	}

	// $ANTLR start "SOURCEFILE"
	[GrammarRule("SOURCEFILE")]
	private void mSOURCEFILE()
	{

				// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:335:10: ( 'source file ' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:335:10: 'source file '
		{
		DebugLocation(335, 10);
		Match("source file "); 


		}

	}
	// $ANTLR end "SOURCEFILE"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_SOURCEFILETAG() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_SOURCEFILETAG() {
	}

	// $ANTLR start "SOURCEFILETAG"
	[GrammarRule("SOURCEFILETAG")]
	private void mSOURCEFILETAG()
	{

				// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:337:10: ( SOURCEFILE | 'C ' SOURCEFILE )
		int alt3=2;
		try { DebugEnterDecision(3, decisionCanBacktrack[3]);
		int LA3_0 = input.LA(1);

		if ( (LA3_0 == 's') )
		{
			alt3 = 1;
		}
		else if ( (LA3_0 == 'C') )
		{
			alt3 = 2;
		}
		else 
		{
		    NoViableAltException nvae = new NoViableAltException("", 3, 0, input);

		    DebugRecognitionException(nvae);
		    throw nvae;
		}
		} finally { DebugExitDecision(3); }
		switch (alt3) 
		{
		case 1:
			DebugEnterAlt(1);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:337:10: SOURCEFILE
			{
			DebugLocation(337, 10);
			mSOURCEFILE(); 

			}
			break;
		case 2:
			DebugEnterAlt(2);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:337:22: 'C ' SOURCEFILE
			{
			DebugLocation(337, 22);
			Match("C "); 

			DebugLocation(338, 6);
			mSOURCEFILE(); 

			}
			break;

		}
	}
	// $ANTLR end "SOURCEFILETAG"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_FILENAMECHARS() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_FILENAMECHARS() {
	}

	// $ANTLR start "FILENAMECHARS"
	[GrammarRule("FILENAMECHARS")]
	private void mFILENAMECHARS()
	{

				// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:341:10: (~ ( '\\u0000' .. '\\u001F' | '"' | '*' | '/' | ':' | '<' | '>' | '?' | '\\\\' ) )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:
		{
		DebugLocation(341, 10);
		if ( (input.LA(1) >= ' ' && input.LA(1) <= '!') || (input.LA(1) >= '#' && input.LA(1) <= ')') || (input.LA(1) >= '+' && input.LA(1) <= '.') || (input.LA(1) >= '0' && input.LA(1) <= '9') || input.LA(1) == ';' || input.LA(1) == '=' || (input.LA(1) >= '@' && input.LA(1) <= '[') || (input.LA(1) >= ']' && input.LA(1) <= '\uFFFF') ) 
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

	}
	// $ANTLR end "FILENAMECHARS"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_FILENAME() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_FILENAME() {
	}

	// $ANTLR start "FILENAME"
	[GrammarRule("FILENAME")]
	private void mFILENAME()
	{

				int _type = FILENAME;
				int _channel = DefaultTokenChannel;

		CommonToken FILENAMETAG1 = default(CommonToken);

		{
		DebugLocation(344, 14);
		if (!(((CharPositionInLine==0)))) {
		    throw new FailedPredicateException(input, "FILENAME", "CharPositionInLine==0");
		}
		DebugLocation(344, 35);
		int FILENAMETAG1Start7941 = CharIndex;
		int FILENAMETAG1StartLine7941 = Line;
		int FILENAMETAG1StartCharPositionInLine7941 = CharPositionInLine;
		mSOURCEFILETAG(); 
		FILENAMETAG1 = new CommonToken(input, TokenTypes.Invalid, TokenChannels.Default, FILENAMETAG1Start7941, CharIndex-1);
		FILENAMETAG1.Line = FILENAMETAG1StartLine7941; FILENAMETAG1.CharPositionInLine = FILENAMETAG1StartCharPositionInLine7941; 
		DebugLocation(345, 14);
		do 
		{
			int alt4 = 2;
			try { DebugEnterDecision(4, decisionCanBacktrack[4]);
			int LA4_0 = input.LA(1);

			if ( (LA4_0 == ':') )
			{
				int LA4_1 = input.LA(2);

				if ( ((LA4_1 >= ' ' && LA4_1 <= '!') || (LA4_1 >= '#' && LA4_1 <= ')') || (LA4_1 >= '+' && LA4_1 <= ';') || LA4_1 == '=' || (LA4_1 >= '@' && LA4_1 <= '\uFFFF')) )
				{
					alt4 = 1;
				}
			}
			else if ( ((LA4_0 >= ' ' && LA4_0 <= '!') || (LA4_0 >= '#' && LA4_0 <= ')') || (LA4_0 >= '+' && LA4_0 <= '9') || LA4_0 == ';' || LA4_0 == '=' || (LA4_0 >= '@' && LA4_0 <= '\uFFFF')) )
			{
				alt4 = 1;
			}
			} finally { DebugExitDecision(4); }
			switch ( alt4 ) 
			{
			case 1:
				DebugEnterAlt(1);
				{
				DebugLocation(345, 16);
				input.Consume();

				}
				break;

			default:
				goto loop4;
			}
		} while (true);

		loop4:
			;	// Stops C# compiler whinging that label 'loop4' has no statements
		DebugLocation(349, 7);
		mCOLON(); 
		DebugLocation(350, 5);
		 Text = Text.Substring(FILENAMETAG1.Text.Length, (Text.Length - FILENAMETAG1.Text.Length)-1); 

		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "FILENAME"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_DIGITS() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_DIGITS() {
	}

	// $ANTLR start "DIGITS"
	[GrammarRule("DIGITS")]
	private void mDIGITS()
	{

				int _type = DIGITS;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:356:10: ( ( '0' .. '9' )+ )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:356:10: ( '0' .. '9' )+
		{
		DebugLocation(356, 10);
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:356:10: ( '0' .. '9' )+
		int cnt5 = 0;
		try { DebugEnterSubRule(5);
		while (true)
		{
			int alt5 = 2;
			try { DebugEnterDecision(5, decisionCanBacktrack[5]);
			int LA5_0 = input.LA(1);

			if ( ((LA5_0 >= '0' && LA5_0 <= '9')) )
			{
				alt5 = 1;
			}


			} finally { DebugExitDecision(5); }
			switch ( alt5 ) 
			{
			case 1:
				DebugEnterAlt(1);
				// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:
				{
				DebugLocation(356, 10);
				if ( (input.LA(1) >= '0' && input.LA(1) <= '9') ) 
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
				break;

			default:
				if (cnt5 >= 1) goto loop5;

					EarlyExitException eee5 = new EarlyExitException( 5, input );
					DebugRecognitionException(eee5);
					throw eee5;
			}
			cnt5++;
		}
		loop5:
			;

		} finally { DebugExitSubRule(5); }


		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "DIGITS"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_ARRAYDIM() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_ARRAYDIM() {
	}

	// $ANTLR start "ARRAYDIM"
	[GrammarRule("ARRAYDIM")]
	private void mARRAYDIM()
	{

				int _type = ARRAYDIM;
				int _channel = DefaultTokenChannel;

		CommonToken DIGITNUM1 = default(CommonToken);

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:363:10: ( OPENSQBRACKET (DIGITNUM1= DIGITS ) CLOSESQBRACKET )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:363:10: OPENSQBRACKET (DIGITNUM1= DIGITS ) CLOSESQBRACKET
		{
		DebugLocation(363, 10);
		mOPENSQBRACKET(); 
		DebugLocation(364, 5);
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:364:5: (DIGITNUM1= DIGITS )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:364:7: DIGITNUM1= DIGITS
		{
		DebugLocation(364, 7);
		int DIGITNUM1Start8031 = CharIndex;
		int DIGITNUM1StartLine8031 = Line;
		int DIGITNUM1StartCharPositionInLine8031 = CharPositionInLine;
		mDIGITS(); 
		DIGITNUM1 = new CommonToken(input, TokenTypes.Invalid, TokenChannels.Default, DIGITNUM1Start8031, CharIndex-1);
		DIGITNUM1.Line = DIGITNUM1StartLine8031; DIGITNUM1.CharPositionInLine = DIGITNUM1StartCharPositionInLine8031; 

		}

		DebugLocation(368, 10);
		mCLOSESQBRACKET(); 
		DebugLocation(369, 5);
		 Text = DIGITNUM1.Text; 

		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "ARRAYDIM"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_NEWLINE() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_NEWLINE() {
	}

	// $ANTLR start "NEWLINE"
	[GrammarRule("NEWLINE")]
	private void mNEWLINE()
	{

				int _type = NEWLINE;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:373:10: ( ( '\\r' )? '\\n' )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:374:5: ( '\\r' )? '\\n'
		{
		DebugLocation(374, 5);
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:374:5: ( '\\r' )?
		int alt6 = 2;
		try { DebugEnterSubRule(6);
		try { DebugEnterDecision(6, decisionCanBacktrack[6]);
		int LA6_0 = input.LA(1);

		if ( (LA6_0 == '\r') )
		{
			alt6 = 1;
		}
		} finally { DebugExitDecision(6); }
		switch (alt6) 
		{
		case 1:
			DebugEnterAlt(1);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:374:5: '\\r'
			{
			DebugLocation(374, 5);
			Match('\r'); 

			}
			break;

		}
		} finally { DebugExitSubRule(6); }

		DebugLocation(375, 5);
		Match('\n'); 
		if (input.LA(1) == EOF)
		{
			Emit(new CommonToken(input, NEWLINE, TokenChannels.Default, state.tokenStartCharIndex, CharIndex - 1));
			Emit(new CommonToken(input, LASTNEWLINE, TokenChannels.Default, state.tokenStartCharIndex, CharIndex - 1));
		}

		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "NEWLINE"

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void EnterRule_WS() {
	}

	[System.Diagnostics.Conditional("ANTLR_TRACE")]
	protected virtual void LeaveRule_WS() {
	}

	// $ANTLR start "WS"
	[GrammarRule("WS")]
	private void mWS()
	{

				int _type = WS;
				int _channel = DefaultTokenChannel;

		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:379:10: ( ( ' ' | '\\t' )+ )
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:379:13: ( ' ' | '\\t' )+
		{
		DebugLocation(379, 13);
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:379:13: ( ' ' | '\\t' )+
		int cnt7 = 0;
		try { DebugEnterSubRule(7);
		while (true)
		{
			int alt7 = 2;
			try { DebugEnterDecision(7, decisionCanBacktrack[7]);
			int LA7_0 = input.LA(1);

			if ( (LA7_0 == '\t' || LA7_0 == ' ') )
			{
				alt7 = 1;
			}


			} finally { DebugExitDecision(7); }
			switch ( alt7 ) 
			{
			case 1:
				DebugEnterAlt(1);
				// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:
				{
				DebugLocation(379, 13);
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
				break;

			default:
				if (cnt7 >= 1) goto loop7;

					EarlyExitException eee7 = new EarlyExitException( 7, input );
					DebugRecognitionException(eee7);
					throw eee7;
			}
			cnt7++;
		}
		loop7:
			;

		} finally { DebugExitSubRule(7); }

		DebugLocation(379, 36);
		_channel=Hidden;

		}

		state.type = _type;
		state.channel = _channel;
	}
	// $ANTLR end "WS"

	public override void mTokens() // throws RecognitionException 
	{
		// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:8: ( ABSOLUTE | ARG | ARGUMENT | ASTERISK | AT | AUTO | BITFIELD | CHAR | CLOSECURBRACKET | CLOSEPAREN | CLOSESQBRACKET | COLON | DOUBLE | ENUM | FLOAT | FRAME | FROM | HYPHENMINUS | INT | LASTNEWLINE | LINES | LONG | MOVED | NOGLOBALS | NOLOCALS | OFFSET | OPENCURBRACKET | OPENPAREN | OPENSQBRACKET | POINTER | REGA | REGISTER | REGX | SETOFPAREN | SHORT | SIGNED | STATIC | STRUCT | TO | UNION | UNKNOWN | UNSIGNED | VOID | HEXVAL | ID | FILENAME | DIGITS | ARRAYDIM | NEWLINE | WS )
		int alt8=50;
		try { DebugEnterDecision(8, decisionCanBacktrack[8]);
		try
		{
			alt8 = dfa8.Predict(input);
		}
		catch (NoViableAltException)
		{
			throw;
		}
		} finally { DebugExitDecision(8); }
		switch (alt8) 
		{
		case 1:
			DebugEnterAlt(1);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:10: ABSOLUTE
			{
			DebugLocation(1, 10);
			mABSOLUTE(); 

			}
			break;
		case 2:
			DebugEnterAlt(2);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:19: ARG
			{
			DebugLocation(1, 19);
			mARG(); 

			}
			break;
		case 3:
			DebugEnterAlt(3);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:23: ARGUMENT
			{
			DebugLocation(1, 23);
			mARGUMENT(); 

			}
			break;
		case 4:
			DebugEnterAlt(4);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:32: ASTERISK
			{
			DebugLocation(1, 32);
			mASTERISK(); 

			}
			break;
		case 5:
			DebugEnterAlt(5);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:41: AT
			{
			DebugLocation(1, 41);
			mAT(); 

			}
			break;
		case 6:
			DebugEnterAlt(6);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:44: AUTO
			{
			DebugLocation(1, 44);
			mAUTO(); 

			}
			break;
		case 7:
			DebugEnterAlt(7);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:49: BITFIELD
			{
			DebugLocation(1, 49);
			mBITFIELD(); 

			}
			break;
		case 8:
			DebugEnterAlt(8);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:58: CHAR
			{
			DebugLocation(1, 58);
			mCHAR(); 

			}
			break;
		case 9:
			DebugEnterAlt(9);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:63: CLOSECURBRACKET
			{
			DebugLocation(1, 63);
			mCLOSECURBRACKET(); 

			}
			break;
		case 10:
			DebugEnterAlt(10);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:79: CLOSEPAREN
			{
			DebugLocation(1, 79);
			mCLOSEPAREN(); 

			}
			break;
		case 11:
			DebugEnterAlt(11);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:90: CLOSESQBRACKET
			{
			DebugLocation(1, 90);
			mCLOSESQBRACKET(); 

			}
			break;
		case 12:
			DebugEnterAlt(12);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:105: COLON
			{
			DebugLocation(1, 105);
			mCOLON(); 

			}
			break;
		case 13:
			DebugEnterAlt(13);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:111: DOUBLE
			{
			DebugLocation(1, 111);
			mDOUBLE(); 

			}
			break;
		case 14:
			DebugEnterAlt(14);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:118: ENUM
			{
			DebugLocation(1, 118);
			mENUM(); 

			}
			break;
		case 15:
			DebugEnterAlt(15);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:123: FLOAT
			{
			DebugLocation(1, 123);
			mFLOAT(); 

			}
			break;
		case 16:
			DebugEnterAlt(16);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:129: FRAME
			{
			DebugLocation(1, 129);
			mFRAME(); 

			}
			break;
		case 17:
			DebugEnterAlt(17);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:135: FROM
			{
			DebugLocation(1, 135);
			mFROM(); 

			}
			break;
		case 18:
			DebugEnterAlt(18);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:141: HYPHENMINUS
			{
			DebugLocation(1, 141);
			mHYPHENMINUS(); 

			}
			break;
		case 19:
			DebugEnterAlt(19);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:153: INT
			{
			DebugLocation(1, 153);
			mINT(); 

			}
			break;
		case 20:
			DebugEnterAlt(20);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:157: LASTNEWLINE
			{
			DebugLocation(1, 157);
			mLASTNEWLINE(); 

			}
			break;
		case 21:
			DebugEnterAlt(21);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:169: LINES
			{
			DebugLocation(1, 169);
			mLINES(); 

			}
			break;
		case 22:
			DebugEnterAlt(22);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:175: LONG
			{
			DebugLocation(1, 175);
			mLONG(); 

			}
			break;
		case 23:
			DebugEnterAlt(23);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:180: MOVED
			{
			DebugLocation(1, 180);
			mMOVED(); 

			}
			break;
		case 24:
			DebugEnterAlt(24);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:186: NOGLOBALS
			{
			DebugLocation(1, 186);
			mNOGLOBALS(); 

			}
			break;
		case 25:
			DebugEnterAlt(25);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:196: NOLOCALS
			{
			DebugLocation(1, 196);
			mNOLOCALS(); 

			}
			break;
		case 26:
			DebugEnterAlt(26);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:205: OFFSET
			{
			DebugLocation(1, 205);
			mOFFSET(); 

			}
			break;
		case 27:
			DebugEnterAlt(27);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:212: OPENCURBRACKET
			{
			DebugLocation(1, 212);
			mOPENCURBRACKET(); 

			}
			break;
		case 28:
			DebugEnterAlt(28);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:227: OPENPAREN
			{
			DebugLocation(1, 227);
			mOPENPAREN(); 

			}
			break;
		case 29:
			DebugEnterAlt(29);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:237: OPENSQBRACKET
			{
			DebugLocation(1, 237);
			mOPENSQBRACKET(); 

			}
			break;
		case 30:
			DebugEnterAlt(30);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:251: POINTER
			{
			DebugLocation(1, 251);
			mPOINTER(); 

			}
			break;
		case 31:
			DebugEnterAlt(31);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:259: REGA
			{
			DebugLocation(1, 259);
			mREGA(); 

			}
			break;
		case 32:
			DebugEnterAlt(32);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:264: REGISTER
			{
			DebugLocation(1, 264);
			mREGISTER(); 

			}
			break;
		case 33:
			DebugEnterAlt(33);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:273: REGX
			{
			DebugLocation(1, 273);
			mREGX(); 

			}
			break;
		case 34:
			DebugEnterAlt(34);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:278: SETOFPAREN
			{
			DebugLocation(1, 278);
			mSETOFPAREN(); 

			}
			break;
		case 35:
			DebugEnterAlt(35);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:289: SHORT
			{
			DebugLocation(1, 289);
			mSHORT(); 

			}
			break;
		case 36:
			DebugEnterAlt(36);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:295: SIGNED
			{
			DebugLocation(1, 295);
			mSIGNED(); 

			}
			break;
		case 37:
			DebugEnterAlt(37);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:302: STATIC
			{
			DebugLocation(1, 302);
			mSTATIC(); 

			}
			break;
		case 38:
			DebugEnterAlt(38);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:309: STRUCT
			{
			DebugLocation(1, 309);
			mSTRUCT(); 

			}
			break;
		case 39:
			DebugEnterAlt(39);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:316: TO
			{
			DebugLocation(1, 316);
			mTO(); 

			}
			break;
		case 40:
			DebugEnterAlt(40);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:319: UNION
			{
			DebugLocation(1, 319);
			mUNION(); 

			}
			break;
		case 41:
			DebugEnterAlt(41);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:325: UNKNOWN
			{
			DebugLocation(1, 325);
			mUNKNOWN(); 

			}
			break;
		case 42:
			DebugEnterAlt(42);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:333: UNSIGNED
			{
			DebugLocation(1, 333);
			mUNSIGNED(); 

			}
			break;
		case 43:
			DebugEnterAlt(43);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:342: VOID
			{
			DebugLocation(1, 342);
			mVOID(); 

			}
			break;
		case 44:
			DebugEnterAlt(44);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:347: HEXVAL
			{
			DebugLocation(1, 347);
			mHEXVAL(); 

			}
			break;
		case 45:
			DebugEnterAlt(45);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:354: ID
			{
			DebugLocation(1, 354);
			mID(); 

			}
			break;
		case 46:
			DebugEnterAlt(46);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:357: FILENAME
			{
			DebugLocation(1, 357);
			mFILENAME(); 

			}
			break;
		case 47:
			DebugEnterAlt(47);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:366: DIGITS
			{
			DebugLocation(1, 366);
			mDIGITS(); 

			}
			break;
		case 48:
			DebugEnterAlt(48);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:373: ARRAYDIM
			{
			DebugLocation(1, 373);
			mARRAYDIM(); 

			}
			break;
		case 49:
			DebugEnterAlt(49);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:382: NEWLINE
			{
			DebugLocation(1, 382);
			mNEWLINE(); 

			}
			break;
		case 50:
			DebugEnterAlt(50);
			// D:\\prj\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\Cosmic\\CosmicSharp.g:1:390: WS
			{
			DebugLocation(1, 390);
			mWS(); 

			}
			break;

		}
	}

	private static readonly bool[] decisionCanBacktrack = new bool[0];

	private class DFA8 : DFA
	{
		private const string DFA8_eotS =
			"\u0001\uffff\u0001\u0026\u0001\uffff\u0002\u001e\u0004\uffff\u0003\u001e"+
			"\u0001\uffff\u0001\u001e\u0001\uffff\u0002\u001e\u0001\u0033\u0001\u001e"+
			"\u0001\uffff\u0001\u0035\u0002\u001e\u0001\u0039\u0004\u001e\u0001\u001f"+
			"\u0001\u001e\u0004\uffff\u0002\u001e\u0001\u0045\u0001\u001e\u0001\uffff"+
			"\u000a\u001e\u0003\uffff\u0001\u001e\u0002\uffff\u0002\u001e\u0001\uffff"+
			"\u0004\u001e\u0001\u005b\u0002\u001e\u0002\uffff\u0001\u001e\u0001\u0062"+
			"\u0001\uffff\u0008\u001e\u0001\u006b\u0003\u001e\u0001\uffff\u0008\u001e"+
			"\u0001\uffff\u0006\u001e\u0001\uffff\u0001\u007e\u0001\u001e\u0001\u0080"+
			"\u0001\u001e\u0001\u0082\u0002\u001e\u0001\u0085\u0001\uffff\u0001\u001e"+
			"\u0001\u0087\u0001\u001e\u0001\uffff\u000b\u001e\u0001\u0096\u0002\u001e"+
			"\u0001\uffff\u0001\u001e\u0001\uffff\u0001\u001e\u0001\uffff\u0001\u009b"+
			"\u0001\u009c\u0001\uffff\u0001\u009d\u0001\uffff\u0001\u009e\u0002\uffff"+
			"\u0003\u001e\u0001\u00a2\u0004\u001e\u0001\u00a7\u0002\u001e\u0001\uffff"+
			"\u0003\u001e\u0001\u00ad\u0004\uffff\u0001\u00ae\u0002\u001e\u0001\uffff"+
			"\u0001\u00b1\u0001\u00b2\u0001\u00b3\u0001\u001e\u0001\uffff\u0005\u001e"+
			"\u0002\uffff\u0001\u00b9\u0001\u001e\u0003\uffff\u0001\u00bb\u0001\u001e"+
			"\u0001\u00bd\u0001\u00be\u0001\u00bf\u0001\uffff\u0001\u00c0\u0001\uffff"+
			"\u0001\u00c1\u0005\uffff";
		private const string DFA8_eofS =
			"\u00c2\uffff";
		private const string DFA8_minS =
			"\u0001\u0009\u0001\u002e\u0001\uffff\u0001\u0069\u0001\u0068\u0004\uffff"+
			"\u0001\u006f\u0001\u006e\u0001\u006c\u0001\uffff\u0001\u006e\u0001\uffff"+
			"\u0001\u0069\u0001\u006f\u0001\u0029\u0001\u0066\u0001\uffff\u0001\u0030"+
			"\u0001\u006f\u0001\u0065\u0001\u002e\u0001\u0068\u0001\u006f\u0001\u006e"+
			"\u0001\u006f\u0001\u0078\u0001\u0020\u0004\uffff\u0001\u0073\u0001\u0067"+
			"\u0001\u002e\u0001\u0074\u0001\uffff\u0001\u0074\u0001\u0061\u0002\u0075"+
			"\u0001\u006f\u0001\u0061\u0001\u0074\u0002\u006e\u0001\u0076\u0001\u006f"+
			"\u0002\uffff\u0001\u0066\u0002\uffff\u0001\u0069\u0001\u0067\u0001\uffff"+
			"\u0001\u006f\u0001\u0067\u0001\u0061\u0001\u0075\u0001\u002e\u0002\u0069"+
			"\u0002\uffff\u0001\u006f\u0001\u002e\u0001\uffff\u0001\u006f\u0001\u0066"+
			"\u0001\u0072\u0001\u0062\u0001\u006d\u0001\u0061\u0002\u006d\u0001\u002e"+
			"\u0001\u0065\u0001\u0067\u0001\u0065\u0001\u0020\u0001\u0073\u0001\u006e"+
			"\u0001\u0069\u0001\u0072\u0001\u006e\u0001\u0074\u0001\u0075\u0001\u0072"+
			"\u0001\uffff\u0001\u006f\u0001\u006e\u0001\u0069\u0001\u0064\u0001\u006c"+
			"\u0001\u006d\u0001\uffff\u0001\u002e\u0001\u0069\u0001\u002e\u0001\u006c"+
			"\u0001\u002e\u0001\u0074\u0001\u0065\u0001\u002e\u0001\uffff\u0001\u0073"+
			"\u0001\u002e\u0001\u0064\u0001\u0067\u0001\u0065\u0001\u0074\u0001\u0073"+
			"\u0001\u0074\u0001\u0065\u0001\u0069\u0002\u0063\u0001\u006e\u0001\u006f"+
			"\u0001\u0067\u0001\u002e\u0001\u0075\u0001\u0065\u0001\uffff\u0001\u0065"+
			"\u0001\uffff\u0001\u0065\u0001\uffff\u0002\u002e\u0001\uffff\u0001\u002e"+
			"\u0001\uffff\u0001\u002e\u0002\uffff\u0001\u0074\u0001\u0065\u0001\u0074"+
			"\u0001\u002e\u0001\u0064\u0001\u0063\u0001\u0074\u0001\u0065\u0001\u002e"+
			"\u0001\u0077\u0001\u006e\u0001\uffff\u0001\u0074\u0001\u006e\u0001\u006c"+
			"\u0001\u002e\u0004\uffff\u0001\u002e\u0001\u0072\u0001\u0065\u0001\uffff"+
			"\u0003\u002e\u0001\u0020\u0001\uffff\u0001\u006e\u0002\u0065\u0001\u0074"+
			"\u0001\u0064\u0002\uffff\u0001\u002e\u0001\u0072\u0003\uffff\u0001\u002e"+
			"\u0001\u0064\u0003\u002e\u0001\uffff\u0001\u002e\u0001\uffff\u0001\u002e"+
			"\u0005\uffff";
		private const string DFA8_maxS =
			"\u0001\u007d\u0001\u007a\u0001\uffff\u0001\u0069\u0001\u0068\u0004\uffff"+
			"\u0001\u006f\u0001\u006e\u0001\u0072\u0001\uffff\u0001\u006e\u0001\uffff"+
			"\u0002\u006f\u0001\u006e\u0001\u0066\u0001\uffff\u0001\u0039\u0001\u006f"+
			"\u0001\u0065\u0001\u007a\u0001\u0074\u0001\u006f\u0001\u006e\u0001\u006f"+
			"\u0001\u0078\u0001\u0020\u0004\uffff\u0001\u0073\u0001\u0067\u0001\u007a"+
			"\u0001\u0074\u0001\uffff\u0001\u0074\u0001\u0061\u0002\u0075\u0002\u006f"+
			"\u0001\u0074\u0002\u006e\u0001\u0076\u0001\u006f\u0002\uffff\u0001\u0066"+
			"\u0002\uffff\u0001\u0069\u0001\u0067\u0001\uffff\u0001\u006f\u0001\u0067"+
			"\u0001\u0072\u0001\u0075\u0001\u007a\u0001\u0073\u0001\u0069\u0002\uffff"+
			"\u0001\u006f\u0001\u007a\u0001\uffff\u0001\u006f\u0001\u0066\u0001\u0072"+
			"\u0001\u0062\u0001\u006d\u0001\u0061\u0002\u006d\u0001\u007a\u0001\u0065"+
			"\u0001\u0067\u0001\u0065\u0001\u0020\u0001\u0073\u0001\u006e\u0001\u0069"+
			"\u0001\u0072\u0001\u006e\u0001\u0074\u0001\u0075\u0001\u0072\u0001\uffff"+
			"\u0001\u006f\u0001\u006e\u0001\u0069\u0001\u0064\u0001\u006c\u0001\u006d"+
			"\u0001\uffff\u0001\u007a\u0001\u0069\u0001\u007a\u0001\u006c\u0001\u007a"+
			"\u0001\u0074\u0001\u0065\u0001\u007a\u0001\uffff\u0001\u0073\u0001\u007a"+
			"\u0001\u0064\u0001\u006c\u0001\u0065\u0001\u0074\u0001\u0073\u0001\u0074"+
			"\u0001\u0065\u0001\u0069\u0002\u0063\u0001\u006e\u0001\u006f\u0001\u0067"+
			"\u0001\u007a\u0001\u0075\u0001\u0065\u0001\uffff\u0001\u0065\u0001\uffff"+
			"\u0001\u0065\u0001\uffff\u0002\u007a\u0001\uffff\u0001\u007a\u0001\uffff"+
			"\u0001\u007a\u0002\uffff\u0001\u0074\u0001\u0065\u0001\u0074\u0001\u007a"+
			"\u0001\u0064\u0001\u0063\u0001\u0074\u0001\u0065\u0001\u007a\u0001\u0077"+
			"\u0001\u006e\u0001\uffff\u0001\u0074\u0001\u006e\u0001\u006c\u0001\u007a"+
			"\u0004\uffff\u0001\u007a\u0001\u0072\u0001\u0065\u0001\uffff\u0003\u007a"+
			"\u0001\u0020\u0001\uffff\u0001\u006e\u0002\u0065\u0001\u0074\u0001\u0064"+
			"\u0002\uffff\u0001\u007a\u0001\u0072\u0003\uffff\u0001\u007a\u0001\u0064"+
			"\u0003\u007a\u0001\uffff\u0001\u007a\u0001\uffff\u0001\u007a\u0005\uffff";
		private const string DFA8_acceptS =
			"\u0002\uffff\u0001\u0004\u0002\uffff\u0001\u0009\u0001\u000a\u0001\u000b"+
			"\u0001\u000c\u0003\uffff\u0001\u0012\u0001\uffff\u0001\u0014\u0004\uffff"+
			"\u0001\u001b\u000a\uffff\u0001\u002d\u0001\u002f\u0001\u0031\u0001\u0032"+
			"\u0004\uffff\u0001\u001f\u000b\uffff\u0001\u0022\u0001\u001c\u0001\uffff"+
			"\u0001\u001d\u0001\u0030\u0002\uffff\u0001\u0021\u0007\uffff\u0001\u002c"+
			"\u0001\u002e\u0002\uffff\u0001\u0005\u0015\uffff\u0001\u0027\u0006\uffff"+
			"\u0001\u0002\u0008\uffff\u0001\u0013\u0012\uffff\u0001\u0006\u0001\uffff"+
			"\u0001\u0008\u0001\uffff\u0001\u000e\u0002\uffff\u0001\u0011\u0001\uffff"+
			"\u0001\u0016\u0001\uffff\u0001\u0018\u0001\u0019\u000b\uffff\u0001\u002b"+
			"\u0004\uffff\u0001\u000f\u0001\u0010\u0001\u0015\u0001\u0017\u0003\uffff"+
			"\u0001\u0023\u0004\uffff\u0001\u0028\u0005\uffff\u0001\u000d\u0001\u001a"+
			"\u0002\uffff\u0001\u0024\u0001\u0025\u0001\u0026\u0005\uffff\u0001\u001e"+
			"\u0001\uffff\u0001\u0029\u0001\uffff\u0001\u0001\u0001\u0003\u0001\u0007"+
			"\u0001\u0020\u0001\u002a";
		private const string DFA8_specialS =
			"\u001d\uffff\u0001\u0000\u0088\uffff\u0001\u0001\u001b\uffff";
		private static readonly string[] DFA8_transitionS = {
				"\u0001\u0021\u0001\u0020\u0002\uffff\u0001\u0020\u0012\uffff\u0001\u0021"+
				"\u0007\uffff\u0001\u0011\u0001\u0006\u0001\u0002\u0002\uffff\u0001\u000c"+
				"\u0002\uffff\u0001\u001c\u0009\u001f\u0001\u0008\u0005\uffff\u0001\u000e"+
				"\u0002\u001e\u0001\u001d\u0017\u001e\u0001\u0014\u0001\uffff\u0001\u0007"+
				"\u0001\uffff\u0001\u001e\u0001\uffff\u0001\u0001\u0001\u0003\u0001\u0004"+
				"\u0001\u0009\u0001\u000a\u0001\u000b\u0002\u001e\u0001\u000d\u0002\u001e"+
				"\u0001\u000f\u0001\u0010\u0001\u001e\u0001\u0012\u0001\u0015\u0001\u001e"+
				"\u0001\u0016\u0001\u0018\u0001\u0019\u0001\u001a\u0001\u001b\u0001\u001e"+
				"\u0001\u0017\u0002\u001e\u0001\u0013\u0001\uffff\u0001\u0005",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u0001\u001e\u0001\u0022\u000f\u001e\u0001\u0023"+
				"\u0001\u001e\u0001\u0024\u0001\u0025\u0005\u001e",
				"",
				"\u0001\u0027",
				"\u0001\u0028",
				"",
				"",
				"",
				"",
				"\u0001\u0029",
				"\u0001\u002a",
				"\u0001\u002b\u0005\uffff\u0001\u002c",
				"",
				"\u0001\u002d",
				"",
				"\u0001\u002e\u0005\uffff\u0001\u002f",
				"\u0001\u0030",
				"\u0001\u0032\u0044\uffff\u0001\u0031",
				"\u0001\u0034",
				"",
				"\u000a\u0036",
				"\u0001\u0037",
				"\u0001\u0038",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u003a\u0001\u003b\u0005\uffff\u0001\u003d\u0004\uffff\u0001\u003c",
				"\u0001\u003e",
				"\u0001\u003f",
				"\u0001\u0040",
				"\u0001\u0041",
				"\u0001\u0042",
				"",
				"",
				"",
				"",
				"\u0001\u0043",
				"\u0001\u0044",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u0046",
				"",
				"\u0001\u0047",
				"\u0001\u0048",
				"\u0001\u0049",
				"\u0001\u004a",
				"\u0001\u004b",
				"\u0001\u004c\u000d\uffff\u0001\u004d",
				"\u0001\u004e",
				"\u0001\u004f",
				"\u0001\u0050",
				"\u0001\u0051",
				"\u0001\u0052",
				"",
				"",
				"\u0001\u0053",
				"",
				"",
				"\u0001\u0054",
				"\u0001\u0055",
				"",
				"\u0001\u0056",
				"\u0001\u0057",
				"\u0001\u0058\u0010\uffff\u0001\u0059",
				"\u0001\u005a",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u005c\u0001\uffff\u0001\u005d\u0007\uffff\u0001\u005e",
				"\u0001\u005f",
				"",
				"",
				"\u0001\u0060",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u0014\u001e\u0001\u0061\u0005\u001e",
				"",
				"\u0001\u0063",
				"\u0001\u0064",
				"\u0001\u0065",
				"\u0001\u0066",
				"\u0001\u0067",
				"\u0001\u0068",
				"\u0001\u0069",
				"\u0001\u006a",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u006c",
				"\u0001\u006d",
				"\u0001\u006e",
				"\u0001\u006f",
				"\u0001\u0070",
				"\u0001\u0071",
				"\u0001\u0072",
				"\u0001\u0073",
				"\u0001\u0074",
				"\u0001\u0075",
				"\u0001\u0076",
				"\u0001\u0077",
				"",
				"\u0001\u0078",
				"\u0001\u0079",
				"\u0001\u007a",
				"\u0001\u007b",
				"\u0001\u007c",
				"\u0001\u007d",
				"",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u007f",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u0081",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u0083",
				"\u0001\u0084",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"",
				"\u0001\u0086",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u0088",
				"\u0001\u0089\u0004\uffff\u0001\u008a",
				"\u0001\u008b",
				"\u0001\u008c",
				"\u0001\u008d",
				"\u0001\u008e",
				"\u0001\u008f",
				"\u0001\u0090",
				"\u0001\u0091",
				"\u0001\u0092",
				"\u0001\u0093",
				"\u0001\u0094",
				"\u0001\u0095",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u0097",
				"\u0001\u0098",
				"",
				"\u0001\u0099",
				"",
				"\u0001\u009a",
				"",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"",
				"",
				"\u0001\u009f",
				"\u0001\u00a0",
				"\u0001\u00a1",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u00a3",
				"\u0001\u00a4",
				"\u0001\u00a5",
				"\u0001\u00a6",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u00a8",
				"\u0001\u00a9",
				"",
				"\u0001\u00aa",
				"\u0001\u00ab",
				"\u0001\u00ac",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"",
				"",
				"",
				"",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u00af",
				"\u0001\u00b0",
				"",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u0042",
				"",
				"\u0001\u00b4",
				"\u0001\u00b5",
				"\u0001\u00b6",
				"\u0001\u00b7",
				"\u0001\u00b8",
				"",
				"",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u00ba",
				"",
				"",
				"",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u00bc",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"",
				"\u0001\u001e\u0001\uffff\u000a\u001e\u0007\uffff\u001a\u001e\u0004\uffff"+
				"\u0001\u001e\u0001\uffff\u001a\u001e",
				"",
				"",
				"",
				"",
				"",
			};
		private static readonly short[] DFA8_eot = DFA.UnpackEncodedString(DFA8_eotS);
		private static readonly short[] DFA8_eof = DFA.UnpackEncodedString(DFA8_eofS);
		private static readonly char[] DFA8_min = DFA.UnpackEncodedStringToUnsignedChars(DFA8_minS);
		private static readonly char[] DFA8_max = DFA.UnpackEncodedStringToUnsignedChars(DFA8_maxS);
		private static readonly short[] DFA8_accept = DFA.UnpackEncodedString(DFA8_acceptS);
		private static readonly short[] DFA8_special = DFA.UnpackEncodedString(DFA8_specialS);
		private static readonly short[][] DFA8_transition;

		static DFA8()
		{
			int numStates = DFA8_transitionS.Length;
			DFA8_transition = new short[numStates][];
			for ( int i=0; i < numStates; i++ )
			{
				DFA8_transition[i] = DFA.UnpackEncodedString(DFA8_transitionS[i]);
			}
		}

		public DFA8(BaseRecognizer recognizer, SpecialStateTransitionHandler specialStateTransition)
			: base(specialStateTransition)
		{
			this.recognizer = recognizer;
			this.decisionNumber = 8;
			this.eot = DFA8_eot;
			this.eof = DFA8_eof;
			this.min = DFA8_min;
			this.max = DFA8_max;
			this.accept = DFA8_accept;
			this.special = DFA8_special;
			this.transition = DFA8_transition;

		}

		public override string Description
		{
			get { return "1:1: Tokens : ( ABSOLUTE | ARG | ARGUMENT | ASTERISK | AT | AUTO | BITFIELD | CHAR | CLOSECURBRACKET | CLOSEPAREN | CLOSESQBRACKET | COLON | DOUBLE | ENUM | FLOAT | FRAME | FROM | HYPHENMINUS | INT | LASTNEWLINE | LINES | LONG | MOVED | NOGLOBALS | NOLOCALS | OFFSET | OPENCURBRACKET | OPENPAREN | OPENSQBRACKET | POINTER | REGA | REGISTER | REGX | SETOFPAREN | SHORT | SIGNED | STATIC | STRUCT | TO | UNION | UNKNOWN | UNSIGNED | VOID | HEXVAL | ID | FILENAME | DIGITS | ARRAYDIM | NEWLINE | WS );"; }
		}


		public override void Error(NoViableAltException nvae)
		{
		}
	}
    #region DFA

    private DFA8 dfa8;
 
    protected override void InitDFAs()
    {
        base.InitDFAs();
        this.dfa8 = new DFA8(this, new SpecialStateTransitionHandler(SpecialStateTransition8));
    }

    private int SpecialStateTransition8(DFA dfa, int s, IIntStream _input) //throws NoViableAltException
    {
    	IIntStream input = _input;
    	int _s = s;
        switch ( s )
        {
               	case 0 : 
                   	int LA8_27 = input.LA(1);
                   	 
                   	int index8_27 = input.Index;
                   	input.Rewind();
                   	s = -1;
                   	if ( (LA8_27 == ' ') && ((CharPositionInLine==0)) ) { s = 66; }

                   	else s = 30;

                   	 
                   	input.Seek(index8_27);
                   	if ( s >= 0 ) return s;
                   	break;

               	case 1 : 
                   	int LA8_104 = input.LA(1);
                   	 
                   	int index8_104 = input.Index;
                   	input.Rewind();
                   	s = -1;
                   	if ( (LA8_104 == ' ') && ((CharPositionInLine==0)) ) { s = 66; }

                   	else s = 30;

                   	 
                   	input.Seek(index8_104);
                   	if ( s >= 0 ) return s;
                   	break;
        }
        NoViableAltException nvae = new NoViableAltException(dfa.Description, 8, _s, input);
        dfa.Error(nvae);
        throw nvae;
    }
     
    #endregion DFA

}
}
