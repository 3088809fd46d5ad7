/*
 * Parses one function block of the listing into an ANTLR tree. function() reads a header line
 * through funcheader(), then one or more funcbody() entries, then a NEWLINE or LASTNEWLINE
 * terminator. It returns two sibling nodes: the FUNCHDR subtree and a CHILDREN node holding every
 * body entry. funcheader() matches a fixed token sequence and rebuilds it as FUNCHDR(var,
 * HEXADDR(start, end), LINES(startline, endline)). Both rules share input, state and adaptor with
 * the other rules: while speculating they build no tree, signal failure through state.failed and
 * memoize under rule indices 3 and 4.
 */
namespace  Sytavio.Libraries.Symbol.CosmicTools 
{
	using System;
	using System.Collections;
	using System.Diagnostics;
	using Antlr.Runtime;
	using Antlr.Runtime.Tree;
	using Hashtable = System.Collections.Hashtable;

	/// <summary>
	/// Parses a cosmic compiler output listing
	/// </summary>
	/// <seealso cref="Sytavio.Libraries.Symbol.Common.IParser" />
	public partial class CosmicSharpParser : Parser, Sytavio.Libraries.Symbol.Common.IParser
	{
		#region Parser Rules

		// $ANTLR start "function"
		[GrammarRule("function")]
		private AstParserRuleReturnScope<object, IToken> function()
		
			{    
		    	// Start keeps the rule's first token so that SetTokenBoundaries and the error node
		    	// can span from here to the last token consumed.
		    	AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
		    	retval.Start = input.LT(1);
		    
			    // Input index at entry; the finally block memoizes the outcome against it, so a
			    // later speculative attempt at the same position is answered from the memo.
			    int function_StartIndex = input.Index;
			    
				object root_0 = null;
		
				IToken NEWLINE7 = null;
				IToken LASTNEWLINE8 = null;
				AstParserRuleReturnScope<object, IToken> funcheader5 = null;
				AstParserRuleReturnScope<object, IToken> funcbody6 = null;

				RewriteRuleTokenStream stream_NEWLINE = new RewriteRuleTokenStream(adaptor, "token NEWLINE");
				RewriteRuleTokenStream stream_LASTNEWLINE = new RewriteRuleTokenStream(adaptor, "token LASTNEWLINE");
				RewriteRuleSubtreeStream stream_funcbody = new RewriteRuleSubtreeStream(adaptor, "rule funcbody");
				RewriteRuleSubtreeStream stream_funcheader = new RewriteRuleSubtreeStream(adaptor, "rule funcheader");
		
				try 
				{
					// While speculating, an earlier attempt of rule 3 at this position is reused:
					// AlreadyParsedRule either skips past the earlier match or marks failure, and
					// the rule returns with no tree.
					if ( (state.backtracking > 0) && AlreadyParsedRule(input, 3) )
					{
						return retval; 
					}

					{
						// PushFollow and PopFollow bracket the call so that error recovery inside
						// funcheader knows which tokens may follow it here.
						PushFollow(Follow._funcheader_in_function803);
						funcheader5 = funcheader();
						PopFollow();

						// Outside backtracking a mismatch throws rather than setting state.failed,
						// so this early return only happens while speculating.
						if (state.failed)
						{
						    return retval;
						}
						
						// Subtrees are collected for the rewrite only when not speculating,
						// because no tree is built during backtracking.
						if ( (state.backtracking ==0) ) stream_funcheader.Add(funcheader5.Tree);

						// cnt3 counts body entries so the loop can tell a missing first entry,
						// which is an error, from the normal end of the list.
						int cnt3 = 0;
						
						do 
						{
						    int alt3 = 2;
						    int LA3_0 = input.LA(1);
						    
						    // These are the token types a funcbody entry can begin with; any other
						    // token ends the list. The range tests rely on contiguous codes:
						    // ABSOLUTE..ARGUMENT is 4..6 and STATIC..STRUCT is 71..72.
						    if ( (LA3_0 >= ABSOLUTE && LA3_0 <= ARGUMENT) || LA3_0 == AUTO || LA3_0 == CHAR || LA3_0 == DOUBLE || LA3_0 == FLOAT || LA3_0 == INT || LA3_0 == LONG || LA3_0 == NOLOCALS || LA3_0 == OPENPAREN || LA3_0 == REGISTER || LA3_0 == SHORT || LA3_0 == SIGNED || (LA3_0 >= STATIC && LA3_0 <= STRUCT) || LA3_0 == UNION || LA3_0 == UNSIGNED || LA3_0 == VOID )
						    {
						        alt3 = 1;
						    }
						    
						    if (alt3 == 1)
						    {
						        PushFollow(Follow._funcbody_in_function805);
						        funcbody6 = funcbody();
						        PopFollow();

						        if (state.failed)
						        {
						            return retval;
						        }
						        
						        if ( (state.backtracking ==0) ) stream_funcbody.Add(funcbody6.Tree);
						    }
						    else
						    {
						        // Example: after two entries (cnt3 = 2) a NEWLINE stops the loop,
						        // but with zero entries the same NEWLINE is an error, because at
						        // least one body entry is required.
						        if (cnt3 >= 1) 
						            break;
						        
						        // While speculating, a missing first entry is signalled through
						        // state.failed so the predicate in stat can try another form;
						        // otherwise EarlyExitException is thrown and handled by the catch
						        // below.
						        if (state.backtracking > 0) {state.failed = true; return retval;}
						        EarlyExitException eee3 =
						            new EarlyExitException(3, input);
						        throw eee3;
						    }
						    cnt3++;
						} 
						while (true);
						
						{
						    int alt4 = 2;
						    int LA4_0 = input.LA(1);
						    
						    // The block must end with NEWLINE or LASTNEWLINE; any other token is a
						    // NoViableAltException, or a silent failure while speculating.
						    if ( (LA4_0 == NEWLINE) )
						    {
						        alt4 = 1;
						    }
						    else if ( (LA4_0 == LASTNEWLINE) )
						    {
						        alt4 = 2;
						    }
						    else 
						    {
						        if (state.backtracking > 0) {state.failed = true; return retval;}
						        NoViableAltException nvae =
						            new NoViableAltException("", 4, 0, input);
						    
						        throw nvae;
						    }

							switch (alt4) 
						    {
						        case 1 :
						            {
						                NEWLINE7=(IToken)Match(input,NEWLINE,Follow._NEWLINE_in_function809); if (state.failed) 
						                {
						                    return retval;
						                }
						                
						                if ( state.backtracking == 0 )
						                {stream_NEWLINE.Add(NEWLINE7);
						                }
						            
						            }
						            break;
						        case 2 :
						            {
						                LASTNEWLINE8=(IToken)Match(input,LASTNEWLINE,Follow._LASTNEWLINE_in_function811); if (state.failed) 
						                {
						                    return retval;
						                }
						                
						                if ( state.backtracking == 0 )
						                {stream_LASTNEWLINE.Add(LASTNEWLINE8);
						                }
						            
						            }
						            break;
						    
						    }
						}
						// AST REWRITE
						// elements:          funcbody, funcheader
						// token labels:      
						// rule labels:       retval
						// token list labels: 
						// rule list labels:  
						// wildcard labels: 
						if ( (state.backtracking ==0) ) {
						retval.Tree = root_0;
						RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

						// The result root is nil, so function returns the FUNCHDR subtree and a
						// CHILDREN node as siblings, and stat's FUNC node adopts both.
						root_0 = (object)adaptor.Nil();
						// -> funcheader ^( CHILDREN funcbody )
						{
						    adaptor.AddChild(root_0, stream_funcheader.NextTree());
						    {
						        object root_1 = (object)adaptor.Nil();
						        // CHILDREN is an imaginary node created here rather than taken
						        // from the input. Every collected funcbody tree becomes its child
						        // in input order; three entries give CHILDREN(b1, b2, b3).
						        root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(CHILDREN, "CHILDREN"), root_1);
						        
						        // The one-or-more rewrite throws RewriteEarlyExitException on an
						        // empty stream; the loop above has already required one entry
						        // before this point.
						        if ( !(stream_funcbody.HasNext) ) {
						            throw new RewriteEarlyExitException();
						        }
						        while ( stream_funcbody.HasNext )
						        {
						            adaptor.AddChild(root_1, stream_funcbody.NextTree());
						        
						        }
						        stream_funcbody.Reset();
						        
						        adaptor.AddChild(root_0, root_1);
						    }
						
						}

						retval.Tree = root_0;}
					}

					// LT(-1) is the last token consumed, which on success is the NEWLINE or
					// LASTNEWLINE terminator.
					retval.Stop = input.LT(-1);

					// RulePostProcessing leaves the nil root in place here because it has two
					// children; SetTokenBoundaries then stamps the token range on it.
					if ( (state.backtracking == 0) )
					{	retval.Tree = (object)adaptor.RulePostProcessing(root_0);
						adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);}
				}
				
				catch (RecognitionException re) 
				{
				    // The exception is recorded in the errors list through the ReportError
				    // override. Recover skips tokens to resynchronise, and an error node covering
				    // Start through the last consumed token replaces the tree, so later statements
				    // can still be parsed.
				    ReportError(re);
				    Recover(input,re);
				retval.Tree = (object)adaptor.ErrorNode(input, (IToken)retval.Start, input.LT(-1), re);

				}

				finally 
				{
			        // Memoizing happens only while speculating, and in finally so that failures
			        // are recorded as well; 3 is this rule's slot in the memo table.
			        if ( state.backtracking > 0 )
			        {
			            Memoize(input, 3, function_StartIndex); 
			        }
			
				}

				return retval;
			}
		// $ANTLR end "function"
		

		[Conditional("ANTLR_TRACE")]
		protected virtual void EnterRule_funcheader() {}
		[Conditional("ANTLR_TRACE")]
		protected virtual void LeaveRule_funcheader() {}

		// $ANTLR start "funcheader"
		// funcheader : var SETOFPAREN LINES startline= DIGITS TO endline= DIGITS AT startaddr= HEXVAL HYPHENMINUS endaddr= HEXVAL NEWLINE -> ^( FUNCHDR var ^( HEXADDR HEXVAL HEXVAL ) ^( LINES DIGITS DIGITS ) ) ;
		[GrammarRule("funcheader")]
		private AstParserRuleReturnScope<object, IToken> funcheader()
		
			{
			    	AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
			    	retval.Start = input.LT(1);
			    
			    int funcheader_StartIndex = input.Index;
			    
				object root_0 = null;
		
				IToken startline = null, endline = null, startaddr = null, endaddr = null, SETOFPAREN10 = null, LINES11 = null, TO13 = null, AT15 = null, HYPHENMINUS17 = null, NEWLINE19 = null;
				AstParserRuleReturnScope<object, IToken> var9 = null;
		
				RewriteRuleTokenStream stream_LINES = new RewriteRuleTokenStream(adaptor, "token LINES");
				RewriteRuleTokenStream stream_AT = new RewriteRuleTokenStream(adaptor, "token AT");
				RewriteRuleTokenStream stream_HYPHENMINUS = new RewriteRuleTokenStream(adaptor, "token HYPHENMINUS");
				RewriteRuleTokenStream stream_HEXVAL = new RewriteRuleTokenStream(adaptor, "token HEXVAL");
				RewriteRuleTokenStream stream_NEWLINE = new RewriteRuleTokenStream(adaptor, "token NEWLINE");
				RewriteRuleTokenStream stream_TO = new RewriteRuleTokenStream(adaptor, "token TO");
				RewriteRuleTokenStream stream_SETOFPAREN = new RewriteRuleTokenStream(adaptor, "token SETOFPAREN");
				RewriteRuleTokenStream stream_DIGITS = new RewriteRuleTokenStream(adaptor, "token DIGITS");
				RewriteRuleSubtreeStream stream_var = new RewriteRuleSubtreeStream(adaptor, "rule var");
				try 
				{
					// Same memo shortcut as in function, under rule index 4.
					if ( state.backtracking > 0 && AlreadyParsedRule(input, 4) )
					{
						return retval; 
					}
					
					{
						// The header is one fixed sequence with no alternatives: var, SETOFPAREN,
						// LINES, DIGITS, TO, DIGITS, AT, HEXVAL, HYPHENMINUS, HEXVAL, NEWLINE. The
						// first mismatch ends the rule.
						PushFollow(Follow._var_in_funcheader853);
						var9 = var();
						PopFollow();

						if (state.failed) 
						{
							return retval;
						}

						if (state.backtracking == 0) stream_var.Add(var9.Tree);


						SETOFPAREN10=(IToken)Match(input,SETOFPAREN,Follow._SETOFPAREN_in_funcheader855); if (state.failed) 
						{
							return retval;
						}

						if ( state.backtracking == 0 ) stream_SETOFPAREN.Add(SETOFPAREN10);


						LINES11=(IToken)Match(input,LINES,Follow._LINES_in_funcheader857); if (state.failed) 
						{
							return retval;
						}

						if ( state.backtracking == 0 ) stream_LINES.Add(LINES11);


						// The startline label lets the rewrite place this DIGITS token apart from
						// endline, although both also pass through stream_DIGITS.
						startline=(IToken)Match(input,DIGITS,Follow._DIGITS_in_funcheader861); if (state.failed) 
						{
							return retval;
						}

						if ( state.backtracking == 0 ) stream_DIGITS.Add(startline);


						TO13=(IToken)Match(input,TO,Follow._TO_in_funcheader863); if (state.failed) 
						{
							return retval;
						}

						if ( state.backtracking == 0 ) stream_TO.Add(TO13);


						endline=(IToken)Match(input,DIGITS,Follow._DIGITS_in_funcheader867); if (state.failed) 
						{
							return retval;
						}

						if ( state.backtracking == 0 ) stream_DIGITS.Add(endline);


						AT15=(IToken)Match(input,AT,Follow._AT_in_funcheader869); if (state.failed) 
						{
							return retval;
						}

						if ( state.backtracking == 0 ) stream_AT.Add(AT15);


						// startaddr and endaddr are both HEXVAL tokens; their labels keep the
						// start and end addresses apart in the rewrite.
						startaddr=(IToken)Match(input,HEXVAL,Follow._HEXVAL_in_funcheader873); if (state.failed) 
						{
							return retval;
						}

						if ( state.backtracking == 0 ) stream_HEXVAL.Add(startaddr);


						HYPHENMINUS17=(IToken)Match(input,HYPHENMINUS,Follow._HYPHENMINUS_in_funcheader875); if (state.failed) 
						{
							return retval;
						}

						if ( state.backtracking == 0 ) stream_HYPHENMINUS.Add(HYPHENMINUS17);


						endaddr=(IToken)Match(input,HEXVAL,Follow._HEXVAL_in_funcheader879); if (state.failed) 
						{
							return retval;
						}

						if ( state.backtracking == 0 ) stream_HEXVAL.Add(endaddr);


						NEWLINE19=(IToken)Match(input,NEWLINE,Follow._NEWLINE_in_funcheader881); if (state.failed) 
						{
							return retval;
						}

						if ( state.backtracking == 0 ) stream_NEWLINE.Add(NEWLINE19);

					    // AST REWRITE
					    // elements:          startline, endline, var, startaddr, endaddr, LINES
					    // token labels:      startline, startaddr, endline, endaddr
					    // rule labels:       retval
					    // token list labels: 
					    // rule list labels:  
					    // wildcard labels: 
					    if ( (state.backtracking ==0) ) {
					    retval.Tree = root_0;
					    // Each label gets its own single-token stream, so NextNode on it returns
					    // exactly that token, whatever order the shared DIGITS and HEXVAL streams
					    // hold.
					    RewriteRuleTokenStream stream_startline = new RewriteRuleTokenStream(adaptor, "token startline", startline);
					    RewriteRuleTokenStream stream_startaddr = new RewriteRuleTokenStream(adaptor, "token startaddr", startaddr);
					    RewriteRuleTokenStream stream_endline = new RewriteRuleTokenStream(adaptor, "token endline", endline);
					    RewriteRuleTokenStream stream_endaddr = new RewriteRuleTokenStream(adaptor, "token endaddr", endaddr);
					    RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

					    root_0 = (object)adaptor.Nil();
					    // -> ^( FUNCHDR var ^( HEXADDR HEXVAL HEXVAL ) ^( LINES DIGITS DIGITS ) )
					    {
					        {
					        object root_1 = (object)adaptor.Nil();
					        // FUNCHDR is an imaginary root. The tree orders its parts as var, then
					        // addresses, then lines, although in the text the lines come before
					        // the addresses.
					        root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(FUNCHDR, "FUNCHDR"), root_1);
					        
					        adaptor.AddChild(root_1, stream_var.NextTree());
					        // ^( HEXADDR HEXVAL HEXVAL )
					        {
					        object root_2 = (object)adaptor.Nil();
					        root_2 = (object)adaptor.BecomeRoot((object)adaptor.Create(HEXADDR, "HEXADDR"), root_2);
					        
					        adaptor.AddChild(root_2, stream_startaddr.NextNode());
					        adaptor.AddChild(root_2, stream_endaddr.NextNode());
					
					        adaptor.AddChild(root_1, root_2);
					        }
					        // ^( LINES DIGITS DIGITS )
					        {
					        object root_2 = (object)adaptor.Nil();
					        // Unlike HEXADDR, the LINES root is the matched LINES token itself, so
					        // it keeps that token's text and position.
					        root_2 = (object)adaptor.BecomeRoot(stream_LINES.NextNode(), root_2);
					        
					        adaptor.AddChild(root_2, stream_startline.NextNode());
					        adaptor.AddChild(root_2, stream_endline.NextNode());
					
					        adaptor.AddChild(root_1, root_2);
					        }
					
					        // The single FUNCHDR subtree sits under a nil root, which
					        // RulePostProcessing below reduces to FUNCHDR itself.
					        adaptor.AddChild(root_0, root_1);
					        }
					
					    }

					    retval.Tree = root_0;}
					}

					retval.Stop = input.LT(-1);

					if ( (state.backtracking == 0) )
					{	retval.Tree = (object)adaptor.RulePostProcessing(root_0);
						adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);}
				}
				
				catch (RecognitionException re) 
				{
				    ReportError(re);
				    Recover(input,re);
				retval.Tree = (object)adaptor.ErrorNode(input, (IToken)retval.Start, input.LT(-1), re);

				}

				finally 
				{
			        if ( state.backtracking > 0 )
			        {
			            Memoize(input, 4, funcheader_StartIndex); 
			        }
			
				}

				return retval;
			}
		// $ANTLR end "funcheader"
		

		[Conditional("ANTLR_TRACE")]
		protected virtual void EnterRule_funcbody() {}
		[Conditional("ANTLR_TRACE")]
		protected virtual void LeaveRule_funcbody() {}
		#endregion
	}
}
