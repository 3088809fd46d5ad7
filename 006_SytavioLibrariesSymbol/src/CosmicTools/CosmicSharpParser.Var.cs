/*
 * Parses a variable declarator and builds its syntax tree with the ANTLR runtime's tree adaptor.
 * The declarator is a type prefix, optional pointer asterisks, then either a name with optional
 * array dimensions or a parenthesized function-pointer form. var reads the prefix and asterisks,
 * then picks a branch from one token of lookahead; funcptr handles the parenthesized form and
 * calls itself for nested function pointers. Both methods share the parser's backtracking depth
 * and failed flag, and memoize their outcome per start index (rule 9 for var, rule 10 for funcptr)
 * while backtracking. They build trees only when backtracking is zero; during speculation they
 * only match tokens.
 */
using System;
using System.Diagnostics;
using Antlr.Runtime;
using Hashtable = System.Collections.Hashtable;
using DictionaryEntry = System.Collections.DictionaryEntry;

using System.Collections.Generic;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;
using Antlr.Runtime.Tree;
using ITree 		= Antlr.Runtime.Tree.ITree;
using Sytavio.Libraries.Symbol.Common;

namespace  Sytavio.Libraries.Symbol.CosmicTools 
{

public partial class CosmicSharpParser : Parser, Sytavio.Libraries.Symbol.Common.IParser
{
    /// <summary>
    /// Calls to these empty hooks are dropped unless the ANTLR_TRACE symbol is defined, so an
    /// override only runs in tracing builds.
    /// </summary>
    [Conditional("ANTLR_TRACE")]
    protected virtual void EnterRule_var() {}
    [Conditional("ANTLR_TRACE")]
    protected virtual void LeaveRule_var() {}

    // $ANTLR start "var"
    // Grammar\ImportCosmicSharp.g:221:1: var : datatypepref ( ASTERISK )* ( id ( ARRAYDIM )* -> datatypepref ( ^( PTR ( ASTERISK )+ ) )? id ( ^( ARRAY ( ARRAYDIM )+ ) )? | funcptr -> datatypepref ( ^( PTR ( ASTERISK )+ ) )? funcptr ) ;
    /// <exception cref="RecognitionException">
    /// if the input stream isn't consistent with this rule.
    /// </exception>
    [GrammarRule("var")]
    private AstParserRuleReturnScope<object, IToken> var()
    {
        // Trace hook first, so the matching leave hook in the finally block pairs with it even
        // when the rule fails or throws.
        EnterRule_var();
    	// retval is returned on every path, including failure, so callers must check state.failed
    	// before trusting its Tree.
    	AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
    	retval.Start = input.LT(1);
    	// The start index is kept because the finally block memoizes this rule's outcome against
    	// the position where it began, not where it stopped.
    	int var_StartIndex = input.Index;
    	object root_0 = null;

    	IToken ASTERISK6=null;
    	IToken ARRAYDIM9=null;
    	AstParserRuleReturnScope<object, IToken> datatypepref5 = null;
    	AstParserRuleReturnScope<object, IToken> id7 = null;
    	AstParserRuleReturnScope<object, IToken> funcptr8 = null;

    	// These streams collect matched tokens and subtrees in match order, so the rewrite below
    	// can replay them into a different tree shape than the input order.
    	RewriteRuleTokenStream stream_ARRAYDIM = new RewriteRuleTokenStream(adaptor,"token ARRAYDIM");
    	RewriteRuleTokenStream stream_ASTERISK = new RewriteRuleTokenStream(adaptor,"token ASTERISK");
    	RewriteRuleSubtreeStream stream_id = new RewriteRuleSubtreeStream(adaptor,"rule id");
    	RewriteRuleSubtreeStream stream_datatypepref = new RewriteRuleSubtreeStream(adaptor,"rule datatypepref");
    	RewriteRuleSubtreeStream stream_funcptr = new RewriteRuleSubtreeStream(adaptor,"rule funcptr");
    	try 
    	{
    	    // When speculating, a rule already tried at this position returns at once using the
    	    // memoized outcome instead of parsing again.
    	    if (state.backtracking > 0 && AlreadyParsedRule(input, 9))
    	    {
    	    	return retval;
    	    }
    	    // Grammar\ImportCosmicSharp.g:223:3: datatypepref ( ASTERISK )* ( id ( ARRAYDIM )* | funcptr )
    	    {
    	    	// The pushed follow set tells error recovery inside datatypepref which tokens may
    	    	// legally come next; PopFollow must run before any other nested call.
    	    	PushFollow(Follow._datatypepref_in_var1598);
    	    	datatypepref5 = datatypepref();
    	    	PopFollow();
    	    	// A failure during backtracking leaves retval without a tree; returning at once
    	    	// lets the enclosing speculation reject this path.
    	    	if (state.failed) return retval;
    	    	// Subtrees are only kept outside backtracking, because speculative parses are
    	    	// discarded and later re-run for real.
    	    	if (state.backtracking == 0) stream_datatypepref.Add(datatypepref5.Tree);

    	    	// Grammar\ImportCosmicSharp.g:223:16: ( ASTERISK )*
    	    	do 
    	    	{
    	    	    // Zero or more asterisks: the loop ends at the first token that is not
    	    	    // ASTERISK. For a type followed by two asterisks, two ASTERISK tokens land in
    	    	    // stream_ASTERISK.
    	    	    int alt2 = 2;
    	    	    int LA2_0 = input.LA(1);

    	    	    if ( (LA2_0 == ASTERISK) )
    	    	    {
    	    	        alt2 = 1;
    	    	    }

    	    	    if (alt2 != 1)
    	    	        break;

    	    	    // Grammar\ImportCosmicSharp.g:0:0: ASTERISK
    	    	    ASTERISK6=(IToken)Match(input,ASTERISK,Follow._ASTERISK_in_var1600); if (state.failed) return retval; 
    	    	    if (state.backtracking == 0) stream_ASTERISK.Add(ASTERISK6);
    	    	} while (true);

    	    	// Grammar\ImportCosmicSharp.g:223:26: ( id ( ARRAYDIM )* | funcptr )
    	    	int alt5 = 2;
    	    	// One token of lookahead picks the branch: any of the listed token kinds (ID and
    	    	// the other named kinds and ranges) starts the name branch, and OPENPAREN starts
    	    	// the function-pointer branch.
    	    	int LA5_0 = input.LA(1);

    	    	if ( ((LA5_0 >= ARG && LA5_0 <= ARGUMENT) || LA5_0 == AT || LA5_0 == BITFIELD || (LA5_0 >= FRAME && LA5_0 <= FROM) || LA5_0 == ID || LA5_0 == LINES || LA5_0 == MOVED || LA5_0 == OFFSET || (LA5_0 >= REGA && LA5_0 <= REGX)) )
    	    	{
    	    	    alt5 = 1;
    	    	}
    	    	else if ( (LA5_0 == OPENPAREN) )
    	    	{
    	    	    alt5 = 2;
    	    	}
    	    	else 
    	    	{
    	    	    // While backtracking, a dead end only sets state.failed so an outer
    	    	    // alternative can be tried; otherwise the exception is thrown and handled by
    	    	    // the catch block below.
    	    	    if (state.backtracking > 0) {state.failed = true; return retval;}
    	    	    NoViableAltException nvae_d5s0 =
    	    	        new NoViableAltException("", 22, 0, input);

    	    	    throw nvae_d5s0;
    	    	}
    	    	switch (alt5) 
    	    	{
    	    	    case 1 :
    	    	        // Grammar\ImportCosmicSharp.g:225:5: id ( ARRAYDIM )*
    	    	        {
    	    	        	// Name branch: the declarator is an id, possibly followed by array
    	    	        	// dimensions.
    	    	        	PushFollow(Follow._id_in_var1604);
    	    	        	id7 = id();
    	    	        	PopFollow();
    	    	        	if (state.failed) return retval;
    	    	        	if (state.backtracking == 0) stream_id.Add(id7.Tree);
    	    	        	// Grammar\ImportCosmicSharp.g:226:17: ( ARRAYDIM )*
    	    	        	do 
    	    	        	{
    	    	        	    // Zero or more ARRAYDIM tokens after the name; none is valid and
    	    	        	    // simply omits the ARRAY node in the rewrite.
    	    	        	    int alt4 = 2;
    	    	        	    int LA4_0 = input.LA(1);

    	    	        	    if ( (LA4_0 == ARRAYDIM) )
    	    	        	    {
    	    	        	        alt4 = 1;
    	    	        	    }

    	    	        	    if (alt4 != 1)
    	    	        	        break;

    	    	        	    // Grammar\ImportCosmicSharp.g:0:0: ARRAYDIM
    	    	        	    ARRAYDIM9=(IToken)Match(input,ARRAYDIM,Follow._ARRAYDIM_in_var1606); if (state.failed) return retval; 
    	    	        	    if (state.backtracking == 0) stream_ARRAYDIM.Add(ARRAYDIM9);
    	    	        	} while (true);



    	    	        	// AST REWRITE
    	    	        	// elements:          datatypepref, ASTERISK, id, ARRAYDIM
    	    	        	// token labels:      
    	    	        	// rule labels:       retval
    	    	        	// token list labels: 
    	    	        	// rule list labels:  
    	    	        	// wildcard labels: 
    	    	        	if ( state.backtracking == 0 ) {
    	    	        	retval.Tree = root_0;
    	    	        	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	    	        	// A nil root makes every emitted node a sibling. For a type, two
    	    	        	// asterisks, a name and one dimension, the result is four siblings:
    	    	        	// the datatypepref tree, PTR over two ASTERISKs, the id tree, and
    	    	        	// ARRAY over one ARRAYDIM.
    	    	        	root_0 = (object)adaptor.Nil();
    	    	        	// 227:17: -> datatypepref ( ^( PTR ( ASTERISK )+ ) )? id ( ^( ARRAY ( ARRAYDIM )+ ) )?
    	    	        	{
    	    	        	    adaptor.AddChild(root_0, stream_datatypepref.NextTree());

    	    	        	    // Grammar\ImportCosmicSharp.g:229:25: ( ^( PTR ( ASTERISK )+ ) )?
    	    	        	    if (stream_ASTERISK.HasNext)
    	    	        	    {
    	    	        	        // Grammar\ImportCosmicSharp.g:230:29: ^( PTR ( ASTERISK )+ )
    	    	        	        {
    	    	        	        object root_1 = (object)adaptor.Nil();
    	    	        	        root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(PTR, "PTR"), root_1);

    	    	        	        while ( stream_ASTERISK.HasNext )
    	    	        	        {
    	    	        	            adaptor.AddChild(root_1, stream_ASTERISK.NextNode());

    	    	        	        }
    	    	        	        // Reset rewinds the stream cursor; each stream is reset after
    	    	        	        // its optional group whether or not the group was emitted.
    	    	        	        stream_ASTERISK.Reset();

    	    	        	        adaptor.AddChild(root_0, root_1);
    	    	        	        }

    	    	        	    }
    	    	        	    stream_ASTERISK.Reset();
    	    	        	    adaptor.AddChild(root_0, stream_id.NextTree());
    	    	        	    // Grammar\ImportCosmicSharp.g:234:25: ( ^( ARRAY ( ARRAYDIM )+ ) )?
    	    	        	    if (stream_ARRAYDIM.HasNext)
    	    	        	    {
    	    	        	        // Grammar\ImportCosmicSharp.g:235:29: ^( ARRAY ( ARRAYDIM )+ )
    	    	        	        {
    	    	        	        object root_1 = (object)adaptor.Nil();
    	    	        	        root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(ARRAY, "ARRAY"), root_1);

    	    	        	        while ( stream_ARRAYDIM.HasNext )
    	    	        	        {
    	    	        	            adaptor.AddChild(root_1, stream_ARRAYDIM.NextNode());

    	    	        	        }
    	    	        	        stream_ARRAYDIM.Reset();

    	    	        	        adaptor.AddChild(root_0, root_1);
    	    	        	        }

    	    	        	    }
    	    	        	    stream_ARRAYDIM.Reset();
    	    	        	}

    	    	        	retval.Tree = root_0;}
    	    	        }
    	    	        break;
    	    	    // Function-pointer branch: asterisks before the parenthesis become a PTR
    	    	    // sibling here, while asterisks inside the parentheses belong to the FUNCPTR
    	    	    // tree's own PTR child.
    	    	    case 2 :
    	    	        // Grammar\ImportCosmicSharp.g:241:4: funcptr
    	    	        {
    	    	        	// funcptr is entered only after lookahead saw OPENPAREN, which it then
    	    	        	// matches as its first token.
    	    	        	PushFollow(Follow._funcptr_in_var1648);
    	    	        	funcptr8 = funcptr();
    	    	        	PopFollow();
    	    	        	if (state.failed) return retval;
    	    	        	if (state.backtracking == 0) stream_funcptr.Add(funcptr8.Tree);


    	    	        	// AST REWRITE
    	    	        	// elements:          datatypepref, ASTERISK, funcptr
    	    	        	// token labels:      
    	    	        	// rule labels:       retval
    	    	        	// token list labels: 
    	    	        	// rule list labels:  
    	    	        	// wildcard labels: 
    	    	        	if ( state.backtracking == 0 ) {
    	    	        	retval.Tree = root_0;
    	    	        	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	    	        	root_0 = (object)adaptor.Nil();
    	    	        	// 242:4: -> datatypepref ( ^( PTR ( ASTERISK )+ ) )? funcptr
    	    	        	{
    	    	        	    // Same flat layout as the name branch, but the funcptr tree takes
    	    	        	    // the place of the id and no ARRAY group follows, since outer
    	    	        	    // dimensions live inside FUNCPTR.
    	    	        	    adaptor.AddChild(root_0, stream_datatypepref.NextTree());

    	    	        	    // Grammar\ImportCosmicSharp.g:244:7: ( ^( PTR ( ASTERISK )+ ) )?
    	    	        	    if (stream_ASTERISK.HasNext)
    	    	        	    {
    	    	        	        // Grammar\ImportCosmicSharp.g:245:11: ^( PTR ( ASTERISK )+ )
    	    	        	        {
    	    	        	        object root_1 = (object)adaptor.Nil();
    	    	        	        root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(PTR, "PTR"), root_1);

    	    	        	        while ( stream_ASTERISK.HasNext )
    	    	        	        {
    	    	        	            adaptor.AddChild(root_1, stream_ASTERISK.NextNode());

    	    	        	        }
    	    	        	        stream_ASTERISK.Reset();

    	    	        	        adaptor.AddChild(root_0, root_1);
    	    	        	        }

    	    	        	    }
    	    	        	    stream_ASTERISK.Reset();
    	    	        	    adaptor.AddChild(root_0, stream_funcptr.NextTree());
    	    	        	}

    	    	        	retval.Tree = root_0;}
    	    	        }
    	    	        break;

    	    	}


    	    }

    	    // Stop is the last token actually consumed, so the tree's token span excludes the
    	    // lookahead token.
    	    retval.Stop = input.LT(-1);

    	    if ( (state.backtracking==0) )
    	    {	retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    	    	adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
    	    }
        }
        catch (RecognitionException e)
    	{
            // The error is reported, input is resynchronized by Recover, and an error node
            // covering Start to the last consumed token replaces the tree so the caller still gets
            // a node.
            ReportError(e);
            Recover(input,e);
    	retval.Tree = (object)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);
    	}
        finally 
    	{
            // The outcome is memoized in both success and failure, so a failed speculation at this
            // index is not tried again.
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, 9, var_StartIndex); 
            }
            LeaveRule_var();
            
        }
        return retval;
    }
    // $ANTLR end "var"

    [Conditional("ANTLR_TRACE")]
    protected virtual void EnterRule_funcptr() {}
    [Conditional("ANTLR_TRACE")]
    protected virtual void LeaveRule_funcptr() {}

    // $ANTLR start "funcptr"
    // Grammar\ImportCosmicSharp.g:249:1: funcptr : OPENPAREN ( ASTERISK )+ ( funcptr | ( id (idarray+= ARRAYDIM )* ) ) CLOSEPAREN SETOFPAREN (extarray+= ARRAYDIM )* -> ^( FUNCPTR ( funcptr )? ( id )? ^( PTR ( ASTERISK )+ ) ( ^( ARRAY ( $idarray )+ ) )? ( ^( EXTARRAY ( $extarray )+ ) )? ) ;
    /// <exception cref="RecognitionException">
    /// if the input stream isn't consistent with this rule.
    /// </exception>
    [GrammarRule("funcptr")]
    private AstParserRuleReturnScope<object, IToken> funcptr()
    {
        // Trace hook for funcptr, paired with the leave hook in the finally block.
        EnterRule_funcptr();
    	AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
    	retval.Start = input.LT(1);
    	int funcptr_StartIndex = input.Index;
    	object root_0 = null;

    	// These hold the OPENPAREN, CLOSEPAREN and SETOFPAREN tokens; the rewrite rebuilds the
    	// tree without them, so the parentheses never appear in the output.
    	IToken char_literal10=null;
    	IToken ASTERISK11=null;
    	IToken ARRAYDIM13=null;
    	IToken char_literal15=null;
    	IToken char_literal16=null;
    	IToken ARRAYDIM17=null;
    	// ARRAYDIM tokens are split by position: list_idarray gets those after the inner name,
    	// list_extarray those after SETOFPAREN. Both also go into stream_ARRAYDIM, but the rewrite
    	// reads only the two lists.
    	List<IToken> list_idarray=null;
    	List<IToken> list_extarray=null;
    	AstParserRuleReturnScope<object, IToken> funcptr12 = null;
    	AstParserRuleReturnScope<object, IToken> id14 = null;

    	RewriteRuleTokenStream stream_CLOSEPAREN = new RewriteRuleTokenStream(adaptor,"token CLOSEPAREN");
    	RewriteRuleTokenStream stream_OPENPAREN = new RewriteRuleTokenStream(adaptor,"token OPENPAREN");
    	RewriteRuleTokenStream stream_ARRAYDIM = new RewriteRuleTokenStream(adaptor,"token ARRAYDIM");
    	RewriteRuleTokenStream stream_SETOFPAREN = new RewriteRuleTokenStream(adaptor,"token SETOFPAREN");
    	RewriteRuleTokenStream stream_ASTERISK = new RewriteRuleTokenStream(adaptor,"token ASTERISK");
    	RewriteRuleSubtreeStream stream_id = new RewriteRuleSubtreeStream(adaptor,"rule id");
    	RewriteRuleSubtreeStream stream_funcptr = new RewriteRuleSubtreeStream(adaptor,"rule funcptr");
    	try 
    	{
    	    // Memo check under rule index 10, separate from var's entry for the same position.
    	    if (state.backtracking > 0 && AlreadyParsedRule(input, 10))
    	    {
    	    	return retval;
    	    }
    	    // Grammar\ImportCosmicSharp.g:251:3: OPENPAREN ( ASTERISK )+ ( funcptr | ( id (idarray+= ARRAYDIM )* ) ) CLOSEPAREN SETOFPAREN (extarray+= ARRAYDIM )*
    	    {
    	    	// The opening parenthesis is mandatory; var and the recursive call only enter this
    	    	// rule after seeing OPENPAREN.
    	    	char_literal10=(IToken)Match(input,OPENPAREN,Follow._OPENPAREN_in_funcptr1701); if (state.failed) return retval; 
    	    	if (state.backtracking == 0) stream_OPENPAREN.Add(char_literal10);

    	    	// Grammar\ImportCosmicSharp.g:251:13: ( ASTERISK )+
    	    	int cnt6 = 0;
    	    	// One or more asterisks: cnt6 counts matches, and a first non-ASTERISK token with
    	    	// cnt6 still 0 means the parenthesis held no pointer. One asterisk passes; none
    	    	// raises EarlyExitException, or sets state.failed while backtracking.
    	    	do 
    	    	{
    	    	    int alt6 = 2;
    	    	    int LA6_0 = input.LA(1);

    	    	    if ( (LA6_0 == ASTERISK) )
    	    	    {
    	    	        alt6 = 1;
    	    	    }

    	    	    if (alt6 == 1)
    	    	    {
    	    	    	// Grammar\ImportCosmicSharp.g:0:0: ASTERISK
    	    	    	ASTERISK11=(IToken)Match(input,ASTERISK,Follow._ASTERISK_in_funcptr1703); if (state.failed) return retval; 
    	    	    	if (state.backtracking == 0) stream_ASTERISK.Add(ASTERISK11);
    	    	    }
    	    	    else
    	    	    {
    	    	        if ( cnt6 >= 1 ) break;
    	    	        if (state.backtracking > 0) {state.failed = true; return retval;}
    	    	        EarlyExitException eee6 = new EarlyExitException(23, input);
    	    	        throw eee6;
    	    	    }
    	    	    cnt6++;
    	    	} while (true);

    	    	// Grammar\ImportCosmicSharp.g:251:23: ( funcptr | ( id (idarray+= ARRAYDIM )* ) )
    	    	int alt8 = 2;
    	    	// After the asterisks, another OPENPAREN means a nested function pointer, handled
    	    	// by recursion. The same token kinds var accepts for a name mean an id with
    	    	// optional dimensions.
    	    	int LA8_0 = input.LA(1);

    	    	if ( (LA8_0 == OPENPAREN) )
    	    	{
    	    	    alt8 = 1;
    	    	}
    	    	else if ( ((LA8_0 >= ARG && LA8_0 <= ARGUMENT) || LA8_0 == AT || LA8_0 == BITFIELD || (LA8_0 >= FRAME && LA8_0 <= FROM) || LA8_0 == ID || LA8_0 == LINES || LA8_0 == MOVED || LA8_0 == OFFSET || (LA8_0 >= REGA && LA8_0 <= REGX)) )
    	    	{
    	    	    alt8 = 2;
    	    	}
    	    	else 
    	    	{
    	    	    if (state.backtracking > 0) {state.failed = true; return retval;}
    	    	    NoViableAltException nvae_d8s0 =
    	    	        new NoViableAltException("", 25, 0, input);

    	    	    throw nvae_d8s0;
    	    	}
    	    	switch (alt8) 
    	    	{
    	    	    case 1 :
    	    	        // Grammar\ImportCosmicSharp.g:251:24: funcptr
    	    	        {
    	    	        	// Recursion nests one FUNCPTR tree inside another; depth is bounded
    	    	        	// only by the input and the call stack.
    	    	        	PushFollow(Follow._funcptr_in_funcptr1707);
    	    	        	funcptr12 = funcptr();
    	    	        	PopFollow();
    	    	        	if (state.failed) return retval;
    	    	        	if (state.backtracking == 0) stream_funcptr.Add(funcptr12.Tree);

    	    	        }
    	    	        break;
    	    	    case 2 :
    	    	        // Grammar\ImportCosmicSharp.g:251:34: ( id (idarray+= ARRAYDIM )* )
    	    	        {
    	    	        	// Grammar\ImportCosmicSharp.g:251:35: id (idarray+= ARRAYDIM )*
    	    	        	{
    	    	        		// Inner name branch: the id and any dimensions directly after it
    	    	        		// sit inside the parentheses.
    	    	        		PushFollow(Follow._id_in_funcptr1709);
    	    	        		id14 = id();
    	    	        		PopFollow();
    	    	        		if (state.failed) return retval;
    	    	        		if (state.backtracking == 0) stream_id.Add(id14.Tree);
    	    	        		// Grammar\ImportCosmicSharp.g:66:36: (idarray+= ARRAYDIM )*
    	    	        		do 
    	    	        		{
    	    	        		    int alt7 = 2;
    	    	        		    int LA7_0 = input.LA(1);

    	    	        		    if ( (LA7_0 == ARRAYDIM) )
    	    	        		    {
    	    	        		        alt7 = 1;
    	    	        		    }

    	    	        		    if (alt7 != 1)
    	    	        		        break;

    	    	        		    // Grammar\ImportCosmicSharp.g:0:0: idarray+= ARRAYDIM
    	    	        		    ARRAYDIM13=(IToken)Match(input,ARRAYDIM,Follow._ARRAYDIM_in_funcptr1714); if (state.failed) return retval; 
    	    	        		    if (state.backtracking == 0) stream_ARRAYDIM.Add(ARRAYDIM13);

    	    	        		    // The list is created lazily, so it stays null when no
    	    	        		    // dimension follows the name and the rewrite then emits no
    	    	        		    // ARRAY node.
    	    	        		    if (list_idarray == null) list_idarray = new List<IToken>();
    	    	        		    list_idarray.Add(ARRAYDIM13);
    	    	        		} while (true);


    	    	        	}


    	    	        }
    	    	        break;

    	    	}

    	    	// CLOSEPAREN and then SETOFPAREN must follow in that order; a mismatch fails here,
    	    	// or throws outside backtracking.
    	    	char_literal15=(IToken)Match(input,CLOSEPAREN,Follow._CLOSEPAREN_in_funcptr1719); if (state.failed) return retval; 
    	    	if (state.backtracking == 0) stream_CLOSEPAREN.Add(char_literal15);

    	    	char_literal16=(IToken)Match(input,SETOFPAREN,Follow._SETOFPAREN_in_funcptr1721); if (state.failed) return retval; 
    	    	if (state.backtracking == 0) stream_SETOFPAREN.Add(char_literal16);

    	    	// Grammar\ImportCosmicSharp.g:251:68: (extarray+= ARRAYDIM )*
    	    	do 
    	    	{
    	    	    // Zero or more dimensions after SETOFPAREN are collected separately as
    	    	    // extarray, giving the EXTARRAY node.
    	    	    int alt9 = 2;
    	    	    int LA9_0 = input.LA(1);

    	    	    if ( (LA9_0 == ARRAYDIM) )
    	    	    {
    	    	        alt9 = 1;
    	    	    }

    	    	    if (alt9 != 1)
    	    	        break;

    	    	    // Grammar\ImportCosmicSharp.g:0:0: extarray+= ARRAYDIM
    	    	    ARRAYDIM17=(IToken)Match(input,ARRAYDIM,Follow._ARRAYDIM_in_funcptr1726); if (state.failed) return retval; 
    	    	    if (state.backtracking == 0) stream_ARRAYDIM.Add(ARRAYDIM17);

    	    	    if (list_extarray == null) list_extarray = new List<IToken>();
    	    	    list_extarray.Add(ARRAYDIM17);
    	    	} while (true);



    	    	// AST REWRITE
    	    	// elements:          funcptr, id, ASTERISK, idarray, extarray
    	    	// token labels:      
    	    	// rule labels:       retval
    	    	// token list labels: extarray, idarray
    	    	// rule list labels:  
    	    	// wildcard labels: 
    	    	if ( state.backtracking == 0 ) {
    	    	retval.Tree = root_0;
    	    	// Streams built from the label lists keep inner and outer dimensions apart, which
    	    	// stream_ARRAYDIM could not, since it mixes both.
    	    	RewriteRuleTokenStream stream_extarray = new RewriteRuleTokenStream(adaptor, "token extarray", list_extarray);
    	    	RewriteRuleTokenStream stream_idarray = new RewriteRuleTokenStream(adaptor, "token idarray", list_idarray);
    	    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	    	root_0 = (object)adaptor.Nil();
    	    	// 252:3: -> ^( FUNCPTR ( funcptr )? ( id )? ^( PTR ( ASTERISK )+ ) ( ^( ARRAY ( $idarray )+ ) )? ( ^( EXTARRAY ( $extarray )+ ) )? )
    	    	{
    	    	    // Grammar\ImportCosmicSharp.g:253:6: ^( FUNCPTR ( funcptr )? ( id )? ^( PTR ( ASTERISK )+ ) ( ^( ARRAY ( $idarray )+ ) )? ( ^( EXTARRAY ( $extarray )+ ) )? )
    	    	    {
    	    	    // FUNCPTR's children come in fixed order: nested funcptr or id (only one, as
    	    	    // the alternatives exclude each other), PTR, optional ARRAY, optional
    	    	    // EXTARRAY. For one asterisk, a name, one inner and two outer dimensions: id,
    	    	    // PTR over one ASTERISK, ARRAY over one ARRAYDIM, EXTARRAY over two.
    	    	    object root_1 = (object)adaptor.Nil();
    	    	    root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(FUNCPTR, "FUNCPTR"), root_1);

    	    	    // Grammar\ImportCosmicSharp.g:254:6: ( funcptr )?
    	    	    if (stream_funcptr.HasNext)
    	    	    {
    	    	        adaptor.AddChild(root_1, stream_funcptr.NextTree());

    	    	    }
    	    	    stream_funcptr.Reset();
    	    	    // Grammar\ImportCosmicSharp.g:255:6: ( id )?
    	    	    if (stream_id.HasNext)
    	    	    {
    	    	        adaptor.AddChild(root_1, stream_id.NextTree());

    	    	    }
    	    	    stream_id.Reset();
    	    	    // Grammar\ImportCosmicSharp.g:256:6: ^( PTR ( ASTERISK )+ )
    	    	    {
    	    	    object root_2 = (object)adaptor.Nil();
    	    	    root_2 = (object)adaptor.BecomeRoot((object)adaptor.Create(PTR, "PTR"), root_2);

    	    	    // PTR is mandatory here, unlike in var; parsing already required one or more
    	    	    // asterisks, and this check rejects the rewrite if the stream is empty.
    	    	    if ( !(stream_ASTERISK.HasNext) ) {
    	    	        throw new RewriteEarlyExitException();
    	    	    }
    	    	    while ( stream_ASTERISK.HasNext )
    	    	    {
    	    	        adaptor.AddChild(root_2, stream_ASTERISK.NextNode());

    	    	    }
    	    	    stream_ASTERISK.Reset();

    	    	    adaptor.AddChild(root_1, root_2);
    	    	    }
    	    	    // Grammar\ImportCosmicSharp.g:258:6: ( ^( ARRAY ( $idarray )+ ) )?
    	    	    if ( stream_idarray.HasNext )
    	    	    {
    	    	        // Grammar\ImportCosmicSharp.g:0:0: ^( ARRAY ( $idarray )+ )
    	    	        {
    	    	        object root_2 = (object)adaptor.Nil();
    	    	        root_2 = (object)adaptor.BecomeRoot((object)adaptor.Create(ARRAY, "ARRAY"), root_2);

    	    	        if ( !(stream_idarray.HasNext) ) {
    	    	            throw new RewriteEarlyExitException();
    	    	        }
    	    	        while ( stream_idarray.HasNext )
    	    	        {
    	    	            adaptor.AddChild(root_2, stream_idarray.NextNode());

    	    	        }
    	    	        stream_idarray.Reset();

    	    	        adaptor.AddChild(root_1, root_2);
    	    	        }

    	    	    }
    	    	    stream_idarray.Reset();
    	    	    // Grammar\ImportCosmicSharp.g:258:22: ( ^( EXTARRAY ( $extarray )+ ) )?
    	    	    if (stream_extarray.HasNext)
    	    	    {
    	    	        // Grammar\ImportCosmicSharp.g:259:9: ^( EXTARRAY ( $extarray )+ )
    	    	        {
    	    	        object root_2 = (object)adaptor.Nil();
    	    	        root_2 = (object)adaptor.BecomeRoot((object)adaptor.Create(EXTARRAY, "EXTARRAY"), root_2);

    	    	        if ( !(stream_extarray.HasNext) ) {
    	    	            throw new RewriteEarlyExitException();
    	    	        }
    	    	        while ( stream_extarray.HasNext )
    	    	        {
    	    	            adaptor.AddChild(root_2, stream_extarray.NextNode());

    	    	        }
    	    	        stream_extarray.Reset();

    	    	        adaptor.AddChild(root_1, root_2);
    	    	        }

    	    	    }
    	    	    stream_extarray.Reset();

    	    	    // The whole FUNCPTR subtree is the single child of the nil root, so
    	    	    // post-processing makes FUNCPTR the rule's returned tree.
    	    	    adaptor.AddChild(root_0, root_1);
    	    	    }

    	    	}

    	    	retval.Tree = root_0;}
    	    }

    	    // As in var, Stop is the last consumed token, which after a full match is the final
    	    // ARRAYDIM or else SETOFPAREN.
    	    retval.Stop = input.LT(-1);

    	    if ( (state.backtracking==0) )
    	    {	retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    	    	adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
    	    }
        }
        catch (RecognitionException e)
    	{
            // Same recovery as var: report, resynchronize, and return an error node spanning the
            // tokens this rule consumed.
            ReportError(e);
            Recover(input,e);
    	retval.Tree = (object)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);
    	}
        finally 
    	{
            if ( state.backtracking > 0 ) 
            {
            	// Memoized under index 10 on every exit while backtracking, which keeps repeated
            	// speculative attempts at nested parentheses from re-parsing.
            	Memoize(input, 10, funcptr_StartIndex); 
            }
            LeaveRule_funcptr();
            
        }
        return retval;
    }
    // $ANTLR end "funcptr"

    [Conditional("ANTLR_TRACE")]
    protected virtual void EnterRule_datatypepref() {}
    [Conditional("ANTLR_TRACE")]
    protected virtual void LeaveRule_datatypepref() {}

}
}
