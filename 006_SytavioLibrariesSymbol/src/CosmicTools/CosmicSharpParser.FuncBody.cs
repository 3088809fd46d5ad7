namespace Sytavio.Libraries.Symbol.CosmicTools {
	using Antlr.Runtime;
	using Tree = Antlr.Runtime.Tree.CommonTree;
	using CommonTree = Antlr.Runtime.Tree.CommonTree;
	using Antlr.Runtime.Tree;
	using IToken = Antlr.Runtime.IToken;
	using Sytavio.Libraries.Symbol.Common;

	using System;
	using System.IO;
	using System.Text.RegularExpressions;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("ANTLR", "3.4")]
	[System.CLSCompliantAttribute(false)]
	public partial class CosmicSharpParser : Parser, IParser {
		[GrammarRule("funcbody")]
		private AstParserRuleReturnScope<object, IToken> funcbody() {
			AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
			retval.Start = input.LT(1);
			int funcbody_StartIndex = input.Index;
			object root_0 = null;
			IToken sign = null;
			IToken NOLOCALS1 = null;
			IToken NEWLINE2 = null;
			IToken AT4 = null;
			IToken DIGITS5 = null;
			IToken FROM6 = null;
			IToken FRAME7 = null;
			IToken POINTER8 = null;
			IToken MOVED9 = null;
			IToken TO10 = null;
			IToken HEXVAL12 = null;
			IToken NEWLINE14 = null;
			IToken AT16 = null;
			IToken DIGITS17 = null;
			IToken FROM18 = null;
			IToken FRAME19 = null;
			IToken POINTER20 = null;
			IToken HEXVAL21 = null;
			IToken NEWLINE23 = null;
			AstParserRuleReturnScope<object, IToken> var3 = null;
			AstParserRuleReturnScope<object, IToken> register11 = null;
			AstParserRuleReturnScope<object, IToken> register13 = null;
			AstParserRuleReturnScope<object, IToken> structunion15 = null;
			AstParserRuleReturnScope<object, IToken> register22 = null;

			RewriteRuleTokenStream stream_AT = new RewriteRuleTokenStream(adaptor, "token AT");
			RewriteRuleTokenStream stream_HYPHENMINUS = new RewriteRuleTokenStream(adaptor, "token HYPHENMINUS");
			RewriteRuleTokenStream stream_FRAME = new RewriteRuleTokenStream(adaptor, "token FRAME");
			RewriteRuleTokenStream stream_HEXVAL = new RewriteRuleTokenStream(adaptor, "token HEXVAL");
			RewriteRuleTokenStream stream_NEWLINE = new RewriteRuleTokenStream(adaptor, "token NEWLINE");
			RewriteRuleTokenStream stream_FROM = new RewriteRuleTokenStream(adaptor, "token FROM");
			RewriteRuleTokenStream stream_TO = new RewriteRuleTokenStream(adaptor, "token TO");
			RewriteRuleTokenStream stream_NOLOCALS = new RewriteRuleTokenStream(adaptor, "token NOLOCALS");
			RewriteRuleTokenStream stream_DIGITS = new RewriteRuleTokenStream(adaptor, "token DIGITS");
			RewriteRuleTokenStream stream_POINTER = new RewriteRuleTokenStream(adaptor, "token POINTER");
			RewriteRuleTokenStream stream_MOVED = new RewriteRuleTokenStream(adaptor, "token MOVED");
			RewriteRuleSubtreeStream stream_register = new RewriteRuleSubtreeStream(adaptor, "rule register");
			RewriteRuleSubtreeStream stream_var = new RewriteRuleSubtreeStream(adaptor, "rule var");
			RewriteRuleSubtreeStream stream_structunion = new RewriteRuleSubtreeStream(adaptor, "rule structunion");
			try {
				if (state.backtracking > 0 && AlreadyParsedRule(input, 5))  return retval;

				// ( NOLOCALS NEWLINE -> EMPTY | var AT ( ... ) NEWLINE | structunion AT ( ... ) NEWLINE )
				int alt3 = 3;
				int LA3_0 = input.LA(1);
				switch (LA3_0) {
				case 52:
					{
					alt3 = 1;
					}
					break;
				case 13: case 23: case 30: case 41: case 46: case 55: case 64: case 66: case 77: case 79:
					{
					alt3 = 2;
					}
					break;
				case 4: case 5: case 6: case 11:
					{
					int LA3_1 = input.LA(2);
					if (LA3_1 == CHAR || LA3_1 == DOUBLE || LA3_1 == FLOAT || LA3_1 == INT || LA3_1 == LONG || LA3_1 == OPENPAREN || LA3_1 == SHORT || LA3_1 == SIGNED || LA3_1 == UNSIGNED || LA3_1 == VOID) {
						alt3 = 2;
					}
					else if (LA3_1 == STRUCT || LA3_1 == UNION) {
						int LA3_4 = input.LA(3);
						if (LA3_4 == ASTERISK || LA3_4 == OPENPAREN) {
							alt3 = 2;
						}
						else if (LA3_4 == OPENCURBRACKET) {
							alt3 = 3;
						}
						else if (LA3_4 == ARG || LA3_4 == ARGUMENT || LA3_4 == AT || LA3_4 == BITFIELD || LA3_4 == FRAME || LA3_4 == FROM || LA3_4 == ID || LA3_4 == LINES || LA3_4 == MOVED || LA3_4 == OFFSET || (LA3_4 >= REGA && LA3_4 <= REGX)) {
							int LA3_8 = input.LA(4);
							if ((LA3_8 >= ARG && LA3_8 <= ARGUMENT) || (LA3_8 >= ARRAYDIM && LA3_8 <= AT) || LA3_8 == BITFIELD || (LA3_8 >= FRAME && LA3_8 <= FROM) || LA3_8 == ID || LA3_8 == LINES || LA3_8 == MOVED || LA3_8 == OFFSET || LA3_8 == OPENPAREN || (LA3_8 >= REGA && LA3_8 <= REGX)) {
								alt3 = 2;
							}
							else if (LA3_8 == OPENCURBRACKET) {
								alt3 = 3;
							}
							else {
								if (state.backtracking > 0) { state.failed = true; return retval; }
								NoViableAltException nvae_d3s6a = new NoViableAltException("", 10, 6, input);
								throw nvae_d3s6a;
							}
						}
						else {
							if (state.backtracking > 0) { state.failed = true; return retval; }
							NoViableAltException nvae_d3s5a = new NoViableAltException("", 10, 5, input);
							throw nvae_d3s5a;
						}
					}
					else {
						if (state.backtracking > 0) { state.failed = true; return retval; }
						NoViableAltException nvae_d3s3a = new NoViableAltException("", 10, 3, input);
						throw nvae_d3s3a;
					}
					}
					break;
				case 61: case 71:
					{
					int LA3_2 = input.LA(2);
					switch (LA3_2) {
					case 13: case 23: case 30: case 41: case 46: case 55: case 64: case 66: case 77: case 79:
						{
						alt3 = 2;
						}
						break;
					case 4: case 5: case 6: case 11:
						{
						int LA3_5 = input.LA(3);
						if (LA3_5 == CHAR || LA3_5 == DOUBLE || LA3_5 == FLOAT || LA3_5 == INT || LA3_5 == LONG || LA3_5 == OPENPAREN || LA3_5 == SHORT || LA3_5 == SIGNED || LA3_5 == UNSIGNED || LA3_5 == VOID) {
							alt3 = 2;
						}
						else if (LA3_5 == STRUCT || LA3_5 == UNION) {
							int LA3_9 = input.LA(4);
							if (LA3_9 == ASTERISK || LA3_9 == OPENPAREN) {
								alt3 = 2;
							}
							else if (LA3_9 == OPENCURBRACKET) {
								alt3 = 3;
							}
							else if (LA3_9 == ARG || LA3_9 == ARGUMENT || LA3_9 == AT || LA3_9 == BITFIELD || LA3_9 == FRAME || LA3_9 == FROM || LA3_9 == ID || LA3_9 == LINES || LA3_9 == MOVED || LA3_9 == OFFSET || (LA3_9 >= REGA && LA3_9 <= REGX)) {
								int LA3_10 = input.LA(5);
								if ((LA3_10 >= ARG && LA3_10 <= ARGUMENT) || (LA3_10 >= ARRAYDIM && LA3_10 <= AT) || LA3_10 == BITFIELD || (LA3_10 >= FRAME && LA3_10 <= FROM) || LA3_10 == ID || LA3_10 == LINES || LA3_10 == MOVED || LA3_10 == OFFSET || LA3_10 == OPENPAREN || (LA3_10 >= REGA && LA3_10 <= REGX)) {
									alt3 = 2;
								}
								else if (LA3_10 == OPENCURBRACKET) {
									alt3 = 3;
								}
								else {
									if (state.backtracking > 0) { state.failed = true; return retval; }
									NoViableAltException nvae_d3s6b = new NoViableAltException("", 10, 6, input);
									throw nvae_d3s6b;
								}
							}
							else {
								if (state.backtracking > 0) { state.failed = true; return retval; }
								NoViableAltException nvae_d3s5b = new NoViableAltException("", 10, 5, input);
								throw nvae_d3s5b;
							}
						}
						else {
							if (state.backtracking > 0) { state.failed = true; return retval; }
							NoViableAltException nvae_d3s3b = new NoViableAltException("", 10, 3, input);
							throw nvae_d3s3b;
						}
						}
						break;
					case 72: case 75:
						{
						int LA3_6 = input.LA(3);
						if (LA3_6 == ASTERISK || LA3_6 == OPENPAREN) {
							alt3 = 2;
						}
						else if (LA3_6 == OPENCURBRACKET) {
							alt3 = 3;
						}
						else if (LA3_6 == ARG || LA3_6 == ARGUMENT || LA3_6 == AT || LA3_6 == BITFIELD || LA3_6 == FRAME || LA3_6 == FROM || LA3_6 == ID || LA3_6 == LINES || LA3_6 == MOVED || LA3_6 == OFFSET || (LA3_6 >= REGA && LA3_6 <= REGX)) {
							int LA3_11 = input.LA(4);
							if ((LA3_11 >= ARG && LA3_11 <= ARGUMENT) || (LA3_11 >= ARRAYDIM && LA3_11 <= AT) || LA3_11 == BITFIELD || (LA3_11 >= FRAME && LA3_11 <= FROM) || LA3_11 == ID || LA3_11 == LINES || LA3_11 == MOVED || LA3_11 == OFFSET || LA3_11 == OPENPAREN || (LA3_11 >= REGA && LA3_11 <= REGX)) {
								alt3 = 2;
							}
							else if (LA3_11 == OPENCURBRACKET) {
								alt3 = 3;
							}
							else {
								if (state.backtracking > 0) { state.failed = true; return retval; }
								NoViableAltException nvae_d3s6c = new NoViableAltException("", 10, 6, input);
								throw nvae_d3s6c;
							}
						}
						else {
							if (state.backtracking > 0) { state.failed = true; return retval; }
							NoViableAltException nvae_d3s5c = new NoViableAltException("", 10, 5, input);
							throw nvae_d3s5c;
						}
						}
						break;
					default:
						{
						if (state.backtracking > 0) { state.failed = true; return retval; }
						NoViableAltException nvae_d3s2 = new NoViableAltException("", 10, 2, input);
						throw nvae_d3s2;
						}
					}
					}
					break;
				case 72: case 75:
					{
					int LA3_3 = input.LA(2);
					if (LA3_3 == ASTERISK || LA3_3 == OPENPAREN) {
						alt3 = 2;
					}
					else if (LA3_3 == OPENCURBRACKET) {
						alt3 = 3;
					}
					else if (LA3_3 == ARG || LA3_3 == ARGUMENT || LA3_3 == AT || LA3_3 == BITFIELD || LA3_3 == FRAME || LA3_3 == FROM || LA3_3 == ID || LA3_3 == LINES || LA3_3 == MOVED || LA3_3 == OFFSET || (LA3_3 >= REGA && LA3_3 <= REGX)) {
						int LA3_7 = input.LA(3);
						if ((LA3_7 >= ARG && LA3_7 <= ARGUMENT) || (LA3_7 >= ARRAYDIM && LA3_7 <= AT) || LA3_7 == BITFIELD || (LA3_7 >= FRAME && LA3_7 <= FROM) || LA3_7 == ID || LA3_7 == LINES || LA3_7 == MOVED || LA3_7 == OFFSET || LA3_7 == OPENPAREN || (LA3_7 >= REGA && LA3_7 <= REGX)) {
							alt3 = 2;
						}
						else if (LA3_7 == OPENCURBRACKET) {
							alt3 = 3;
						}
						else {
							if (state.backtracking > 0) { state.failed = true; return retval; }
							NoViableAltException nvae_d3s6d = new NoViableAltException("", 10, 6, input);
							throw nvae_d3s6d;
						}
					}
					else {
						if (state.backtracking > 0) { state.failed = true; return retval; }
						NoViableAltException nvae_d3s5d = new NoViableAltException("", 10, 5, input);
						throw nvae_d3s5d;
					}
					}
					break;
				default:
					{
					if (state.backtracking > 0) { state.failed = true; return retval; }
					NoViableAltException nvae_d3s0 = new NoViableAltException("", 10, 0, input);
					throw nvae_d3s0;
					}
				}

				switch (alt3) {
				case 1:
					// NOLOCALS NEWLINE
					{
					NOLOCALS1=(IToken)Match(input,NOLOCALS,Follow._NOLOCALS_in_funcbody958); if (state.failed) return retval; 
					if (state.backtracking == 0) stream_NOLOCALS.Add(NOLOCALS1);

					NEWLINE2=(IToken)Match(input,NEWLINE,Follow._NEWLINE_in_funcbody960); if (state.failed) return retval; 
					if (state.backtracking == 0) stream_NEWLINE.Add(NEWLINE2);

					// AST REWRITE
					if (state.backtracking == 0) {
					retval.Tree = root_0;
					RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

					root_0 = (object)adaptor.Nil();
					// -> EMPTY
					{
						object root_1 = (object)adaptor.Nil();
						root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(EMPTY, "EMPTY"), root_1);

						adaptor.AddChild(root_0, root_1);
					}

					retval.Tree = root_0;}
					}
					break;
				case 2:
					// var AT ( ( HYPHENMINUS )? DIGITS FROM FRAME POINTER ( MOVED TO register )? | HEXVAL | register ) NEWLINE
					{
					PushFollow(Follow._var_in_funcbody1003);
					var3 = var();
					PopFollow();

					if (state.failed) return retval;
					if (state.backtracking == 0) stream_var.Add(var3.Tree);
					AT4=(IToken)Match(input,AT,Follow._AT_in_funcbody1005); if (state.failed) return retval; 
					if (state.backtracking == 0) stream_AT.Add(AT4);

					int alt7 = 3;
					int LA7_0 = input.LA(1);
					if (LA7_0 == DIGITS || LA7_0 == HYPHENMINUS) {
						alt7 = 1;
					}
					else if (LA7_0 == HEXVAL) {
						alt7 = 2;
					}
					else if (LA7_0 == REGISTER || LA7_0 == UNKNOWN) {
						alt7 = 3;
					}
					else {
						if (state.backtracking > 0) { state.failed = true; return retval; }
						NoViableAltException nvae_d7s0 = new NoViableAltException("", 7, 0, input);
						throw nvae_d7s0;
					}

					switch (alt7) {
					case 1:
						// ( HYPHENMINUS )? DIGITS FROM FRAME POINTER ( MOVED TO register )?
						{
						int alt5 = 2;
						int LA5_0 = input.LA(1);
						if (LA5_0 == HYPHENMINUS) {
							alt5 = 1;
						}
						switch (alt5) {
						case 1:
							{
							sign=(IToken)Match(input,HYPHENMINUS,Follow._HYPHENMINUS_in_funcbody1011); if (state.failed) return retval; 
							if (state.backtracking == 0) stream_HYPHENMINUS.Add(sign);

							}
							break;

						}

						DIGITS5=(IToken)Match(input,DIGITS,Follow._DIGITS_in_funcbody1015); if (state.failed) return retval; 
						if (state.backtracking == 0) stream_DIGITS.Add(DIGITS5);

						FROM6=(IToken)Match(input,FROM,Follow._FROM_in_funcbody1017); if (state.failed) return retval; 
						if (state.backtracking == 0) stream_FROM.Add(FROM6);

						FRAME7=(IToken)Match(input,FRAME,Follow._FRAME_in_funcbody1019); if (state.failed) return retval; 
						if (state.backtracking == 0) stream_FRAME.Add(FRAME7);

						POINTER8=(IToken)Match(input,POINTER,Follow._POINTER_in_funcbody1021); if (state.failed) return retval; 
						if (state.backtracking == 0) stream_POINTER.Add(POINTER8);

						// ( MOVED TO register )?
						int alt6 = 2;
						int LA6_0 = input.LA(1);
						if (LA6_0 == MOVED) {
							alt6 = 1;
						}
						switch (alt6) {
						case 1:
							{
							MOVED9=(IToken)Match(input,MOVED,Follow._MOVED_in_funcbody1024); if (state.failed) return retval; 
							if (state.backtracking == 0) stream_MOVED.Add(MOVED9);

							TO10=(IToken)Match(input,TO,Follow._TO_in_funcbody1026); if (state.failed) return retval; 
							if (state.backtracking == 0) stream_TO.Add(TO10);

							PushFollow(Follow._register_in_funcbody1028);
							register11 = register();
							PopFollow();

							if (state.failed) return retval;
							if (state.backtracking == 0) stream_register.Add(register11.Tree);
							}
							break;

						}

						// AST REWRITE
						if (state.backtracking == 0) {
						retval.Tree = root_0;
						RewriteRuleTokenStream stream_sign = new RewriteRuleTokenStream(adaptor, "token sign", sign);
						RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

						root_0 = (object)adaptor.Nil();
						// -> ^( VAR var ^( FFPOFFSET ( $sign )? DIGITS ( ^( MOVEDTO register ) )? ) )
						{
							object root_1 = (object)adaptor.Nil();
							root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(VAR, "VAR"), root_1);

							adaptor.AddChild(root_1, stream_var.NextTree());
							{
							object root_2 = (object)adaptor.Nil();
							root_2 = (object)adaptor.BecomeRoot((object)adaptor.Create(FFPOFFSET, "FFPOFFSET"), root_2);

							if (stream_sign.HasNext)
							{
							    adaptor.AddChild(root_2, stream_sign.NextNode());
							}
							stream_sign.Reset();

							adaptor.AddChild(root_2, stream_DIGITS.NextNode());

							if (stream_register.HasNext)
							{
							    object root_3 = (object)adaptor.Nil();
							    root_3 = (object)adaptor.BecomeRoot((object)adaptor.Create(MOVEDTO, "MOVEDTO"), root_3);

							    adaptor.AddChild(root_3, stream_register.NextTree());

							    adaptor.AddChild(root_2, root_3);
							}
							stream_register.Reset();

							adaptor.AddChild(root_1, root_2);
							}

							adaptor.AddChild(root_0, root_1);
						}

						retval.Tree = root_0;}
						}
						break;
					case 2:
						// HEXVAL
						{
						HEXVAL12=(IToken)Match(input,HEXVAL,Follow._HEXVAL_in_funcbody1059); if (state.failed) return retval; 
						if (state.backtracking == 0) stream_HEXVAL.Add(HEXVAL12);

						// AST REWRITE
						if (state.backtracking == 0) {
						retval.Tree = root_0;
						RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

						root_0 = (object)adaptor.Nil();
						// -> ^( VAR var ^( HEXADDR HEXVAL ) )
						{
							object root_1 = (object)adaptor.Nil();
							root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(VAR, "VAR"), root_1);

							adaptor.AddChild(root_1, stream_var.NextTree());
							{
							object root_2 = (object)adaptor.Nil();
							root_2 = (object)adaptor.BecomeRoot((object)adaptor.Create(HEXADDR, "HEXADDR"), root_2);

							adaptor.AddChild(root_2, stream_HEXVAL.NextNode());

							adaptor.AddChild(root_1, root_2);
							}

							adaptor.AddChild(root_0, root_1);
						}

						retval.Tree = root_0;}
						}
						break;
					case 3:
						// register
						{
						PushFollow(Follow._register_in_funcbody1077);
						register13 = register();
						PopFollow();

						if (state.failed) return retval;
						if (state.backtracking == 0) stream_register.Add(register13.Tree);

						// AST REWRITE
						if (state.backtracking == 0) {
						retval.Tree = root_0;
						RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

						root_0 = (object)adaptor.Nil();
						// -> ^( VAR var register )
						{
							object root_1 = (object)adaptor.Nil();
							root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(VAR, "VAR"), root_1);

							adaptor.AddChild(root_1, stream_var.NextTree());
							adaptor.AddChild(root_1, stream_register.NextTree());

							adaptor.AddChild(root_0, root_1);
						}

						retval.Tree = root_0;}
						}
						break;

					}

					NEWLINE14=(IToken)Match(input,NEWLINE,Follow._NEWLINE_in_funcbody1091); if (state.failed) return retval; 
					if (state.backtracking == 0) stream_NEWLINE.Add(NEWLINE14);
					}
					break;
				case 3:
					// structunion AT ( ( HYPHENMINUS )? DIGITS FROM FRAME POINTER | HEXVAL | register ) NEWLINE
					{
					PushFollow(Follow._structunion_in_funcbody1128);
					structunion15 = structunion();
					PopFollow();

					if (state.failed) return retval;
					if (state.backtracking == 0) stream_structunion.Add(structunion15.Tree);
					AT16=(IToken)Match(input,AT,Follow._AT_in_funcbody1130); if (state.failed) return retval; 
					if (state.backtracking == 0) stream_AT.Add(AT16);

					int alt9 = 3;
					int LA9_0 = input.LA(1);
					if (LA9_0 == DIGITS || LA9_0 == HYPHENMINUS) {
						alt9 = 1;
					}
					else if (LA9_0 == HEXVAL) {
						alt9 = 2;
					}
					else if (LA9_0 == REGISTER || LA9_0 == UNKNOWN) {
						alt9 = 3;
					}
					else {
						if (state.backtracking > 0) { state.failed = true; return retval; }
						NoViableAltException nvae_d9s0 = new NoViableAltException("", 9, 0, input);
						throw nvae_d9s0;
					}

					switch (alt9) {
					case 1:
						// ( HYPHENMINUS )? DIGITS FROM FRAME POINTER
						{
						int alt8 = 2;
						int LA8_0 = input.LA(1);
						if (LA8_0 == HYPHENMINUS) {
							alt8 = 1;
						}
						switch (alt8) {
						case 1:
							{
							sign=(IToken)Match(input,HYPHENMINUS,Follow._HYPHENMINUS_in_funcbody1136); if (state.failed) return retval; 
							if (state.backtracking == 0) stream_HYPHENMINUS.Add(sign);

							}
							break;

						}

						DIGITS17=(IToken)Match(input,DIGITS,Follow._DIGITS_in_funcbody1140); if (state.failed) return retval; 
						if (state.backtracking == 0) stream_DIGITS.Add(DIGITS17);

						FROM18=(IToken)Match(input,FROM,Follow._FROM_in_funcbody1142); if (state.failed) return retval; 
						if (state.backtracking == 0) stream_FROM.Add(FROM18);

						FRAME19=(IToken)Match(input,FRAME,Follow._FRAME_in_funcbody1144); if (state.failed) return retval; 
						if (state.backtracking == 0) stream_FRAME.Add(FRAME19);

						POINTER20=(IToken)Match(input,POINTER,Follow._POINTER_in_funcbody1146); if (state.failed) return retval; 
						if (state.backtracking == 0) stream_POINTER.Add(POINTER20);

						// AST REWRITE
						if (state.backtracking == 0) {
						retval.Tree = root_0;
						RewriteRuleTokenStream stream_sign = new RewriteRuleTokenStream(adaptor, "token sign", sign);
						RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

						root_0 = (object)adaptor.Nil();
						// -> ^( STRUCTUNION structunion ^( FFPOFFSET ( $sign )? DIGITS ) )
						{
							object root_1 = (object)adaptor.Nil();
							root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(STRUCTUNION, "STRUCTUNION"), root_1);

							adaptor.AddChild(root_1, stream_structunion.NextTree());
							{
							object root_2 = (object)adaptor.Nil();
							root_2 = (object)adaptor.BecomeRoot((object)adaptor.Create(FFPOFFSET, "FFPOFFSET"), root_2);

							if (stream_sign.HasNext)
							{
							    adaptor.AddChild(root_2, stream_sign.NextNode());
							}
							stream_sign.Reset();

							adaptor.AddChild(root_2, stream_DIGITS.NextNode());

							adaptor.AddChild(root_1, root_2);
							}

							adaptor.AddChild(root_0, root_1);
						}

						retval.Tree = root_0;}
						}
						break;
					case 2:
						// HEXVAL
						{
						HEXVAL21=(IToken)Match(input,HEXVAL,Follow._HEXVAL_in_funcbody1168); if (state.failed) return retval; 
						if (state.backtracking == 0) stream_HEXVAL.Add(HEXVAL21);

						// AST REWRITE
						if (state.backtracking == 0) {
						retval.Tree = root_0;
						RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

						root_0 = (object)adaptor.Nil();
						// -> ^( STRUCTUNION structunion ^( HEXADDR HEXVAL ) )
						{
							object root_1 = (object)adaptor.Nil();
							root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(STRUCTUNION, "STRUCTUNION"), root_1);

							adaptor.AddChild(root_1, stream_structunion.NextTree());
							{
							object root_2 = (object)adaptor.Nil();
							root_2 = (object)adaptor.BecomeRoot((object)adaptor.Create(HEXADDR, "HEXADDR"), root_2);

							adaptor.AddChild(root_2, stream_HEXVAL.NextNode());

							adaptor.AddChild(root_1, root_2);
							}

							adaptor.AddChild(root_0, root_1);
						}

						retval.Tree = root_0;}
						}
						break;
					case 3:
						// register
						{
						PushFollow(Follow._register_in_funcbody1186);
						register22 = register();
						PopFollow();

						if (state.failed) return retval;
						if (state.backtracking == 0) stream_register.Add(register22.Tree);

						// AST REWRITE
						if (state.backtracking == 0) {
						retval.Tree = root_0;
						RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

						root_0 = (object)adaptor.Nil();
						// -> ^( STRUCTUNION structunion register )
						{
							object root_1 = (object)adaptor.Nil();
							root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(STRUCTUNION, "STRUCTUNION"), root_1);

							adaptor.AddChild(root_1, stream_structunion.NextTree());
							adaptor.AddChild(root_1, stream_register.NextTree());

							adaptor.AddChild(root_0, root_1);
						}

						retval.Tree = root_0;}
						}
						break;

					}

					NEWLINE23=(IToken)Match(input,NEWLINE,Follow._NEWLINE_in_funcbody1200); if (state.failed) return retval; 
					if (state.backtracking == 0) stream_NEWLINE.Add(NEWLINE23);
					}
					break;

				}
				retval.Stop = input.LT(-1);

				if ( state.backtracking==0 )
				{
					retval.Tree = (object)adaptor.RulePostProcessing(root_0);
					adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
				}
			}
			catch (RecognitionException re) {
				ReportError(re);
				Recover(input,re);
				retval.Tree = (object)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), re);
			}
			finally {
				if (state.backtracking > 0) {
					Memoize(input, 5, funcbody_StartIndex);
				}
			}
			return retval;
		}
	}
}
