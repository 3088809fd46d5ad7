// $ANTLR 3.4 CosmicSharpWalker.g 2013-06-26 18:21:38

// The variable 'variable' is assigned but its value is never used.
#pragma warning disable 219

// Unreachable code detected.
#pragma warning disable 162

namespace  Sytavio.Libraries.Symbol.CosmicTools 
{   
        using System;
        using System.Collections.Generic;
        using Sytavio.Libraries.Symbol.Common;
        using Antlr.Runtime;
        using Hashtable 	= System.Collections.Hashtable;

        using Antlr.Runtime.Tree;


 

	[System.CodeDom.Compiler.GeneratedCodeAttribute("ANTLR", "3.4")]
	[System.CLSCompliant(false)]
	public class CosmicSharpWalker : Antlr.Runtime.Tree.TreeParser, Sytavio.Libraries.Symbol.Common.IWalker 
	{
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

	    Sytavio.Libraries.Symbol.Common.SymbolFileType type;
	    int nesting;

	    Sytavio.Libraries.Symbol.Common.SourceFile CurrentSourceFile;

	public CosmicSharpWalker(ITreeNodeStream input)
		: this(input, new RecognizerSharedState()) {
	}


		public StructUnionLookUpTable GlobalStructUnionLookUpTable = new StructUnionLookUpTable();
		public ItemsTable<Variable> GlobalVariables = new ItemsTable<Variable>();
		public ItemsTable<Function> Functions = new ItemsTable<Function>();
		public ItemsTable<SourceFile> SourceFileList = new ItemsTable<SourceFile>();


	public CosmicSharpWalker(ITreeNodeStream input, RecognizerSharedState state)
		: base(input, state) {
		OnCreated();
	}

	public override string[] TokenNames {
		get { return CosmicSharpWalker.tokenNames; }
	}

	public override string GrammarFileName {
		get { return "E:\\Projects\\sidekick-client-application\\Symbol.Net\\Cosmic\\CosmicSharpWalker.g"; }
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
	  protected virtual  void EnterRule_prog() {}
	// $ANTLR start "prog"
	[GrammarRule("prog")]
	private void prog()
	{
		try 
    	{
	    	{
	    		int cnt1 = 0;
	    		do
	    		{
	    			int alt1 = 2;
	    			int LA1_0 = input.LA(1);
	    			if ( LA1_0 == FUNC || LA1_0 == SOURCEFILE || LA1_0 == STRUCTUNION || LA1_0 == VAR ) 
	    			{
	    				alt1 = 1;
	    			}

	    			if (alt1 == 1)
	    			{
	    				PushFollow(Follow._stat_in_prog66);
	    				stat();

	    				state._fsp--;
	    			}
	    			else
	    			{
	    				if ( cnt1 >= 1 ) break;
	    				EarlyExitException eee = new EarlyExitException(1, input);
	    				throw eee;
	    			}
	    			cnt1++;
	    		} while (true);

	    	}

    	}
    	catch (RecognitionException re)
    	{
    	    ReportError(re);
    	    Recover(input,re);
	    }
        return ;
    }
    [System.Diagnostics.Conditional("ANTLR_TRACE")]
		protected virtual void LeaveRule_prog() {}

   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void EnterRule_stat() {}
   // $ANTLR start "stat"
   [GrammarRule("stat")]
   private void stat()
   {
   	CommonTree structHexVal = default(CommonTree);
   	CommonTree varHexVal = default(CommonTree);
   	CommonTree fileName = default(CommonTree);
   	Variable globalVar = default(Variable);
   	Variable globalStruct = default(Variable);
   	Function globalFunction = default(Function);

   	try 
   	{
   	    int alt2 = 4;
   	    switch ( input.LA(1) ) 
   	    {
   	    	case VAR:
   	    		{
   	    		alt2 = 1;
   	    		}
   	    		break;
   	    	case STRUCTUNION:
   	    		{
   	    		alt2 = 2;
   	    		}
   	    		break;
   	    	case FUNC:
   	    		{
   	    		alt2 = 3;
   	    		}
   	    		break;
   	    	case SOURCEFILE:
   	    		{
   	    		alt2 = 4;
   	    		}
   	    		break;
   	    	default:
   	    	    NoViableAltException nvae_d2s0 =
   	    	        new NoViableAltException("", 2, 0, input);
   	    	    throw nvae_d2s0;
   	    }

   	    switch (alt2) 
   		{
   		    case 1 :
   		        {
   		        	Match(input,VAR,Follow._VAR_in_stat89); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	PushFollow(Follow._var_in_stat91);
   		        	globalVar = @var();

   		        	state._fsp--;

   		        	Match(input,HEXADDR,Follow._HEXADDR_in_stat94); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	varHexVal = (CommonTree)Match(input,HEXVAL,Follow._HEXVAL_in_stat96); 

   		        	Match(input, TokenTypes.Up, null); 

   		        	Match(input, TokenTypes.Up, null); 


			        nesting = 0;
			        globalVar.SetNesting(nesting);
			        globalVar.SetAddr(true, varHexVal != null ? varHexVal.Text : null);
			        globalVar.SetSourceFile(CurrentSourceFile);
			        GlobalVariables.Add(globalVar);


   		        }
   		        break;
   		    case 2 :
   		        {
   		        	Match(input,STRUCTUNION,Follow._STRUCTUNION_in_stat110); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	PushFollow(Follow._structunion_in_stat112);
   		        	globalStruct = structunion(0, null);

   		        	state._fsp--;

   		        	Match(input,HEXADDR,Follow._HEXADDR_in_stat116); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	structHexVal = (CommonTree)Match(input,HEXVAL,Follow._HEXVAL_in_stat118); 

   		        	Match(input, TokenTypes.Up, null); 

   		        	Match(input, TokenTypes.Up, null); 


			        nesting = 0;
			        globalStruct.SetAddr(true, structHexVal != null ? structHexVal.Text : null);
			        globalStruct.SetSourceFile(CurrentSourceFile);
			        GlobalVariables.Add(globalStruct);


   		        }
   		        break;
   		    case 3 :
   		        {
   		        	Match(input,FUNC,Follow._FUNC_in_stat132); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	PushFollow(Follow._function_in_stat134);
   		        	globalFunction = function();

   		        	state._fsp--;


   		        	Match(input, TokenTypes.Up, null); 


			        nesting = 0;
			        globalFunction.SetSourceFile(CurrentSourceFile);
			        Functions.Add(globalFunction);


   		        }
   		        break;
   		    case 4 :
   		        {
   		        	Match(input,SOURCEFILE,Follow._SOURCEFILE_in_stat148); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	fileName = (CommonTree)Match(input,FILENAME,Follow._FILENAME_in_stat150); 

   		        	Match(input, TokenTypes.Up, null); 


			        nesting = 0;
			        CurrentSourceFile = SourceFileList.Add(new SourceFile(fileName != null ? fileName.Text : null, fileName.Line, fileName.CharPositionInLine));                


   		        }
   		        break;

   		}
   	}
   	catch (RecognitionException ex) 
   	{
   	    ReportError(ex);
   	    Recover(input,ex);
   	}
   	
   	return ;
   }
   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void LeaveRule_stat() {}

   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void EnterRule_function() {}
   // $ANTLR start "function"
   [GrammarRule("function")]
   private Function function()
   {
   	Function func = default(Function);

   	try 
   	{
   	    {
   	    	Function func1 = new Function();

   	    	PushFollow(Follow._funcheader_in_function181);
   	    	funcheader(func1);

   	    	state._fsp--;

   	    	nesting += 1;
   	    	Match(input,CHILDREN,Follow._CHILDREN_in_function187); 

   	    	Match(input, TokenTypes.Down, null); 
   	    	int cnt3 = 0;
   	    	do 
   	    	{
   	    	    int alt3 = 2;
   	    	    switch ( input.LA(1) ) 
   	    	    {
   	    	    case EMPTY:
   	    	    case STRUCTUNION:
   	    	    case VAR:
   	    	    	{
   	    	        alt3 = 1;
   	    	        }
   	    	        break;

   	    	    }

   	    	    if (alt3 == 1)
   	    	    {
   	    	    	PushFollow(Follow._funcbody_in_function189);
   	    	    	funcbody(func1);

   	    	    	state._fsp--;
   	    	    }
   	    	    else
   	    	    {
   	    	        if ( cnt3 >= 1 ) break;
   	    	        EarlyExitException eee = new EarlyExitException(3, input);
   	    	        throw eee;
   	    	    }
   	    	    cnt3++;
   	    	} while (true);


   	    	Match(input, TokenTypes.Up, null); 


   	    	nesting -= 1; func = func1;

   	    }

   	}
   	catch (RecognitionException ex) 
   	{
   	    ReportError(ex);
   	    Recover(input,ex);
   	}
   	
   	return func;
   }
   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void LeaveRule_function() {}

   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void EnterRule_funcheader() {}
   // $ANTLR start "funcheader"
   [GrammarRule("funcheader")]
   private void funcheader(Function func)
   {
   	CommonTree startAddr = default(CommonTree);
   	CommonTree endAddr = default(CommonTree);
   	CommonTree startLine = default(CommonTree);
   	CommonTree endLine = default(CommonTree);
   	Variable returnVar = default(Variable);

   	try 
   	{
   	    {
   	    	Match(input,FUNCHDR,Follow._FUNCHDR_in_funcheader221); 

   	    	Match(input, TokenTypes.Down, null); 
   	    	PushFollow(Follow._var_in_funcheader223);
   	    	returnVar = @var();

   	    	state._fsp--;

   	    	Match(input,HEXADDR,Follow._HEXADDR_in_funcheader226); 

   	    	Match(input, TokenTypes.Down, null); 
   	    	startAddr = (CommonTree)Match(input,HEXVAL,Follow._HEXVAL_in_funcheader230); 
   	    	endAddr = (CommonTree)Match(input,HEXVAL,Follow._HEXVAL_in_funcheader235); 

   	    	Match(input, TokenTypes.Up, null); 
   	    	Match(input,LINES,Follow._LINES_in_funcheader239); 

   	    	Match(input, TokenTypes.Down, null); 
   	    	startLine = (CommonTree)Match(input,DIGITS,Follow._DIGITS_in_funcheader243); 
   	    	endLine = (CommonTree)Match(input,DIGITS,Follow._DIGITS_in_funcheader247); 

   	    	Match(input, TokenTypes.Up, null); 

   	    	Match(input, TokenTypes.Up, null); 


	        returnVar.SetNesting(nesting);
	        returnVar.SetFuncReturnTypeFlag();
	        func.SetDT(returnVar);
	        func.SetLines(startLine != null ? startLine.Text : null, endLine != null ? endLine.Text : null);
	        func.SetAddrs(startAddr != null ? startAddr.Text : null, endAddr != null ? endAddr.Text : null);


   	    }
   	}
   	catch (RecognitionException ex) 
   	{
   	    ReportError(ex);
   	    Recover(input,ex);
   	}
       return ;
   }
   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void LeaveRule_funcheader() {}

   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void EnterRule_funcbody() {}
   // $ANTLR start "funcbody"
   [GrammarRule("funcbody")]
   private void funcbody(Function func)
   {
   	CommonTree varMinus = default(CommonTree);
   	CommonTree varDigits = default(CommonTree);
   	CommonTree varHexVal = default(CommonTree);
   	CommonTree structMinus = default(CommonTree);
   	CommonTree structDigits = default(CommonTree);
   	CommonTree structHexVal = default(CommonTree);
   	Register movedToReg = Register.None;
   	Register varReg = Register.None;
   	Variable localVar = default(Variable);
   	Variable localStruct = default(Variable);
   	Register structUnionReg = Register.None;

   	try 
   	{
   	    int alt9 = 3;
   	    switch ( input.LA(1) ) 
   	    {
   	    case VAR:
   	    	{
   	        alt9 = 1;
   	        }
   	        break;
   	    case STRUCTUNION:
   	    	{
   	        alt9 = 2;
   	        }
   	        break;
   	    case EMPTY:
   	    	{
   	        alt9 = 3;
   	        }
   	        break;
   	    	default:
   	    	    NoViableAltException nvae_d9s0 =
   	    	        new NoViableAltException("", 9, 0, input);
   	    	    throw nvae_d9s0;
   	    }

   	    switch (alt9) 
   		{
   		    case 1 :
   		        {
   		        	Match(input,VAR,Follow._VAR_in_funcbody286); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	PushFollow(Follow._var_in_funcbody288);
   		        	localVar = @var();

   		        	state._fsp--;

   		        	int alt6 = 3;
   		        	switch ( input.LA(1) ) 
   		        	{
   		        	    case FFPOFFSET:
   		        	        alt6 = 1;
   		        	        break;
   		        	    case HEXADDR:
   		        	        alt6 = 2;
   		        	        break;
   		        	    case REG:
   		        	        alt6 = 3;
   		        	        break;
   		        	    default:
   		        	        NoViableAltException nvae_d6s0 =
   		        	            new NoViableAltException("", 6, 0, input);
   		        	        throw nvae_d6s0;
   		        	}
   		        	switch (alt6) 
   		        	{
   		        	    case 1 :
   		        	        {
   		        	        	Match(input,FFPOFFSET,Follow._FFPOFFSET_in_funcbody293); 

   		        	        	Match(input, TokenTypes.Down, null); 
   		        	        	int alt4 = 2;
   		        	        	int LA4_0 = input.LA(1);
   		        	        	if ( LA4_0 == HYPHENMINUS ) 
   		        	        	{
   		        	        	    alt4 = 1;
   		        	        	}
   		        	        	if (alt4 == 1)
   		        	        	{
   		        	        	    varMinus = (CommonTree)Match(input,HYPHENMINUS,Follow._HYPHENMINUS_in_funcbody295); 
   		        	        	}

   		        	        	varDigits = (CommonTree)Match(input,DIGITS,Follow._DIGITS_in_funcbody298); 
   		        	        	int alt5 = 2;
   		        	        	int LA5_0 = input.LA(1);
   		        	        	if ( LA5_0 == MOVEDTO ) 
   		        	        	{
   		        	        	    alt5 = 1;
   		        	        	}
   		        	        	else if ( LA5_0 == TokenTypes.Up ) 
   		        	        	{
   		        	        	    alt5 = 2;
   		        	        	}
   		        	        	else 
   		        	        	{
   		        	        	    NoViableAltException nvae_d5s0 =
   		        	        	        new NoViableAltException("", 5, 0, input);
   		        	        	    throw nvae_d5s0;
   		        	        	}
   		        	        	switch (alt5) 
   		        	        	{
   		        	        	    case 1 :
   		        	        	        {
   		        	        	        	Match(input,MOVEDTO,Follow._MOVEDTO_in_funcbody302); 

   		        	        	        	Match(input, TokenTypes.Down, null); 
   		        	        	        	PushFollow(Follow._register_in_funcbody306);
   		        	        	        	movedToReg = register();

   		        	        	        	state._fsp--;


   		        	        	        	Match(input, TokenTypes.Up, null); 
   		        	        	        	localVar.SetRegister(movedToReg);

   		        	        	        }
   		        	        	        break;
   		        	        	    case 2 :
   		        	        	        {
   		        	        	        	localVar.SetAddr(false, ((varMinus != null ? varMinus.Text : null) ?? "") + (varDigits != null ? varDigits.Text : null));
   		        	        	        }
   		        	        	        break;

   		        	        	}


   		        	        	Match(input, TokenTypes.Up, null); 

   		        	        }
   		        	        break;
   		        	    case 2 :
   		        	        {
   		        	        	Match(input,HEXADDR,Follow._HEXADDR_in_funcbody328); 

   		        	        	Match(input, TokenTypes.Down, null); 
   		        	        	varHexVal = (CommonTree)Match(input,HEXVAL,Follow._HEXVAL_in_funcbody330); 

   		        	        	Match(input, TokenTypes.Up, null); 
   		        	        	localVar.SetAddr(true, varHexVal != null ? varHexVal.Text : null);

   		        	        }
   		        	        break;
   		        	    case 3 :
   		        	        {
   		        	        	PushFollow(Follow._register_in_funcbody345);
   		        	        	varReg = register();

   		        	        	state._fsp--;

   		        	        	localVar.SetRegister(varReg);

   		        	        }
   		        	        break;

   		        	}


   		        	Match(input, TokenTypes.Up, null); 
   		        	localVar.SetNesting(nesting);
   		        	func.AddMember(localVar);        

   		        }
   		        break;
   		    case 2 :
   		        {
   		        	Match(input,STRUCTUNION,Follow._STRUCTUNION_in_funcbody369); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	PushFollow(Follow._structunion_in_funcbody371);
   		        	localStruct = structunion(1, func);

   		        	state._fsp--;

   		        	int alt8 = 3;
   		        	switch ( input.LA(1) ) 
   		        	{
   		        	    case FFPOFFSET:
   		        	        alt8 = 1;
   		        	        break;
   		        	    case HEXADDR:
   		        	        alt8 = 2;
   		        	        break;
   		        	    case REG:
   		        	        alt8 = 3;
   		        	        break;
   		        	    default:
   		        	        NoViableAltException nvae_d8s0 =
   		        	            new NoViableAltException("", 8, 0, input);
   		        	        throw nvae_d8s0;
   		        	}
   		        	switch (alt8) 
   		        	{
   		        	    case 1 :
   		        	        {
   		        	        	Match(input,FFPOFFSET,Follow._FFPOFFSET_in_funcbody376); 

   		        	        	Match(input, TokenTypes.Down, null); 
   		        	        	int alt11 = 2;
   		        	        	int LA11_0 = input.LA(1);
   		        	        	if ( LA11_0 == HYPHENMINUS ) 
   		        	        	{
   		        	        	    alt11 = 1;
   		        	        	}
   		        	        	if (alt11 == 1)
   		        	        	{
   		        	        	    structMinus = (CommonTree)Match(input,HYPHENMINUS,Follow._HYPHENMINUS_in_funcbody378); 
   		        	        	}

   		        	        	structDigits = (CommonTree)Match(input,DIGITS,Follow._DIGITS_in_funcbody381); 

   		        	        	Match(input, TokenTypes.Up, null); 
   		        	        	localStruct.SetAddr(false, ((structMinus != null ? structMinus.Text : null) ?? "") + (structDigits != null ? structDigits.Text : null));

   		        	        }
   		        	        break;
   		        	    case 2 :
   		        	        {
   		        	        	Match(input,HEXADDR,Follow._HEXADDR_in_funcbody429); 

   		        	        	Match(input, TokenTypes.Down, null); 
   		        	        	structHexVal = (CommonTree)Match(input,HEXVAL,Follow._HEXVAL_in_funcbody431); 

   		        	        	Match(input, TokenTypes.Up, null); 
   		        	        	localStruct.SetAddr(true, structHexVal != null ? structHexVal.Text : null);

   		        	        }
   		        	        break;
   		        	    case 3 :
   		        	        {
   		        	        	PushFollow(Follow._register_in_funcbody478);
   		        	        	structUnionReg = register();

   		        	        	state._fsp--;

   		        	        	localStruct.SetRegister(structUnionReg);

   		        	        }
   		        	        break;

   		        	}


   		        	Match(input, TokenTypes.Up, null); 
   		        	localStruct.SetNesting(nesting);
   		        	func.AddMember(localStruct);    

   		        }
   		        break;
   		    case 3 :
   		        {
   		        	Match(input,EMPTY,Follow._EMPTY_in_funcbody501); 

   		        }
   		        break;

   		}
   	}
   	catch (RecognitionException ex) 
   	{
   	    ReportError(ex);
   	    Recover(input,ex);
   	}
   	
   	return ;
   }
   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void LeaveRule_funcbody() {}

   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void EnterRule_register() {}
   // $ANTLR start "register"
   [GrammarRule("register")]
   private Register register()
   {
   	Register _reg = Register.None;

   	CommonTree tokena = default(CommonTree);
   	CommonTree tokenx = default(CommonTree);
   	CommonTree tokenu = default(CommonTree);

   	try 
   	{
   	    {
   	    	Match(input,REG,Follow._REG_in_register527); 
   	    	if (input.LA(1) == TokenTypes.Down)
   	    	{
   	    	    Match(input, TokenTypes.Down, null); 
   	    	    int alt15 = 2;
   	    	    int LA15_0 = input.LA(1);
   	    	    if ( LA15_0 == REGA ) 
   	    	    {
   	    	        alt15 = 1;
   	    	    }
   	    	    switch (alt15) 
   	    	    {
   	    	        case 1 :
   	    	            {
   	    	            	tokena = (CommonTree)Match(input,REGA,Follow._REGA_in_register529); 

   	    	            }
   	    	            break;

   	    	    }

   	    	    int alt16 = 2;
   	    	    int LA16_0 = input.LA(1);
   	    	    if ( LA16_0 == REGX ) 
   	    	    {
   	    	        alt16 = 1;
   	    	    }
   	    	    switch (alt16) 
   	    	    {
   	    	        case 1 :
   	    	            {
   	    	            	tokenx = (CommonTree)Match(input,REGX,Follow._REGX_in_register532); 

   	    	            }
   	    	            break;

   	    	    }

   	    	    int alt17 = 2;
   	    	    int LA17_0 = input.LA(1);
   	    	    if ( LA17_0 == UNKNOWN ) 
   	    	    {
   	    	        alt17 = 1;
   	    	    }
   	    	    switch (alt17) 
   	    	    {
   	    	        case 1 :
   	    	            {
   	    	            	tokenu = (CommonTree)Match(input,UNKNOWN,Follow._UNKNOWN_in_register535); 

   	    	            }
   	    	            break;

   	    	    }


   	    	    Match(input, TokenTypes.Up, null); 
   	    	}
   	        _reg = GetRegisterTypeAX(tokena, tokenx, tokenu);

   	    }

   	}
   	catch (RecognitionException ex) 
   	{
   	    ReportError(ex);
   	    Recover(input,ex);
   	}
   	
   	return _reg;
   }
   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void LeaveRule_register() {}

   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void EnterRule_structunion() {}
   // $ANTLR start "structunion"
   [GrammarRule("structunion")]
   private Variable structunion(int nestingVal, Function func)
   {
   	Variable structVar = default(Variable);

   	Variable structerBody = default(Variable);

    //Can't be null
    var _ctypeSpec = SCSpecifier.None;
    var _typeSpec = SCSpecifier.None;
    var _StructUnionDT = StructUnionDT.Undefined;
    var _struId = default(id_return);
    var structVar2 = new Variable();
   	if (nestingVal >= 0)
   	{
   	   nesting = nestingVal;
   	}

    bool omitted = false;

   	try 
   	{
   	    {
   	    	Match(input,SQM,Follow._SQM_in_structunion589); 
   	    	if (input.LA(1) == TokenTypes.Down)
   	    	{
   	    	    Match(input, TokenTypes.Down, null); 
   	    	    int alt18 = 2;
   	    	    int LA18_0 = input.LA(1);
   	    	    if ( LA18_0 == REGISTER || LA18_0 == STATIC ) 
   	    	    {
   	    	        alt18 = 1;
   	    	    }
   	    	    switch (alt18) 
   	    	    {
   	    	        case 1 :
   	    	            {
   	    	            	PushFollow(Follow._ctypespecifier_in_structunion591);
   	    	            	_ctypeSpec = ctypespecifier();

   	    	            	state._fsp--;


   	    	            }
   	    	            break;

   	    	    }

   	    	    int alt19 = 2;
   	    	    int LA19_0 = input.LA(1);
   	    	    if ( (LA19_0 >= ABSOLUTE && LA19_0 <= ARGUMENT) || LA19_0 == AUTO ) 
   	    	    {
   	    	        alt19 = 1;
   	    	    }
   	    	    switch (alt19) 
   	    	    {
   	    	        case 1 :
   	    	            {
   	    	            	PushFollow(Follow._typespecifier_in_structunion594);
   	    	            	_typeSpec = typespecifier();

   	    	            	state._fsp--;


   	    	            }
   	    	            break;

   	    	    }


   	    	    Match(input, TokenTypes.Up, null); 
   	    	}
   	    	Match(input,COMPLEXDATATYPE,Follow._COMPLEXDATATYPE_in_structunion599); 

   	    	Match(input, TokenTypes.Down, null); 
   	    	PushFollow(Follow._structuniondt_in_structunion602);
   	    	_StructUnionDT = structuniondt();

   	    	state._fsp--;

   	    	if (input.LA(1) == TokenTypes.Down)
   	    	{
   	    	    Match(input, TokenTypes.Down, null); 
   	    	    int alt20 = 2;
   	    	    int LA20_0 = input.LA(1);
   	    	    if ( ((LA20_0 >= ARG && LA20_0 <= ARGUMENT) || LA20_0 == AT || LA20_0 == BITFIELD || LA20_0 == ID || LA20_0 == LINES || LA20_0 == MOVED || LA20_0 == OFFSET || (LA20_0 >= FRAME && LA20_0 <= FROM) || (LA20_0 >= REGA && LA20_0 <= REGX)) ) 
   	    	    {
   	    	        alt20 = 1;
   	    	    }
   	    	    switch (alt20) 
   	    	    {
   	    	        case 1 :
   	    	            {
   	    	            	PushFollow(Follow._id_in_structunion604);
   	    	            	_struId = id();

   	    	            	state._fsp--;


   	    	            }
   	    	            break;

   	    	    }


   	    	    Match(input, TokenTypes.Up, null); 
   	    	}


   	    	Match(input, TokenTypes.Up, null); 
   	    	PushFollow(Follow._idneighbours_in_structunion609);
   	    	idneighbours(structVar2);

   	    	state._fsp--;

   	    	int alt22 = 2;
   	    	switch ( input.LA(1) ) 
   	    	{
   	    	    case MEMBERS:
   	    	    	{
   	    	        alt22 = 1;
   	    	        }
   	    	        break;
   	    	    case FFPOFFSET:
   	    	    case HEXADDR:
   	    	    case OFFSET:
   	    	    case REG:
   	    	    	{
   	    	        alt22 = 2;
   	    	        }
   	    	        break;
   	    	    default:
   	    	        NoViableAltException nvae_d17s0 =
   	    	            new NoViableAltException("", 17, 0, input);
   	    	        throw nvae_d17s0;
   	    	}

   	    	switch (alt22) 
   	    		{
   	    		    case 1 :
   	    		        {
   	    		        	Match(input,MEMBERS,Follow._MEMBERS_in_structunion614); 
   	    		        	nesting += 1;

   	    		        	Match(input, TokenTypes.Down, null); 
   	    		        	int cnt21 = 0;
   	    		        	do 
   	    		        	{
   	    		        	    int alt21 = 2;
   	    		        	    int LA21_0 = input.LA(1);
   	    		        	    if ( LA21_0 == LOCALSTRUCTUNION || LA21_0 == VAR ) 
   	    		        	    {
   	    		        	        alt21 = 1;
   	    		        	    }


   	    		        	    if (alt21 == 1)
   	    		        	    {
   	    		        	    	PushFollow(Follow._structunionbody_in_structunion620);
   	    		        	    	structerBody = structunionbody(func);

   	    		        	    	state._fsp--;

   	    		        	    	structVar2.AddMember(structerBody); 
   	    		        	    }
   	    		        	    else
   	    		        	    {
   	    		        	        if ( cnt21 >= 1 ) break;
   	    		        	        EarlyExitException eee = new EarlyExitException(16, input);
   	    		        	        throw eee;
   	    		        	    }
   	    		        	    cnt21++;
   	    		        	} while (true);


   	    		        	nesting -= 1;
   	    		        	Match(input, TokenTypes.Up, null); 

   	    		        }
   	    		        break;
   	    		    case 2 :
   	    		        {
   	    		        	omitted = true;

   	    		        }
   	    		        break;

   	    		}


   	    		structVar2.SetSpecifiers(_ctypeSpec, _typeSpec);
   	    		structVar2.SetStructUnionDT(_StructUnionDT, _struId != null ? _struId.name : null);
   	    		structVar2.SetNesting(nesting);
   	    		if (structVar2.GetMemberCount() > 0 || omitted == true)
   	    		{
   	    		    string structUnion;
   	    		    if (func != null && !structVar2.IsArgument)
   	    		    {
   	    		        structUnion = func.LocalStructUnionLookUpTable.Update(_struId != null ? _struId.name : null, structVar2);
   	    		    }
   	    		    else
   	    		    {
   	    		        structUnion = GlobalStructUnionLookUpTable.Update(_struId != null ? _struId.name : null, structVar2);
   	    		    }
   	    		    structVar2.SetStructUnionDT(_StructUnionDT, structUnion);
   	    		}
   	    		structVar = structVar2;


   	    }

   	}
   	catch (RecognitionException ex) 
   	{
   	    ReportError(ex);
   	    Recover(input,ex);
   	}
   	
   	return structVar;
   }
   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void LeaveRule_structunion() {}

   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void EnterRule_structunionbody() {}
   // $ANTLR start "structunionbody"
   [GrammarRule("structunionbody")]
   private Variable structunionbody(Function func)
   {
   	Variable _var = default(Variable);

   	CommonTree structOffset = default(CommonTree);
   	CommonTree varOffset = default(CommonTree);
   	CommonTree shortOffset = default(CommonTree);
   	CommonTree bitFieldOffset = default(CommonTree);
   	CommonTree bitFieldWidth = default(CommonTree);
   	PrimitiveDT bitFieldType = PrimitiveDT.Compilerdefault;
   	Variable memberStruct = default(Variable);
   	Variable memberVar = default(Variable);
   	id_return bitFieldId = default(id_return);

   	try 
   	{
   	    int alt26 = 3;
   	    int LA26_0 = input.LA(1);
   	    if ( (LA26_0 == LOCALSTRUCTUNION) ) 
   	    {
   	        alt26 = 1;
   	    }
   	    else if ( (LA26_0 == VAR) ) 
   	    {
   	        int LA26_2 = input.LA(2);
   	        if ( (LA26_2 == TokenTypes.Down) ) 
   	        {
   	            int LA26_3 = input.LA(3);
   	            if ( (LA26_3 == SQM) ) 
   	            {
   	                int LA26_4 = input.LA(4);
   	                if ( (LA26_4 == TokenTypes.Down) ) 
   	                {
   	                    int LA26_5 = input.LA(5);
   	                    if ( (LA26_5 == BITFIELD) ) 
   	                    {
   	                        alt26 = 3;
   	                    }
   	                    else if ( ((LA26_5 >= TokenTypes.Up && LA26_5 <= ARGUMENT) || LA26_5 == AUTO || LA26_5 == REGISTER || LA26_5 == SIGNED || LA26_5 == STATIC || LA26_5 == UNSIGNED) ) 
   	                    {
   	                        alt26 = 2;
   	                    }
   	                    else 
   	                    {
   	                        NoViableAltException nvae_d19s6 =
   	                            new NoViableAltException("", 19, 6, input);

   	                        throw nvae_d19s6;
   	                    }
   	                }
   	                else 
   	                {
   	                    NoViableAltException nvae_d19s4 =
   	                        new NoViableAltException("", 19, 4, input);

   	                    throw nvae_d19s4;
   	                }
   	            }
   	            else if ( (LA26_3 == COMPLEXDATATYPE || LA26_3 == SIMPLEDATATYPE) ) 
   	            {
   	                alt26 = 2;
   	            }
   	            else 
   	            {
   	                NoViableAltException nvae_d19s3 =
   	                    new NoViableAltException("", 19, 3, input);

   	                throw nvae_d19s3;
   	            }
   	        }
   	        else 
   	        {
   	            NoViableAltException nvae_d19s2 =
   	                new NoViableAltException("", 19, 2, input);

   	            throw nvae_d19s2;
   	        }
   	    }
   	    else 
   	    {
   	        NoViableAltException nvae_d19s0 =
   	            new NoViableAltException("", 19, 0, input);

   	        throw nvae_d19s0;
   	    }
   	    switch (alt26) 
   		{
   		    case 1 :
   		        {
   		        	Match(input,LOCALSTRUCTUNION,Follow._LOCALSTRUCTUNION_in_structunionbody681); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	PushFollow(Follow._structunion_in_structunionbody683);
   		        	memberStruct = structunion(-1, func);

   		        	state._fsp--;

   		        	Match(input,OFFSET,Follow._OFFSET_in_structunionbody687); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	structOffset = (CommonTree)Match(input,DIGITS,Follow._DIGITS_in_structunionbody689); 

   		        	Match(input, TokenTypes.Up, null); 

   		        	Match(input, TokenTypes.Up, null); 
   		        	memberStruct.SetAddr(false, structOffset != null ? structOffset.Text : null); 
   		        		memberStruct.SetNesting(nesting);
   		        		_var = memberStruct;         

   		        }
   		        break;
   		    case 2 :
   		        {
   		        	Match(input,VAR,Follow._VAR_in_structunionbody704); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	PushFollow(Follow._var_in_structunionbody706);
   		        	memberVar = @var();

   		        	state._fsp--;

   		        	Match(input,OFFSET,Follow._OFFSET_in_structunionbody709); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	varOffset = (CommonTree)Match(input,DIGITS,Follow._DIGITS_in_structunionbody711); 

   		        	Match(input, TokenTypes.Up, null); 

   		        	Match(input, TokenTypes.Up, null); 
   		        	memberVar.SetAddr(false, varOffset != null ? varOffset.Text : null);
   		        			memberVar.SetNesting(nesting);
   		        			_var = memberVar;         

   		        }
   		        break;
   		    case 3 :
   		        {
   		        	Match(input,VAR,Follow._VAR_in_structunionbody726); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	Match(input,SQM,Follow._SQM_in_structunionbody729); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	Match(input,BITFIELD,Follow._BITFIELD_in_structunionbody732); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	bitFieldWidth = (CommonTree)Match(input,DIGITS,Follow._DIGITS_in_structunionbody736); 

   		        	Match(input, TokenTypes.Up, null); 

   		        	Match(input, TokenTypes.Up, null); 
   		        	int alt23 = 2;
   		        	switch ( input.LA(1) ) 
   		        	{
   		        	    case CHAR:
   		        	    case DOUBLE:
   		        	    case FLOAT:
   		        	    case INT:
   		        	    case LONG:
   		        	    case SHORT:
   		        	    case VOID:
   		        	    	{
   		        	        alt23 = 1;
   		        	        }
   		        	        break;
   		        	}

   		        	switch (alt23) 
   		        		{
   		        		    case 1 :
   		        		        {
   		        		        	PushFollow(Follow._simpledt_in_structunionbody742);
   		        		        	bitFieldType = simpledt();

   		        		        	state._fsp--;


   		        		        }
   		        		        break;

   		        		}


   		        		PushFollow(Follow._id_in_structunionbody745);
   		        		bitFieldId = id();

   		        		state._fsp--;

   		        		Match(input,OFFSET,Follow._OFFSET_in_structunionbody748); 

   		        		Match(input, TokenTypes.Down, null); 
   		        		bitFieldOffset = (CommonTree)Match(input,DIGITS,Follow._DIGITS_in_structunionbody752); 

   		        		Match(input, TokenTypes.Up, null); 
   		        		Match(input,SHORTOFFSET,Follow._SHORTOFFSET_in_structunionbody756); 

   		        		Match(input, TokenTypes.Down, null); 
   		        		shortOffset = (CommonTree)Match(input,DIGITS,Follow._DIGITS_in_structunionbody760); 

   		        		Match(input, TokenTypes.Up, null); 


   		        		Match(input, TokenTypes.Up, null); 
   		        		var bitFieldVar = new Variable();
   		        				        bitFieldVar.ID = bitFieldId != null ? bitFieldId.name : null;
   		        				        bitFieldVar.SetBitFieldDT(bitFieldWidth != null ? bitFieldWidth.Text : null, bitFieldType, shortOffset != null ? shortOffset.Text : null);
   		        				        bitFieldVar.SetAddr(false, bitFieldOffset != null ? bitFieldOffset.Text : null);
   		        				        bitFieldVar.SetNesting(nesting);
   		        				        _var = bitFieldVar;             

   		        }
   		        break;

   		}
   	}
   	catch (RecognitionException ex) 
   	{
   	    ReportError(ex);
   	    Recover(input,ex);
   	}
   	
   	return _var;
   }
   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void LeaveRule_structunionbody() {}

   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void EnterRule_var() {}
   // $ANTLR start "var"
   [GrammarRule("var")]
   private Variable @var()
   {
   	Variable _variable = default(Variable);

   	CommonTree asterisk = default(CommonTree);
   	CommonTree arrayDim = default(CommonTree);
   	List<CommonTree> lineptr = default(List<CommonTree>);
   	List<CommonTree> linearr = default(List<CommonTree>);
   	id_return varId = default(id_return);

       var inVar = new Variable();

   	try 
   	{
   	    {
   	    	PushFollow(Follow._datatypepref_in_var804);
   	    	datatypepref(inVar);

   	    	state._fsp--;

   	    	int alt28 = 2;
   	    	int LA28_0 = input.LA(1);
   	    	if ( (LA28_0 == PTR) ) 
   	    	{
   	    	    alt28 = 1;
   	    	}
   	    	else if ( ((LA28_0 >= ARG && LA28_0 <= ARGUMENT) || LA28_0 == AT || LA28_0 == BITFIELD || LA28_0 == FUNCPTR || LA28_0 == ID || LA28_0 == LINES || LA28_0 == MOVED || LA28_0 == OFFSET || (LA28_0 >= FRAME && LA28_0 <= FROM) || (LA28_0 >= REGA && LA28_0 <= REGX)) ) 
   	    	{
   	    	    alt28 = 2;
   	    	}
   	    	else 
   	    	{
   	    	    NoViableAltException nvae_d21s0 =
   	    	        new NoViableAltException("", 21, 0, input);

   	    	    throw nvae_d21s0;
   	    	}
   	    	switch (alt28) 
   	    	{
   	    	    case 1 :
   	    	        {
   	    	        	Match(input,PTR,Follow._PTR_in_var809); 
   	    	        	if (input.LA(1) == TokenTypes.Down)
   	    	        	{
   	    	        	    Match(input, TokenTypes.Down, null); 
   	    	        	    do 
   	    	        	    {
   	    	        	        int alt27 = 2;
   	    	        	        int LA27_0 = input.LA(1);
   	    	        	        if ( (LA27_0 == ASTERISK) ) 
   	    	        	        {
   	    	        	            alt27 = 1;
   	    	        	        }

   	    	        	        if (alt27 != 1) break;

   	    	        	        asterisk = (CommonTree)Match(input,ASTERISK,Follow._ASTERISK_in_var813); 
   	    	        	        if (lineptr == null) lineptr = new List<CommonTree>();
   	    	        	        lineptr.Add(asterisk);
   	    	        	    } while (true);


   	    	        	    Match(input, TokenTypes.Up, null); 
   	    	        	}

   	    	        }
   	    	        break;

   	    	}

   	    	int alt32 = 2;
   	    	int LA32_0 = input.LA(1);
   	    	if ( ((LA32_0 >= ARG && LA32_0 <= ARGUMENT) || LA32_0 == AT || LA32_0 == BITFIELD || LA32_0 == ID || LA32_0 == LINES || LA32_0 == MOVED || LA32_0 == OFFSET || (LA32_0 >= FRAME && LA32_0 <= FROM) || (LA32_0 >= REGA && LA32_0 <= REGX)) ) 
   	    	{
   	    	    alt32 = 1;
   	    	}
   	    	else if ( (LA32_0 == FUNCPTR) ) 
   	    	{
   	    	    alt32 = 2;
   	    	}
   	    	else 
   	    	{
   	    	    NoViableAltException nvae_d24s0 =
   	    	        new NoViableAltException("", 24, 0, input);

   	    	    throw nvae_d24s0;
   	    	}
   	    	switch (alt32) 
   	    	{
   	    	    case 1 :
   	    	        {
   	    	        	PushFollow(Follow._id_in_var820);
   	    	        	varId = id();

   	    	        	state._fsp--;

   	    	        	int alt31 = 2;
   	    	        	int LA31_0 = input.LA(1);
   	    	        	if ( (LA31_0 == ARRAY) ) 
   	    	        	{
   	    	        	    alt31 = 1;
   	    	        	}
   	    	        	else if ( LA31_0 == FFPOFFSET || LA31_0 == HEXADDR || LA31_0 == OFFSET || LA31_0 == REG ) 
   	    	        	{
   	    	        	    alt31 = 2;
   	    	        	}
   	    	        	else 
   	    	        	{
   	    	        	    NoViableAltException nvae_d23s0 =
   	    	        	        new NoViableAltException("", 23, 0, input);

   	    	        	    throw nvae_d23s0;
   	    	        	}
   	    	        	switch (alt31) 
   	    	        	{
   	    	        	    case 1 :
   	    	        	        {
   	    	        	        	Match(input,ARRAY,Follow._ARRAY_in_var824); 
   	    	        	        	if (input.LA(1) == TokenTypes.Down)
   	    	        	        	{
   	    	        	        	    Match(input, TokenTypes.Down, null); 
   	    	        	        	    do 
   	    	        	        	    {
   	    	        	        	        int alt30 = 2;
   	    	        	        	        int LA30_0 = input.LA(1);
   	    	        	        	        if ( (LA30_0 == ARRAYDIM) ) 
   	    	        	        	        {
   	    	        	        	            alt30 = 1;
   	    	        	        	        }

   	    	        	        	        if (alt30 != 1) break;

   	    	        	        	        arrayDim = (CommonTree)Match(input,ARRAYDIM,Follow._ARRAYDIM_in_var828); 
   	    	        	        	        if (linearr == null) linearr = new List<CommonTree>();
   	    	        	        	        linearr.Add(arrayDim);
   	    	        	        	    } while (true);


   	    	        	        	    Match(input, TokenTypes.Up, null); 
   	    	        	        	}

   	    	        	        }
   	    	        	        break;

   	    	        	}

   	    	        	inVar.ID = varId != null ? varId.name : null;
   	    	            inVar.SetLineCharPos(varId != null ? varId.line : 0, varId != null ? varId.charpos : 0);
   	    	            inVar.SetArray(linearr);


   	    	        }
   	    	        break;
   	    	    case 2 :
   	    	        {
   	    	        	PushFollow(Follow._funcptr_in_var844);
   	    	        	funcptr(inVar);

   	    	        	state._fsp--;

   	    	        	inVar.SetFuncReturnTypeFlag(); inVar.SetFuncPtr();

   	    	        }
   	    	        break;

   	    	}

   	        inVar.SetPtr(lineptr);
   	      
   	        _variable = inVar;
             

   	    }

   	}
   	catch (RecognitionException ex) 
   	{
   	    ReportError(ex);
   	    Recover(input,ex);
   	}
   	
   	return _variable;
   }
   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void LeaveRule_var() {}

   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void EnterRule_funcptr() {}
   // $ANTLR start "funcptr"
   [GrammarRule("funcptr")]
   private void funcptr(Variable inVar)
   {
   	CommonTree line = default(CommonTree);
   	CommonTree arrdim = default(CommonTree);
   	CommonTree atrarr = default(CommonTree);
   	List<CommonTree> lineptr = default(List<CommonTree>);
   	List<CommonTree> linearr = default(List<CommonTree>);
   	List<CommonTree> datarr = default(List<CommonTree>);
   	id_return funcPtrId = default(id_return);
   	Variable _variable = new Variable();

   	try 
   	{
   	    {
   	    	Match(input,FUNCPTR,Follow._FUNCPTR_in_funcptr885); 

   	    	Match(input, TokenTypes.Down, null); 
   	    	int alt33 = 2;
   	    	int LA33_0 = input.LA(1);
   	    	if ( (LA33_0 == FUNCPTR) ) 
   	    	{
   	    	    alt33 = 1;
   	    	}
   	    	switch (alt33) 
   	    	{
   	    	    case 1 :
   	    	        {
   	    	        	PushFollow(Follow._funcptr_in_funcptr887);
   	    	        	funcptr(_variable);

   	    	        	state._fsp--;


   	    	        }
   	    	        break;

   	    	}

   	    	int alt34 = 2;
   	    	int LA34_0 = input.LA(1);
   	    	if ( ((LA34_0 >= ARG && LA34_0 <= ARGUMENT) || LA34_0 == AT || LA34_0 == BITFIELD || LA34_0 == ID || LA34_0 == LINES || LA34_0 == MOVED || LA34_0 == OFFSET || (LA34_0 >= FRAME && LA34_0 <= FROM) || (LA34_0 >= REGA && LA34_0 <= REGX)) ) 
   	    	{
   	    	    alt34 = 1;
   	    	}
   	    	else if ( LA34_0 == PTR ) 
   	    	{
   	    	    alt34 = 2;
   	    	}
   	    	else 
   	    	{
   	    	    NoViableAltException nvae_d26s0 =
   	    	        new NoViableAltException("", 26, 0, input);

   	    	    throw nvae_d26s0;
   	    	}
   	    	switch (alt34) 
   	    	{
   	    	    case 1 :
   	    	        {
   	    	        	PushFollow(Follow._id_in_funcptr892);
   	    	        	funcPtrId = id();

   	    	        	state._fsp--;

   	    	        	_variable.SetLineCharPos(funcPtrId != null ? funcPtrId.line : 0, funcPtrId != null ? funcPtrId.charpos : 0);

   	    	        }
   	    	        break;

   	    	}

   	    	Match(input,PTR,Follow._PTR_in_funcptr899); 

   	    	Match(input, TokenTypes.Down, null); 
   	    	int cnt35 = 0;
   	    	do 
   	    	{
   	    	    int alt35 = 2;
   	    	    int LA35_0 = input.LA(1);
   	    	    if ( (LA35_0 == ASTERISK) ) 
   	    	    {
   	    	        alt35 = 1;
   	    	    }


   	    	    if (alt35 == 1)
   	    	    {
   	    	    	line = (CommonTree)Match(input,ASTERISK,Follow._ASTERISK_in_funcptr903); 
   	    	    	if (lineptr == null) lineptr = new List<CommonTree>();
   	    	    	lineptr.Add(line);
   	    	    }
   	    	    else
   	    	    {
   	    	        if ( cnt35 >= 1 ) break;
   	    	        EarlyExitException eee = new EarlyExitException(27, input);
   	    	        throw eee;
   	    	    }
   	    	    cnt35++;
   	    	} while (true);


   	    	Match(input, TokenTypes.Up, null); 
   	    	int alt38 = 2;
   	    	int LA38_0 = input.LA(1);
   	    	if ( (LA38_0 == ARRAY) ) 
   	    	{
   	    	    alt38 = 1;
   	    	}
   	    	else if ( LA38_0 == TokenTypes.Up || LA38_0 == EXTARRAY ) 
   	    	{
   	    	    alt38 = 2;
   	    	}
   	    	else 
   	    	{
   	    	    NoViableAltException nvae_d29s0 =
   	    	        new NoViableAltException("", 29, 0, input);

   	    	    throw nvae_d29s0;
   	    	}
   	    	switch (alt38) 
   	    	{
   	    	    case 1 :
   	    	        {
   	    	        	Match(input,ARRAY,Follow._ARRAY_in_funcptr909); 
   	    	        	if (input.LA(1) == TokenTypes.Down)
   	    	        	{
   	    	        	    Match(input, TokenTypes.Down, null); 
   	    	        	    do 
   	    	        	    {
   	    	        	        int alt36 = 2;
   	    	        	        int LA36_0 = input.LA(1);
   	    	        	        if ( (LA36_0 == ARRAYDIM) ) 
   	    	        	        {
   	    	        	            alt36 = 1;
   	    	        	        }

   	    	        	        if (alt36 != 1) break;

   	    	        	        arrdim = (CommonTree)Match(input,ARRAYDIM,Follow._ARRAYDIM_in_funcptr914); 
   	    	        	        if (linearr == null) linearr = new List<CommonTree>();
   	    	        	        linearr.Add(arrdim);
   	    	        	    } while (true);


   	    	        	    Match(input, TokenTypes.Up, null); 
   	    	        	}

   	    	        }
   	    	        break;

   	    	}

   	    	int alt41 = 2;
   	    	int LA41_0 = input.LA(1);
   	    	if ( (LA41_0 == EXTARRAY) ) 
   	    	{
   	    	    alt41 = 1;
   	    	}
   	    	else if ( LA41_0 == TokenTypes.Up ) 
   	    	{
   	    	    alt41 = 2;
   	    	}
   	    	else 
   	    	{
   	    	    NoViableAltException nvae_d31s0 =
   	    	        new NoViableAltException("", 31, 0, input);

   	    	    throw nvae_d31s0;
   	    	}
   	    	switch (alt41) 
   	    	{
   	    	    case 1 :
   	    	        {
   	    	        	Match(input,EXTARRAY,Follow._EXTARRAY_in_funcptr923); 
   	    	        	if (input.LA(1) == TokenTypes.Down)
   	    	        	{
   	    	        	    Match(input, TokenTypes.Down, null); 
   	    	        	    do 
   	    	        	    {
   	    	        	        int alt39 = 2;
   	    	        	        int LA39_0 = input.LA(1);
   	    	        	        if ( (LA39_0 == ARRAYDIM) ) 
   	    	        	        {
   	    	        	            alt39 = 1;
   	    	        	        }

   	    	        	        if (alt39 != 1) break;

   	    	        	        atrarr = (CommonTree)Match(input,ARRAYDIM,Follow._ARRAYDIM_in_funcptr928); 
   	    	        	        if (datarr == null) datarr = new List<CommonTree>();
   	    	        	        datarr.Add(atrarr);
   	    	        	    } while (true);


   	    	        	    Match(input, TokenTypes.Up, null); 
   	    	        	}

   	    	        }
   	    	        break;

   	    	}


   	    	Match(input, TokenTypes.Up, null); 
   	    	_variable.ID = funcPtrId != null ? funcPtrId.name : null;
   	      _variable.SetFuncPtr();
   	    	_variable.SetArray(linearr);
   	    	_variable.SetExtArray(datarr);
   	    	_variable.SetPtr(lineptr);
   	    	inVar.SetInnerFuncPtr(_variable);

   	    }

   	}
   	catch (RecognitionException ex) 
   	{
   	    ReportError(ex);
   	    Recover(input,ex);
   	}
   	
   	return ;
   }
   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void LeaveRule_funcptr() {}

   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void EnterRule_datatypepref() {}
   // $ANTLR start "datatypepref"
   [GrammarRule("datatypepref")]
   private void datatypepref(Variable variable)
   {
   	//Can't be null
   	var _ctypeSpec = SCSpecifier.None;
   	var _typeSpec = SCSpecifier.None;
   	var _typeMod = Variant.Compilerdefault;

   	try 
   	{
   	    int alt47 = 2;
   	    int LA47_0 = input.LA(1);
   	    if ( (LA47_0 == SQM) ) 
   	    {
   	        alt47 = 1;
   	    }
   	    else if ( (LA47_0 == COMPLEXDATATYPE || LA47_0 == SIMPLEDATATYPE) ) 
   	    {
   	        alt47 = 2;
   	    }
   	    else 
   	    {
   	        NoViableAltException nvae_d35s0 =
   	            new NoViableAltException("", 35, 0, input);

   	        throw nvae_d35s0;
   	    }
   	    switch (alt47) 
   		{
   		    case 1 :
   		        {
   		        	Match(input,SQM,Follow._SQM_in_datatypepref975); 
   		        	if (input.LA(1) == TokenTypes.Down)
   		        	{
   		        	    Match(input, TokenTypes.Down, null); 
   		        	    int alt42 = 2;
   		        	    int LA42_0 = input.LA(1);
   		        	    if ( LA42_0 == REGISTER || LA42_0 == STATIC ) 
   		        	    {
   		        	        alt42 = 1;
   		        	    }
   		        	    switch (alt42) 
   		        	    {
   		        	        case 1 :
   		        	            {
   		        	            	PushFollow(Follow._ctypespecifier_in_datatypepref977);
   		        	            	_ctypeSpec = ctypespecifier();

   		        	            	state._fsp--;


   		        	            }
   		        	            break;

   		        	    }

   		        	    int alt43 = 2;
   		        	    int LA43_0 = input.LA(1);
   		        	    if ( (LA43_0 >= ABSOLUTE && LA43_0 <= ARGUMENT) || LA43_0 == AUTO ) 
   		        	    {
   		        	        alt43 = 1;
   		        	    }
   		        	    switch (alt43) 
   		        	    {
   		        	        case 1 :
   		        	            {
   		        	            	PushFollow(Follow._typespecifier_in_datatypepref980);
   		        	            	_typeSpec = typespecifier();

   		        	            	state._fsp--;


   		        	            }
   		        	            break;

   		        	    }

   		        	    int alt44 = 2;
   		        	    int LA44_0 = input.LA(1);
   		        	    if ( (LA44_0 == SIGNED || LA44_0 == UNSIGNED) ) 
   		        	    {
   		        	        alt44 = 1;
   		        	    }
   		        	    switch (alt44) 
   		        	    {
   		        	        case 1 :
   		        	            {
   		        	            	PushFollow(Follow._typemodifier_in_datatypepref983);
   		        	            	_typeMod = typemodifier();

   		        	            	state._fsp--;


   		        	            }
   		        	            break;

   		        	    }


   		        	    Match(input, TokenTypes.Up, null); 
   		        	}

   		        }
   		        break;

   		}

   	    variable.SetSpecifiers(_ctypeSpec, _typeSpec);
   	    variable.SetModifier(_typeMod);

   	    PushFollow(Follow._datatype_in_datatypepref991);
   	    datatype(variable);

   	    state._fsp--;
   	}
   	catch (RecognitionException ex) 
   	{
   	    ReportError(ex);
   	    Recover(input,ex);
   	}
   	
   	return ;
   }
   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void LeaveRule_datatypepref() {}

   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void EnterRule_idneighbours() {}
   // $ANTLR start "idneighbours"
   [GrammarRule("idneighbours")]
   private void idneighbours(Variable variable)
   {
   	CommonTree asterisk = default(CommonTree);
   	CommonTree arrayDim = default(CommonTree);
   	List<CommonTree> lineptr = default(List<CommonTree>);
   	List<CommonTree> linearr = default(List<CommonTree>);
   	id_return neighbourId = default(id_return);

   	try 
   	{
   	    {
   	    	PushFollow(Follow._id_in_idneighbours1024);
   	    	neighbourId = id();

   	    	state._fsp--;

   	    	int alt46 = 2;
   	    	int LA46_0 = input.LA(1);
   	    	if ( (LA46_0 == PTR) ) 
   	    	{
   	    	    alt46 = 1;
   	    	}
   	    	else if ( LA46_0 == ARRAY || LA46_0 == FFPOFFSET || LA46_0 == HEXADDR || LA46_0 == MEMBERS || LA46_0 == OFFSET || LA46_0 == REG ) 
   	    	{
   	    	    alt46 = 2;
   	    	}
   	    	else 
   	    	{
   	    	    NoViableAltException nvae_d37s0 =
   	    	        new NoViableAltException("", 37, 0, input);

   	    	    throw nvae_d37s0;
   	    	}
   	    	switch (alt46) 
   	    	{
   	    	    case 1 :
   	    	        {
   	    	        	Match(input,PTR,Follow._PTR_in_idneighbours1028); 
   	    	        	if (input.LA(1) == TokenTypes.Down)
   	    	        	{
   	    	        	    Match(input, TokenTypes.Down, null); 
   	    	        	    do 
   	    	        	    {
   	    	        	        int alt45 = 2;
   	    	        	        int LA45_0 = input.LA(1);
   	    	        	        if ( (LA45_0 == ASTERISK) ) 
   	    	        	        {
   	    	        	            alt45 = 1;
   	    	        	        }

   	    	        	        if (alt45 != 1) break;

   	    	        	        asterisk = (CommonTree)Match(input,ASTERISK,Follow._ASTERISK_in_idneighbours1032); 
   	    	        	        if (lineptr == null) lineptr = new List<CommonTree>();
   	    	        	        lineptr.Add(asterisk);
   	    	        	    } while (true);


   	    	        	    Match(input, TokenTypes.Up, null); 
   	    	        	}

   	    	        }
   	    	        break;

   	    	}

   	    	int alt49 = 2;
   	    	int LA49_0 = input.LA(1);
   	    	if ( (LA49_0 == ARRAY) ) 
   	    	{
   	    	    alt49 = 1;
   	    	}
   	    	else if ( LA49_0 == FFPOFFSET || LA49_0 == HEXADDR || LA49_0 == MEMBERS || LA49_0 == OFFSET || LA49_0 == REG ) 
   	    	{
   	    	    alt49 = 2;
   	    	}
   	    	else 
   	    	{
   	    	    NoViableAltException nvae_d39s0 =
   	    	        new NoViableAltException("", 39, 0, input);

   	    	    throw nvae_d39s0;
   	    	}
   	    	switch (alt49) 
   	    	{
   	    	    case 1 :
   	    	        {
   	    	        	Match(input,ARRAY,Follow._ARRAY_in_idneighbours1040); 
   	    	        	if (input.LA(1) == TokenTypes.Down)
   	    	        	{
   	    	        	    Match(input, TokenTypes.Down, null); 
   	    	        	    do 
   	    	        	    {
   	    	        	        int alt47 = 2;
   	    	        	        int LA47_0 = input.LA(1);
   	    	        	        if ( (LA47_0 == ARRAYDIM) ) 
   	    	        	        {
   	    	        	            alt47 = 1;
   	    	        	        }

   	    	        	        if (alt47 != 1) break;

   	    	        	        arrayDim = (CommonTree)Match(input,ARRAYDIM,Follow._ARRAYDIM_in_idneighbours1044); 
   	    	        	        if (linearr == null) linearr = new List<CommonTree>();
   	    	        	        linearr.Add(arrayDim);
   	    	        	    } while (true);


   	    	        	    Match(input, TokenTypes.Up, null); 
   	    	        	}

   	    	        }
   	    	        break;

   	    	}

   	         variable.ID = neighbourId != null ? neighbourId.name : null;
   	       variable.SetLineCharPos(neighbourId != null ? neighbourId.line : 0, neighbourId != null ? neighbourId.charpos : 0);
   	       variable.SetPtr(lineptr);
   	       variable.SetArray(linearr);
   	     

   	    }

   	}
   	catch (RecognitionException ex) 
   	{
   	    ReportError(ex);
   	    Recover(input,ex);
   	}
   	
   	return ;
   }
   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void LeaveRule_idneighbours() {}

   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void EnterRule_id() {}
   
   // $ANTLR start "id"
   [GrammarRule("id")]
   private CosmicSharpWalker.id_return id()
   {   
       CosmicSharpWalker.id_return retval = new CosmicSharpWalker.id_return();
       retval.Start = (CommonTree)input.LT(1);
       CommonTree token = default(CommonTree);

   	try 
   	{
   	    {
   	    	token = (CommonTree)input.LT(1);
   	    	if ( (input.LA(1) >= ARG && input.LA(1) <= ARGUMENT) || input.LA(1) == AT || input.LA(1) == BITFIELD || input.LA(1) == ID || input.LA(1) == LINES || input.LA(1) == MOVED || input.LA(1) == OFFSET || (input.LA(1) >= FRAME && input.LA(1) <= FROM) || (input.LA(1) >= REGA && input.LA(1) <= REGX) ) 
   	    	{
   	    	    input.Consume();
   	    	    state.errorRecovery = false;
   	    	}
   	    	else 
   	    	{
   	    	    MismatchedSetException mse = new MismatchedSetException(null, input);
   	    	    throw mse;
   	    	}

   	    	retval.name = token != null ? token.Text : null;        
   	      retval.line = token.Line;
   	      retval.charpos = token.CharPositionInLine;
   	    }

   	}
   	catch (RecognitionException ex) 
   	{
   	    ReportError(ex);
   	    Recover(input,ex);
   	}
       return retval;
   }
   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void LeaveRule_id() {}

   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void EnterRule_datatype() {}
   // $ANTLR start "datatype"
   [GrammarRule("datatype")]
   private void datatype(Variable variable)
   {
   	//Can't be null
   	PrimitiveDT primitiveDT = PrimitiveDT.Compilerdefault;
   	StructUnionDT structUnionDT = StructUnionDT.Undefined;
   	id_return structUnionId = default(id_return);
   	PrimitiveDT enumDT = PrimitiveDT.Compilerdefault;
   	id_return enumId = default(id_return);

   	try 
   	{
   	    int alt51 = 3;
   	    int LA51_0 = input.LA(1);
   	    if ( (LA51_0 == SIMPLEDATATYPE) ) 
   	    {
   	        alt51 = 1;
   	    }
   	    else if ( (LA51_0 == COMPLEXDATATYPE) ) 
   	    {
   	        int LA51_2 = input.LA(2);
   	        if ( (LA51_2 == TokenTypes.Down) ) 
   	        {
   	            int LA51_3 = input.LA(3);
   	            if ( (LA51_3 == ENUM) ) 
   	            {
   	                alt51 = 3;
   	            }
   	            else if ( (LA51_3 == STRUCT || LA51_3 == UNION) ) 
   	            {
   	                alt51 = 2;
   	            }
   	            else 
   	            {
   	                NoViableAltException nvae_d42s3 =
   	                    new NoViableAltException("", 42, 3, input);

   	                throw nvae_d42s3;
   	            }
   	        }
   	        else 
   	        {
   	            NoViableAltException nvae_d42s2 =
   	                new NoViableAltException("", 42, 2, input);

   	            throw nvae_d42s2;
   	        }
   	    }
   	    else 
   	    {
   	        NoViableAltException nvae_d42s0 =
   	            new NoViableAltException("", 42, 0, input);

   	        throw nvae_d42s0;
   	    }
   	    switch (alt51) 
   		{
   		    case 1 :
   		        {
   		        	Match(input,SIMPLEDATATYPE,Follow._SIMPLEDATATYPE_in_datatype1164); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	PushFollow(Follow._simpledt_in_datatype1166);
   		        	primitiveDT = simpledt();

   		        	state._fsp--;


   		        	Match(input, TokenTypes.Up, null); 
   		        	variable.SetPrimitiveDT(primitiveDT);

   		        }
   		        break;
   		    case 2 :
   		        {
   		        	Match(input,COMPLEXDATATYPE,Follow._COMPLEXDATATYPE_in_datatype1180); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	PushFollow(Follow._structuniondt_in_datatype1184);
   		        	structUnionDT = structuniondt();

   		        	state._fsp--;

   		        	if (input.LA(1) == TokenTypes.Down)
   		        	{
   		        	    Match(input, TokenTypes.Down, null); 
   		        	    int alt52 = 2;
   		        	    int LA52_0 = input.LA(1);
   		        	    if ( ((LA52_0 >= ARG && LA52_0 <= ARGUMENT) || LA52_0 == AT || LA52_0 == BITFIELD || LA52_0 == ID || LA52_0 == LINES || LA52_0 == MOVED || LA52_0 == OFFSET || (LA52_0 >= FRAME && LA52_0 <= FROM) || (LA52_0 >= REGA && LA52_0 <= REGX)) ) 
   		        	    {
   		        	        alt52 = 1;
   		        	    }
   		        	    switch (alt52) 
   		        	    {
   		        	        case 1 :
   		        	            {
   		        	            	PushFollow(Follow._id_in_datatype1186);
   		        	            	structUnionId = id();

   		        	            	state._fsp--;


   		        	            }
   		        	            break;

   		        	    }


   		        	    Match(input, TokenTypes.Up, null); 
   		        	}


   		        	Match(input, TokenTypes.Up, null); 
   		        	variable.SetStructUnionDT(structUnionDT, structUnionId != null ? structUnionId.name : null);

   		        }
   		        break;
   		    case 3 :
   		        {
   		        	Match(input,COMPLEXDATATYPE,Follow._COMPLEXDATATYPE_in_datatype1202); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	Match(input,ENUM,Follow._ENUM_in_datatype1205); 

   		        	Match(input, TokenTypes.Down, null); 
   		        	int alt53 = 2;
   		        	int LA53_0 = input.LA(1);
   		        	if ( ((LA53_0 >= ARG && LA53_0 <= ARGUMENT) || LA53_0 == AT || LA53_0 == BITFIELD || LA53_0 == ID || LA53_0 == LINES || LA53_0 == MOVED || LA53_0 == OFFSET || (LA53_0 >= FRAME && LA53_0 <= FROM) || (LA53_0 >= REGA && LA53_0 <= REGX)) ) 
   		        	{
   		        	    alt53 = 1;
   		        	}
   		        	switch (alt53) 
   		        	{
   		        	    case 1 :
   		        	        {
   		        	        	PushFollow(Follow._id_in_datatype1207);
   		        	        	enumId = id();

   		        	        	state._fsp--;


   		        	        }
   		        	        break;

   		        	}

   		        	PushFollow(Follow._simpledt_in_datatype1210);
   		        	enumDT = simpledt();

   		        	state._fsp--;


   		        	Match(input, TokenTypes.Up, null); 

   		        	Match(input, TokenTypes.Up, null); 
   		        	variable.SetEnumDT(enumDT, enumId != null ? enumId.name : null);

   		        }
   		        break;

   		}
   	}
   	catch (RecognitionException ex) 
   	{
   	    ReportError(ex);
   	    Recover(input,ex);
   	}
   	
   	return ;
   }
   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void LeaveRule_datatype() {}

   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void EnterRule_simpledt() {}
   // $ANTLR start "simpledt"
   [GrammarRule("simpledt")]
   private PrimitiveDT simpledt()
   {
   	PrimitiveDT _simpledt = PrimitiveDT.Compilerdefault;

   	CommonTree typevar = default(CommonTree);

   	try 
   	{
   	    {
   	    	typevar = (CommonTree)input.LT(1);
   	    	if ( input.LA(1) == CHAR || input.LA(1) == DOUBLE || input.LA(1) == FLOAT || input.LA(1) == INT || input.LA(1) == LONG || input.LA(1) == SHORT || input.LA(1) == VOID ) 
   	    	{
   	    	    input.Consume();
   	    	    state.errorRecovery = false;
   	    	}
   	    	else 
   	    	{
   	    	    MismatchedSetException mse = new MismatchedSetException(null, input);
   	    	    throw mse;
   	    	}

   	    	_simpledt = GetPrimitiveDT(typevar != null ? typevar.Type : 0);

   	    }

   	}
   	catch (RecognitionException ex) 
   	{
   	    ReportError(ex);
   	    Recover(input,ex);
   	}
   	
   	return _simpledt;
   }
   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void LeaveRule_simpledt() {}

   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void EnterRule_structuniondt() {}
   // $ANTLR start "structuniondt"
   [GrammarRule("structuniondt")]
   private StructUnionDT structuniondt()
   {
   	StructUnionDT _struniondt = StructUnionDT.Undefined;

   	CommonTree typevar = default(CommonTree);

   	try 
   	{
   	    {
   	    	typevar = (CommonTree)input.LT(1);
   	    	if ( input.LA(1) == STRUCT || input.LA(1) == UNION ) 
   	    	{
   	    	    input.Consume();
   	    	    state.errorRecovery = false;
   	    	}
   	    	else 
   	    	{
   	    	    MismatchedSetException mse = new MismatchedSetException(null, input);
   	    	    throw mse;
   	    	}

   	    	_struniondt = GetStructUnionDT(typevar != null ? typevar.Type : 0);

   	    }

   	}
   	catch (RecognitionException ex) 
   	{
   	    ReportError(ex);
   	    Recover(input,ex);
   	}
   	
   	return _struniondt;
   }
   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void LeaveRule_structuniondt() {}

   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void EnterRule_typemodifier() {}
   // $ANTLR start "typemodifier"
   [GrammarRule("typemodifier")]
   private Variant typemodifier()
   {
   	Variant _typeMod = Variant.Compilerdefault;

   	CommonTree typevar = default(CommonTree);

   	try 
   	{
   	    {
   	    	typevar = (CommonTree)input.LT(1);
   	    	if ( input.LA(1) == SIGNED || input.LA(1) == UNSIGNED ) 
   	    	{
   	    	    input.Consume();
   	    	    state.errorRecovery = false;
   	    	}
   	    	else 
   	    	{
   	    	    MismatchedSetException mse = new MismatchedSetException(null, input);
   	    	    throw mse;
   	    	}

   	    	_typeMod = GetVariantType(typevar != null ? typevar.Type : 0);

   	    }

   	}
   	catch (RecognitionException ex) 
   	{
   	    ReportError(ex);
   	    Recover(input,ex);
   	}
   	
   	return _typeMod;
   }
   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void LeaveRule_typemodifier() {}

   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void EnterRule_ctypespecifier() {}
   // $ANTLR start "ctypespecifier"
   [GrammarRule("ctypespecifier")]
   private SCSpecifier ctypespecifier()
   {
   	SCSpecifier _scSpec = SCSpecifier.None;

   	CommonTree typevar = default(CommonTree);

   	try 
   	{
   	    {
   	    	typevar = (CommonTree)input.LT(1);
   	    	if ( input.LA(1) == REGISTER || input.LA(1) == STATIC ) 
   	    	{
   	    	    input.Consume();
   	    	    state.errorRecovery = false;
   	    	}
   	    	else 
   	    	{
   	    	    MismatchedSetException mse = new MismatchedSetException(null, input);
   	    	    throw mse;
   	    	}

   	    	_scSpec = GetSpecifierType(typevar != null ? typevar.Type : 0);

   	    }

   	}
   	catch (RecognitionException ex) 
   	{
   	    ReportError(ex);
   	    Recover(input,ex);
   	}
   	
   	return _scSpec;
   }
   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void LeaveRule_ctypespecifier() {}

   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void EnterRule_typespecifier() {}
   // $ANTLR start "typespecifier"
   [GrammarRule("typespecifier")]
   private SCSpecifier typespecifier()
   {
   	SCSpecifier _scSpec = SCSpecifier.None;

   	CommonTree typevar = default(CommonTree);

   	try 
   	{
   	    {
   	    	typevar = (CommonTree)input.LT(1);
   	    	if ( (input.LA(1) >= ABSOLUTE && input.LA(1) <= ARGUMENT) || input.LA(1) == AUTO ) 
   	    	{
   	    	    input.Consume();
   	    	    state.errorRecovery = false;
   	    	}
   	    	else 
   	    	{
   	    	    MismatchedSetException mse = new MismatchedSetException(null, input);
   	    	    throw mse;
   	    	}

   	    	_scSpec = GetSpecifierType(typevar != null ? typevar.Type : 0);

   	    }

   	}
   	catch (RecognitionException ex) 
   	{
   	    ReportError(ex);
   	    Recover(input,ex);
   	}
   	
   	return _scSpec;
   }
   [System.Diagnostics.Conditional("ANTLR_TRACE")]
   protected virtual void LeaveRule_typespecifier() {}

	public SymbolFileType WorkingFormat { get { return type; } set { type = value; } }
	

	private PrimitiveDT GetPrimitiveDT(int token)
    {
        switch (token)
        {
            case CHAR:    
                return PrimitiveDT.Char;
            case INT:    
                return PrimitiveDT.Int;
            case SHORT:   
                return PrimitiveDT.Short;
            case LONG:   
                return PrimitiveDT.Long;
            case FLOAT:   
                return PrimitiveDT.Float;
            case DOUBLE:   
                return PrimitiveDT.Double;
            case VOID:   
                return PrimitiveDT.Void;
            default:     
                return PrimitiveDT.Compilerdefault;
        }   
    }

    private StructUnionDT GetStructUnionDT(int token)
    {
        if(token == STRUCT){
            return StructUnionDT.Struct;
        }
        else if(token == UNION){
            return StructUnionDT.Union;
        }
        else {
            return StructUnionDT.Undefined;
        }
    }

    private Variant GetVariantType(int token)
    {
        switch(token)
        {
            case SIGNED:
                return Variant.Signed;
            case UNSIGNED:
                return Variant.Unsigned;
            default:
                return Variant.Compilerdefault;
        }
    }

    private SCSpecifier GetSpecifierType(int token)
    {
        switch(token)
        {
            case ABSOLUTE:
                return SCSpecifier.Absolute;
            case ARG:
            case ARGUMENT:
                return SCSpecifier.Argument;
            case AUTO:
                return SCSpecifier.Auto;
            case REGISTER:
                return SCSpecifier.Register;
            case STATIC:
                return SCSpecifier.Static;
            default:
                return SCSpecifier.None;
        }
    }

	//token a is holding 'reg/a' pair, x is holding 'reg/x' pair, '?' for 'unknown register'
    private Register GetRegisterTypeAX(CommonTree tokena, CommonTree tokenx, CommonTree tokenu)
    {
        if (tokenu != null)
        {
            return Register.RegUnk;
        }
        bool bTokenA = false;
        bool bTokenX = false;   
        if (tokena != null)
        {
            bTokenA = true;
        }
        if (tokenx != null)
        {
            bTokenX = true;
        }   
        if (bTokenA && bTokenX)
        {
            return Register.RegXA;
        }
        if (bTokenA)
        {
            return Register.RegA;
        }
        return Register.RegX;
    }

    public CosmicSharpWalker() : this(null, new RecognizerSharedState()) {}

    public WalkerReport Walk(ParserReport parserReport)
    {
        WalkerReport walkerReport = new WalkerReport();
        CommonTreeNodeStream treeStream = null;
        try
        {
            treeStream = new CommonTreeNodeStream(parserReport.Ast);
            treeStream.TokenStream = parserReport.TokenStream;
            SetTreeNodeStream(treeStream);
            prog();
            walkerReport.UnexpectedException = null;
        }
        catch (System.Exception e)
        {
            walkerReport.UnexpectedException = e;
        }       
        finally
        {
            walkerReport.SourceFileList = this.SourceFileList;
            walkerReport.GlobalVariables = this.GlobalVariables;
            walkerReport.Functions = this.Functions;
            walkerReport.GlobalStructUnionLookUpTable = this.GlobalStructUnionLookUpTable;
            walkerReport.FileType = this.WorkingFormat;
        }
        return walkerReport;
    }

    internal static readonly string[] tokenNames = new string[] {
        "<invalid>", "<EOR>", "<DOWN>", "<UP>", "ABSOLUTE", "ARG", "ARGUMENT", "ARRAY", "ARRAYDIM", "ASTERISK", "AT", "AUTO", "BITFIELD", "CHAR", "CHILDREN", "CLOSECURBRACKET", "CLOSEPAREN", "CLOSESQBRACKET", "COLON", "COMPLEXDATATYPE", "CONTENT", "DATATYPE", "DIGITS", "DOUBLE", "EMPTY", "ENUM", "EXTARRAY", "FFPOFFSET", "FILENAME", "FILENAMECHARS", "FLOAT", "FRAME", "FROM", "FUNC", "FUNCHDR", "FUNCPTR", "HEXADDR", "HEXDIGIT", "HEXVAL", "HYPHENMINUS", "ID", "INT", "LASTNEWLINE", "LETTER", "LINES", "LOCALSTRUCTUNION", "LONG", "MEMBERS", "MOVED", "MOVEDTO", "NEWLINE", "NOGLOBALS", "NOLOCALS", "OFFSET", "OPENCURBRACKET", "OPENPAREN", "OPENSQBRACKET", "POINTER", "PTR", "REG", "REGA", "REGISTER", "REGX", "SETOFPAREN", "SHORT", "SHORTOFFSET", "SIGNED", "SIMPLEDATATYPE", "SOURCEFILE", "SOURCEFILETAG", "SQM", "STATIC", "STRUCT", "STRUCTUNION", "TO", "UNION", "UNKNOWN", "UNSIGNED", "VAR", "VOID", "WS"
    };

    private static readonly bool[] decisionCanBacktrack = new bool[0];

    private sealed class id_return : TreeRuleReturnScope<CommonTree>
    {
        public string name;
        public int line;
        public int charpos;

        public id_return()
        {
        }
    }
    
    private static class Follow {
        public static readonly BitSet _stat_in_prog66 = new BitSet(new ulong[]{0x0000000200000002UL, 0x0000000000004210UL});
        public static readonly BitSet _VAR_in_stat89 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _var_in_stat91 = new BitSet(new ulong[]{0x1000000000UL});
        public static readonly BitSet _HEXADDR_in_stat94 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _HEXVAL_in_stat96 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _STRUCTUNION_in_stat110 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _structunion_in_stat112 = new BitSet(new ulong[]{0x1000000000UL});
        public static readonly BitSet _HEXADDR_in_stat116 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _HEXVAL_in_stat118 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _FUNC_in_stat132 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _function_in_stat134 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _SOURCEFILE_in_stat148 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _FILENAME_in_stat150 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _funcheader_in_function181 = new BitSet(new ulong[]{0x0000000000004000UL});
        public static readonly BitSet _CHILDREN_in_function187 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _funcbody_in_function189 = new BitSet(new ulong[]{0x0000000001000008UL, 0x0000000000004200UL});
        public static readonly BitSet _FUNCHDR_in_funcheader221 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _var_in_funcheader223 = new BitSet(new ulong[]{0x1000000000UL});
        public static readonly BitSet _HEXADDR_in_funcheader226 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _HEXVAL_in_funcheader230 = new BitSet(new ulong[]{0x0000004000000000UL});
        public static readonly BitSet _HEXVAL_in_funcheader235 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _LINES_in_funcheader239 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _DIGITS_in_funcheader243 = new BitSet(new ulong[]{0x0000000000400000UL});
        public static readonly BitSet _DIGITS_in_funcheader247 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _VAR_in_funcbody286 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _var_in_funcbody288 = new BitSet(new ulong[]{0x0800001008000000UL});
        public static readonly BitSet _FFPOFFSET_in_funcbody293 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _HYPHENMINUS_in_funcbody295 = new BitSet(new ulong[]{0x0000000000400000UL});
        public static readonly BitSet _DIGITS_in_funcbody298 = new BitSet(new ulong[]{0x0002000000000008UL});
        public static readonly BitSet _MOVEDTO_in_funcbody302 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _register_in_funcbody306 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _HEXADDR_in_funcbody328 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _HEXVAL_in_funcbody330 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _register_in_funcbody345 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _STRUCTUNION_in_funcbody369 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _structunion_in_funcbody371 = new BitSet(new ulong[]{0x0800001008000000UL});
        public static readonly BitSet _FFPOFFSET_in_funcbody376 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _HYPHENMINUS_in_funcbody378 = new BitSet(new ulong[]{0x0000000000400000UL});
        public static readonly BitSet _DIGITS_in_funcbody381 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _HEXADDR_in_funcbody429 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _HEXVAL_in_funcbody431 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _register_in_funcbody478 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _EMPTY_in_funcbody501 = new BitSet(new ulong[]{0x0000000000000002UL});
        public static readonly BitSet _REG_in_register527 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _REGA_in_register529 = new BitSet(new ulong[]{0x4000000000000008UL, 0x0000000000001000UL});
        public static readonly BitSet _REGX_in_register532 = new BitSet(new ulong[]{0x0000000000000008UL, 0x0000000000001000UL});
        public static readonly BitSet _UNKNOWN_in_register535 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _SQM_in_structunion589 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _ctypespecifier_in_structunion591 = new BitSet(new ulong[]{0x0000000000000878UL});
        public static readonly BitSet _typespecifier_in_structunion594 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _COMPLEXDATATYPE_in_structunion599 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _structuniondt_in_structunion602 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _id_in_structunion604 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _idneighbours_in_structunion609 = new BitSet(new ulong[]{0x0000800000000002UL});
        public static readonly BitSet _MEMBERS_in_structunion614 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _structunionbody_in_structunion620 = new BitSet(new ulong[]{0x0000200000000008UL, 0x0000000000004000UL});
        public static readonly BitSet _LOCALSTRUCTUNION_in_structunionbody681 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _structunion_in_structunionbody683 = new BitSet(new ulong[]{0x0020000000000000UL});
        public static readonly BitSet _OFFSET_in_structunionbody687 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _DIGITS_in_structunionbody689 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _VAR_in_structunionbody704 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _var_in_structunionbody706 = new BitSet(new ulong[]{0x0020000000000000UL});
        public static readonly BitSet _OFFSET_in_structunionbody709 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _DIGITS_in_structunionbody711 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _VAR_in_structunionbody726 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _SQM_in_structunionbody729 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _BITFIELD_in_structunionbody732 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _DIGITS_in_structunionbody736 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _simpledt_in_structunionbody742 = new BitSet(new ulong[]{0x7021110180001460UL});
        public static readonly BitSet _id_in_structunionbody745 = new BitSet(new ulong[]{0x0020000000000000UL});
        public static readonly BitSet _OFFSET_in_structunionbody748 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _DIGITS_in_structunionbody752 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _SHORTOFFSET_in_structunionbody756 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _DIGITS_in_structunionbody760 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _datatypepref_in_var804 = new BitSet(new ulong[]{0x7421110980001460UL});
        public static readonly BitSet _PTR_in_var809 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _ASTERISK_in_var813 = new BitSet(new ulong[]{0x0000000000000208UL});
        public static readonly BitSet _id_in_var820 = new BitSet(new ulong[]{0x0000000000000082UL});
        public static readonly BitSet _ARRAY_in_var824 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _ARRAYDIM_in_var828 = new BitSet(new ulong[]{0x0000000000000108UL});
        public static readonly BitSet _funcptr_in_var844 = new BitSet(new ulong[]{0x0000000000000002UL});
        public static readonly BitSet _FUNCPTR_in_funcptr885 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _funcptr_in_funcptr887 = new BitSet(new ulong[]{0x7421110180001460UL});
        public static readonly BitSet _id_in_funcptr892 = new BitSet(new ulong[]{0x0400000000000000UL});
        public static readonly BitSet _PTR_in_funcptr899 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _ASTERISK_in_funcptr903 = new BitSet(new ulong[]{0x0000000000000208UL});
        public static readonly BitSet _ARRAY_in_funcptr909 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _ARRAYDIM_in_funcptr914 = new BitSet(new ulong[]{0x0000000000000108UL});
        public static readonly BitSet _EXTARRAY_in_funcptr923 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _ARRAYDIM_in_funcptr928 = new BitSet(new ulong[]{0x0000000000000108UL});
        public static readonly BitSet _SQM_in_datatypepref975 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _ctypespecifier_in_datatypepref977 = new BitSet(new ulong[]{0x0000000000000878UL, 0x0000000000002004UL});
        public static readonly BitSet _typespecifier_in_datatypepref980 = new BitSet(new ulong[]{0x0000000000000008UL, 0x0000000000002004UL});
        public static readonly BitSet _typemodifier_in_datatypepref983 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _datatype_in_datatypepref991 = new BitSet(new ulong[]{0x0000000000000002UL});
        public static readonly BitSet _id_in_idneighbours1024 = new BitSet(new ulong[]{0x0400000000000082UL});
        public static readonly BitSet _PTR_in_idneighbours1028 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _ASTERISK_in_idneighbours1032 = new BitSet(new ulong[]{0x0000000000000208UL});
        public static readonly BitSet _ARRAY_in_idneighbours1040 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _ARRAYDIM_in_idneighbours1044 = new BitSet(new ulong[]{0x0000000000000108UL});
        public static readonly BitSet _set_in_id1078 = new BitSet(new ulong[]{0x0000000000000002UL});
        public static readonly BitSet _SIMPLEDATATYPE_in_datatype1164 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _simpledt_in_datatype1166 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _COMPLEXDATATYPE_in_datatype1180 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _structuniondt_in_datatype1184 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _id_in_datatype1186 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _COMPLEXDATATYPE_in_datatype1202 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _ENUM_in_datatype1205 = new BitSet(new ulong[]{0x0000000000000004UL});
        public static readonly BitSet _id_in_datatype1207 = new BitSet(new ulong[]{0x0000420040802000UL, 0x0000000000008001UL});
        public static readonly BitSet _simpledt_in_datatype1210 = new BitSet(new ulong[]{0x0000000000000008UL});
        public static readonly BitSet _set_in_simpledt1242 = new BitSet(new ulong[]{0x0000000000000002UL});
        public static readonly BitSet _set_in_structuniondt1297 = new BitSet(new ulong[]{0x0000000000000002UL});
        public static readonly BitSet _set_in_typemodifier1332 = new BitSet(new ulong[]{0x0000000000000002UL});
        public static readonly BitSet _set_in_ctypespecifier1368 = new BitSet(new ulong[]{0x0000000000000002UL});
        public static readonly BitSet _set_in_typespecifier1403 = new BitSet(new ulong[]{0x0000000000000002UL});
    }
}
}
