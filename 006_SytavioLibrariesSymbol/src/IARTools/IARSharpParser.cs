// $ANTLR 3.4 C:\\Shigoto\\MKS\\Tools\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\IAR\\IARSharp.g 2012-06-15 15:46:08

// The variable 'variable' is assigned but its value is never used.
#pragma warning disable 219

// Unreachable code detected.
#pragma warning disable 162


using System.Collections.Generic;
using System;
using Sytavio.Libraries.Symbol.Common;
using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;

using Antlr.Runtime.Tree;
using ITree       = Antlr.Runtime.Tree.ITree;

namespace Sytavio.Libraries.Symbol.IARTools
{
	/// <summary>
	/// Grammar: IARSharp.g
	/// Parser for IAR-VAR8-CODE
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("ANTLR", "3.4")]
	[System.CLSCompliant(false)]
	public class IARSharpParser : Parser, IParser
	{
		internal static readonly string[] tokenNames = new string[] {
			"<invalid>", "<EOR>", "<DOWN>", "<UP>", "BEGIN", "END", "HEXDIGIT", "HEXVAL", "ID", "LETTER", "NEWLINE", "VAR", "WS"
		};
		public const int EOF = -1;
		public const int BEGIN = 4;
		public const int END = 5;
		public const int HEXDIGIT = 6;
		public const int HEXVAL = 7;
		public const int ID = 8;
		public const int LETTER = 9;
		public const int NEWLINE = 10;
		public const int VAR = 11;
		public const int WS = 12;
		public IARSharpParser( ITokenStream input )
			: this( input, new RecognizerSharedState() ) { }

		public List<RecognitionException> errors = new List<RecognitionException>();

		public IARSharpParser( ITokenStream input, RecognizerSharedState state )
			: base( input, state ) {
		}
		

		private ITreeAdaptor adaptor;		
		public ITreeAdaptor TreeAdaptor
		{
			get { return adaptor ; }
			set {adaptor = value;}
		}

		public override string[] TokenNames {
			get { return IARSharpParser.tokenNames; }
		}

		public override string GrammarFileName {
			get { return "C:\\Shigoto\\MKS\\Tools\\Libraries.Sytavio\\Symbol.Net\\Symbol.Net\\IAR\\IARSharp.g"; }
		}
		
		[System.Diagnostics.Conditional("ANTLR_TRACE")]
		protected virtual void OnCreated() {}
		[System.Diagnostics.Conditional("ANTLR_TRACE")]
		protected virtual void EnterRule( string ruleName, int ruleIndex ) {}
		[System.Diagnostics.Conditional("ANTLR_TRACE")]
		protected virtual void LeaveRule( string ruleName, int ruleIndex ) {}

		#region Rules
		[System.Diagnostics.Conditional("ANTLR_TRACE")]
		protected virtual void EnterRule_prog() {}
		[System.Diagnostics.Conditional("ANTLR_TRACE")]
		protected virtual void LeaveRule_prog() {}
		[GrammarRule("prog")]
		private AstParserRuleReturnScope<object, IToken> prog()
		{
			AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
			retval.Start = input.LT(1);

			object root_0 = null;

			IToken BEGIN1 = null;
			IToken NEWLINE2 = null;
			IToken END4 = null;
			IToken NEWLINE5 = null;
			AstParserRuleReturnScope<object, IToken> stat3 = default(AstParserRuleReturnScope<object, IToken>);

			object BEGIN1_tree = null;
			object NEWLINE2_tree = null;
			object END4_tree = null;
			object NEWLINE5_tree = null;

			adaptor = new CommonTreeAdaptor();
			try
			{
				// IARSharp.g:25:2: ( BEGIN NEWLINE ( stat )* END NEWLINE )
				// IARSharp.g:25:4: BEGIN NEWLINE ( stat )* END NEWLINE
				{
				root_0 = (object)adaptor.Nil();

				BEGIN1=(IToken)Match(input,BEGIN,Follow._BEGIN_in_prog98);  
				BEGIN1_tree = (object)adaptor.Create(BEGIN1);
				adaptor.AddChild(root_0, BEGIN1_tree);

				NEWLINE2=(IToken)Match(input,NEWLINE,Follow._NEWLINE_in_prog100);  
				NEWLINE2_tree = (object)adaptor.Create(NEWLINE2);
				adaptor.AddChild(root_0, NEWLINE2_tree);

				// IARSharp.g:25:18: ( stat )*
				while (true)
				{
					int alt1 = 2;
					int LA1_0 = input.LA(1);
					if ( (LA1_0 == HEXVAL) )
					{
						alt1 = 1;
					}

					if (alt1 != 1)
					{
						break;
					}

					// IARSharp.g:25:19: stat
					PushFollow(Follow._stat_in_prog102);
					stat3 = stat();
					PopFollow();

					adaptor.AddChild(root_0, stat3.Tree);
				}

				END4=(IToken)Match(input,END,Follow._END_in_prog105);  
				END4_tree = (object)adaptor.Create(END4);
				adaptor.AddChild(root_0, END4_tree);

				NEWLINE5=(IToken)Match(input,NEWLINE,Follow._NEWLINE_in_prog107);  
				NEWLINE5_tree = (object)adaptor.Create(NEWLINE5);
				adaptor.AddChild(root_0, NEWLINE5_tree);

				}

				retval.Stop = input.LT(-1);

				retval.Tree = (object)adaptor.RulePostProcessing(root_0);
				adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);

			}
			catch ( RecognitionException e )
			{
				ReportError(e);
				Recover(input, e);
				retval.Tree = (object)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);
			}
			return retval;
		}
		// $ANTLR end "prog"

		[System.Diagnostics.Conditional("ANTLR_TRACE")]
		protected virtual void EnterRule_stat() {}
		[System.Diagnostics.Conditional("ANTLR_TRACE")]
		protected virtual void LeaveRule_stat() {}
		[GrammarRule("stat")]
		private AstParserRuleReturnScope<object, IToken> stat()
		{
			AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
			retval.Start = input.LT(1);

			object root_0 = null;

			IToken HEXVAL6 = null;
			IToken NEWLINE8 = null;
			AstParserRuleReturnScope<object, IToken> id7 = default(AstParserRuleReturnScope<object, IToken>);

			RewriteRuleTokenStream stream_HEXVAL = new RewriteRuleTokenStream( adaptor, "token HEXVAL" );
			RewriteRuleTokenStream stream_NEWLINE = new RewriteRuleTokenStream( adaptor, "token NEWLINE" );
			RewriteRuleSubtreeStream stream_id = new RewriteRuleSubtreeStream( adaptor, "rule id" );
			try
			{
				// IARSharp.g:30:3: ( HEXVAL id NEWLINE -> ^( VAR id HEXVAL ) )
				// IARSharp.g:30:5: HEXVAL id NEWLINE
				{
				HEXVAL6=(IToken)Match(input,HEXVAL,Follow._HEXVAL_in_stat158);  
				stream_HEXVAL.Add(HEXVAL6);

				PushFollow(Follow._id_in_stat160);
				id7 = id();
				PopFollow();

				stream_id.Add(id7.Tree);
				NEWLINE8=(IToken)Match(input,NEWLINE,Follow._NEWLINE_in_stat162);  
				stream_NEWLINE.Add(NEWLINE8);



				// AST REWRITE
				// elements:          id, HEXVAL
				// token labels:      
				// rule labels:       retval
				// token list labels: 
				// rule list labels:  
				// wildcard labels: 
				retval.Tree = root_0;
				RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

				root_0 = (object)adaptor.Nil();
				// 30:23: -> ^( VAR id HEXVAL )
				{
					// IARSharp.g:30:26: ^( VAR id HEXVAL )
					{
					object root_1 = (object)adaptor.Nil();
					root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(VAR, "VAR"), root_1);

					adaptor.AddChild(root_1, stream_id.NextTree());
					adaptor.AddChild(root_1, stream_HEXVAL.NextNode());

					adaptor.AddChild(root_0, root_1);
					}

				}

				retval.Tree = root_0;

				}

				retval.Stop = input.LT(-1);

				retval.Tree = (object)adaptor.RulePostProcessing(root_0);
				adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);

			}
			catch ( RecognitionException e )
			{
				ReportError(e);
				Recover(input, e);
				retval.Tree = (object)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);
			}
			return retval;
		}
		// $ANTLR end "stat"

		[System.Diagnostics.Conditional("ANTLR_TRACE")]
		protected virtual void EnterRule_id() {}
		[System.Diagnostics.Conditional("ANTLR_TRACE")]
		protected virtual void LeaveRule_id() {}
		[GrammarRule("id")]
		private AstParserRuleReturnScope<object, IToken> id()
		{
			AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
			retval.Start = input.LT(1);

			object root_0 = null;

			IToken set9 = null;

			try
			{
				// IARSharp.g:34:2: ( BEGIN | END | ID )
				// IARSharp.g:
				{
				root_0 = (object)adaptor.Nil();

				set9 = input.LT(1);
				if ( (input.LA(1) >= BEGIN && input.LA(1) <= END) || input.LA(1) == ID ) 
				{
					input.Consume();
					adaptor.AddChild(root_0, (object)adaptor.Create(set9));
					state.errorRecovery = false;
				}
				else 
				{
					MismatchedSetException mse = new MismatchedSetException( null, input );
					throw mse;
				}


				}

				retval.Stop = input.LT(-1);

				retval.Tree = (object)adaptor.RulePostProcessing(root_0);
				adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);

			}
			catch ( RecognitionException e )
			{
				ReportError(e);
				Recover(input, e);
				retval.Tree = (object)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);
			}
			return retval;
		}
		// $ANTLR end "id"
		#endregion Rules


		#region Follow sets
		private static readonly bool[] decisionCanBacktrack = new bool[0];

		private static class Follow {
			public static readonly BitSet _BEGIN_in_prog98 = new BitSet(new ulong[]{0x400UL});
			public static readonly BitSet _NEWLINE_in_prog100 = new BitSet(new ulong[]{0xA0UL});
			public static readonly BitSet _stat_in_prog102 = new BitSet(new ulong[]{0xA0UL});
			public static readonly BitSet _END_in_prog105 = new BitSet(new ulong[]{0x400UL});
			public static readonly BitSet _NEWLINE_in_prog107 = new BitSet(new ulong[]{0x2UL});
			public static readonly BitSet _HEXVAL_in_stat158 = new BitSet(new ulong[]{0x130UL});
			public static readonly BitSet _id_in_stat160 = new BitSet(new ulong[]{0x400UL});
			public static readonly BitSet _NEWLINE_in_stat162 = new BitSet(new ulong[]{0x2UL});
		}


		#endregion Follow sets

		#region Helpers
		public override void ReportError( RecognitionException e )
		{
			base.ReportError( e );
			errors.Add( e );
		}

		#endregion Helpers

		public IARSharpParser() : base(null) { /* empty impl for ambiguity issue in CASM bridge interface */ }

		public ParserReport Go(string filename)
		{
			using (System.IO.StreamReader reader = new System.IO.StreamReader(filename))
				return Go( reader.BaseStream );
		}
		public ParserReport Go( byte[] fileArray)
		{
			return Go( new System.IO.MemoryStream(fileArray) );
		}

		public ParserReport Go( System.IO.Stream fileStream )
		{
			ParserReport report = new ParserReport();

			Antlr.Runtime.ANTLRInputStream stream = null;
			IARSharpLexer lex = null;
			Antlr.Runtime.CommonTokenStream tokenStream = null;

			//start of crap hack to fix stupid bug in streamreader.
			byte[] buf = Tools.GetStreamBytes( fileStream );
			System.IO.MemoryStream filestream = new System.IO.MemoryStream(buf.Length );
			filestream.Write( buf, 0, buf.Length );
			filestream.Seek(0, System.IO.SeekOrigin.Begin);
			//end of crap hack.

			try
			{			
				stream = new Antlr.Runtime.ANTLRInputStream(filestream);	
				lex = new IARSharpLexer(stream);
				tokenStream = new Antlr.Runtime.CommonTokenStream(lex);
				this.TokenStream = tokenStream;
				var ret = prog();
				report.Ast = (Antlr.Runtime.Tree.CommonTree)ret.Tree;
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
				report.Errors = errors;
			}
			
			return report;
		}
	}
} // namespace  
