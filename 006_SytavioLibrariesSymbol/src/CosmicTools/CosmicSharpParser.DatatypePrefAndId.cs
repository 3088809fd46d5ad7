/*
 * Parses three rules of the Cosmic grammar using the ANTLR 3 runtime. Each rule returns a scope
 * holding its start token, stop token and rewritten tree. datatypepref reads optional
 * ctypespecifier, typespecifier and typemodifier prefixes before a required datatype, and groups
 * any prefixes under one SQM node. idneighbours reads leading asterisks, then an id parsed by the
 * id rule, then trailing ARRAYDIM tokens, and reorders them as the id followed by optional PTR and
 * ARRAY subtrees. All three rules share the memo table while backtracking, build trees only when
 * backtracking is zero, and on a recognition error report it, recover and return an error node.
 */
using System;
using System.Diagnostics;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using Sytavio.Libraries.Symbol.Common;

namespace  Sytavio.Libraries.Symbol.CosmicTools 
{
public partial class CosmicSharpParser : Parser, IParser {

    // $ANTLR start "datatypepref"
    // Cosmic.g:343:1: datatypepref : ( ctypespecifier )? ( typespecifier )? ( typemodifier )? datatype -> ( ^( SQM ( ctypespecifier )? ( typespecifier )? ( typemodifier )? ) )? datatype ;
    [GrammarRule("datatypepref")]
    private AstParserRuleReturnScope<object, IToken> datatypepref() 
    {   
        // The scope is created before anything else so that every early return below still hands
        // back a non-null scope, though without a tree.
        AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
        retval.Start = input.LT(1);
        // The start index is kept for the finally block, which memoizes this rule's outcome at the
        // position where it began.
        int datatypepref_StartIndex = input.Index;
        object root_0 = null;

        AstParserRuleReturnScope<object, IToken> ctypespecifier39 = default(AstParserRuleReturnScope<object, IToken>);        
        AstParserRuleReturnScope<object, IToken> typespecifier40 = default(AstParserRuleReturnScope<object, IToken>);
        AstParserRuleReturnScope<object, IToken> typemodifier41 = default(AstParserRuleReturnScope<object, IToken>);
        AstParserRuleReturnScope<object, IToken> datatype42 = default(AstParserRuleReturnScope<object, IToken>);

        // Rewrite streams collect matched subtrees during parsing so the rewrite step can emit
        // them in a different shape than they were read.
        RewriteRuleSubtreeStream stream_typemodifier = new RewriteRuleSubtreeStream(adaptor,"rule typemodifier");
        RewriteRuleSubtreeStream stream_ctypespecifier = new RewriteRuleSubtreeStream(adaptor,"rule ctypespecifier");
        RewriteRuleSubtreeStream stream_typespecifier = new RewriteRuleSubtreeStream(adaptor,"rule typespecifier");
        RewriteRuleSubtreeStream stream_datatype = new RewriteRuleSubtreeStream(adaptor,"rule datatype");
        try 
    	{
    	    // While backtracking, memo slot 11 records earlier attempts at this input position; if
    	    // one exists, AlreadyParsedRule repositions the input or flags failure and the rule
    	    // returns at once.
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, 11) ) 
    	    {
    	    	return retval; 
    	    }
            // Cosmic.g:344:5: ( ctypespecifier )? ( typespecifier )? ( typemodifier )? datatype
            {
            	// Cosmic.g:344:5: ( ctypespecifier )?
            	int alt17 = 2;
            	int LA17_0 = input.LA(1);

            	// One token of lookahead decides the optional prefix: REGISTER or STATIC enters
            	// ctypespecifier, and any other token leaves alt17 at 2, skipping it.
            	if ( (LA17_0 == REGISTER || LA17_0 == STATIC) )
            	{
            	    alt17 = 1;
            	}
                switch (alt17) 
            	{
            	    case 1 :
            	        // Cosmic.g:0:0: ctypespecifier
            	        {
            	        	// PushFollow records the follow set used for error recovery inside the
            	        	// called rule, and the decrement of _fsp afterwards pops it again.
            	        	PushFollow(Follow._ctypespecifier_in_datatypepref1801);
            	        	ctypespecifier39 = ctypespecifier();
            	        	state._fsp--;

            	        	// state.failed is set only during backtracking, so a failed sub-rule
            	        	// is passed upward by returning immediately.
            	        	if (state.failed) 
            	        	{
            	        	    return retval;
            			    }
            	        	// Subtrees are kept only outside backtracking, because speculative
            	        	// passes throw their results away.
            	        	if ( (state.backtracking == 0) ) 
            	        	{
            	        	  stream_ctypespecifier.Add(ctypespecifier39.Tree);
            	        	}


            	        }
            	        break;

            	}

            	// Cosmic.g:344:21: ( typespecifier )?
            	int alt18 = 2;
            	int LA18_0 = input.LA(1);

            	// The range test depends on the numeric order of the token constants: any token
            	// type from ABSOLUTE through ARGUMENT, or AUTO, enters typespecifier.
            	if ( ((LA18_0 >= ABSOLUTE && LA18_0 <= ARGUMENT) || LA18_0 == AUTO) )
            	{
            	    alt18 = 1;
            	}
                switch (alt18) 
            	{
            	    case 1 :
            	        // Cosmic.g:0:0: typespecifier
            	        {
            	        	PushFollow(Follow._typespecifier_in_datatypepref1804);
            	        	typespecifier40 = typespecifier();
            	        	state._fsp--;

            	        	if (state.failed) 
            	        	{
            	        	    return retval;
            			    }
            	        	if ( (state.backtracking == 0) ) 
            	        	{
            	        	  stream_typespecifier.Add(typespecifier40.Tree);
            	        	}


            	        }
            	        break;

            	}

            	// Cosmic.g:344:36: ( typemodifier )?
            	int alt19 = 2;
            	int LA19_0 = input.LA(1);

            	// SIGNED or UNSIGNED selects typemodifier; any other token skips it.
            	if ( (LA19_0 == SIGNED || LA19_0 == UNSIGNED) )
            	{
            	    alt19 = 1;
            	}
                switch (alt19) 
            	{
            	    case 1 :
            	        // Cosmic.g:0:0: typemodifier
            	        {
            	        	PushFollow(Follow._typemodifier_in_datatypepref1807);
            	        	typemodifier41 = typemodifier();
            	        	state._fsp--;

            	        	if (state.failed) 
            	        	{
            	        	    return retval;
            			    }
            	        	if ( (state.backtracking == 0) ) 
            	        	{
            	        	  stream_typemodifier.Add(typemodifier41.Tree);
            	        	}


            	        }
            	        break;

            	}

            	// datatype has no lookahead guard because it is required; a mismatch surfaces as
            	// failure or as a RecognitionException from inside datatype.
            	PushFollow(Follow._datatype_in_datatypepref1810);
            	datatype42 = datatype();
            	state._fsp--;

            	if (state.failed) 
            	{
            	    return retval;
            	}
            	if ( (state.backtracking == 0) ) 
            	{
            	  stream_datatype.Add(datatype42.Tree);
            	}
            	// AST REWRITE
            	// elements:          ctypespecifier, typespecifier, typemodifier, datatype
            	// rule labels:       retval
            	if ( (state.backtracking == 0) ) 
            	{
            	retval.Tree = root_0;
            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

            	// The new nil root collects the rewritten children in order, with SQM first when
            	// any prefix was seen, followed by the datatype tree.
            	root_0 = (object)adaptor.Nil();
            	// 345:7: -> ( ^( SQM ( ctypespecifier )? ( typespecifier )? ( typemodifier )? ) )? datatype
            	{
            	    // ( ^( SQM ( ctypespecifier )? ( typespecifier )? ( typemodifier )? ) )?
            	    if ( stream_typespecifier.HasNext || stream_typemodifier.HasNext || stream_ctypespecifier.HasNext )
            	    {
            	    // This block runs only when at least one prefix was collected. For example,
            	    // with ctypespecifier and typemodifier present but no typespecifier, SQM gets
            	    // two children, and root_0 holds SQM followed by the datatype subtree.
            	    object root_1 = (object)adaptor.Nil();
            	    root_1 = (object)adaptor.BecomeRoot(adaptor.Create(SQM, "SQM"), root_1);

            	    // ( ctypespecifier )?
            	    if ( stream_ctypespecifier.HasNext )
            	    {
            	        adaptor.AddChild(root_1, stream_ctypespecifier.NextTree());

            	    }
            	    // Reset rewinds a stream after use; the resets at 188–190 repeat this for the
            	    // case where the SQM block was skipped entirely.
            	    stream_ctypespecifier.Reset();
            	    // ( typespecifier )?
            	    if ( stream_typespecifier.HasNext )
            	    {
            	        adaptor.AddChild(root_1, stream_typespecifier.NextTree());

            	    }
            	    stream_typespecifier.Reset();
            	    // ( typemodifier )?
            	    if ( stream_typemodifier.HasNext )
            	    {
            	        adaptor.AddChild(root_1, stream_typemodifier.NextTree());

            	    }
            	    stream_typemodifier.Reset();

            	    adaptor.AddChild(root_0, root_1);
            	    }
            	    stream_typespecifier.Reset();
            	    stream_typemodifier.Reset();
            	    stream_ctypespecifier.Reset();

            	    // Exactly one datatype subtree is present here, because reaching this point
            	    // means datatype matched.
            	    adaptor.AddChild(root_0, stream_datatype.NextTree());

            	}

            	retval.Tree = root_0; }
            }

            // LT(-1) is the last token consumed, so Start and Stop bracket everything this rule
            // read.
            retval.Stop = input.LT(-1);

            // RulePostProcessing collapses a nil root with a single child into that child, and the
            // token boundaries are then attached to the final tree.
            if ( (state.backtracking == 0) )
            {	retval.Tree = adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);}
        }

        catch (RecognitionException re) 
    	{
            // The error is reported, Recover resynchronises the input, and the tree becomes an
            // error node spanning from the start token to the last consumed token.
            ReportError(re);
            Recover(input, re);
    	retval.Tree = (object)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);

        }
    	finally 
    	{
            // The outcome is memoized in slot 11 whether it succeeded or failed, so a later
            // backtracking attempt at the same index can skip the work.
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, 11, datatypepref_StartIndex); 
            }
        }
        return retval;
    } // $ANTLR end "datatypepref"

    /// <summary>
    /// These hooks are empty, and the Conditional attribute removes calls to them unless
    /// ANTLR_TRACE is defined.
    /// </summary>
    [Conditional("ANTLR_TRACE")]
    protected virtual void EnterRule_idneighbours() {}
    [Conditional("ANTLR_TRACE")]
    protected virtual void LeaveRule_idneighbours() {}

    // $ANTLR start "idneighbours"
    // Cosmic.g:356:1: idneighbours : ( ASTERISK )* id ( ARRAYDIM )* -> id ( ^( PTR ( ASTERISK )+ ) )? ( ^( ARRAY ( ARRAYDIM )+ ) )? ;
    [GrammarRule("idneighbours")]
    private AstParserRuleReturnScope<object, IToken> idneighbours() 
    {   
        // The enter hook is paired with the leave hook in the finally block, so a trace sees both
        // even when an error occurs.
        EnterRule_idneighbours();
        AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
        retval.Start = input.LT(1);
        int idneighbours_StartIndex = input.Index;
        object root_0 = null;

        IToken ASTERISK48 = default(IToken);
        IToken ARRAYDIM50 = default(IToken);
        AstParserRuleReturnScope<object, IToken> id49 = default(AstParserRuleReturnScope<object, IToken>);

        RewriteRuleTokenStream stream_ARRAYDIM = new RewriteRuleTokenStream(adaptor,"token ARRAYDIM");
        RewriteRuleTokenStream stream_ASTERISK = new RewriteRuleTokenStream(adaptor,"token ASTERISK");
        RewriteRuleSubtreeStream stream_id = new RewriteRuleSubtreeStream(adaptor,"rule id");
        try 
    	{
    	    // Memo slot 12 belongs to this rule, and the same early-exit rule applies as in
    	    // datatypepref.
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, 12) ) 
    	    {
    	    	return retval; 
    	    }
            // Cosmic.g:357:5: ( ASTERISK )* id ( ARRAYDIM )*
            {
            	// Cosmic.g:357:5: ( ASTERISK )*
            	do 
            	{
            	    // The do/while with goto loop20 matches zero or more ASTERISK tokens and stops
            	    // at the first token of any other type.
            	    int alt20 = 2;
            	    int LA20_0 = input.LA(1);

            	    if ( (LA20_0 == ASTERISK) )
            	    {
            	        alt20 = 1;
            	    }


            	    switch (alt20) 
            		{
            			case 1 :
            			    // Cosmic.g:357:5: ASTERISK
            			    {
            			    	// Match consumes the expected token; a mismatch while backtracking
            			    	// sets failed instead of throwing.
            			    	ASTERISK48 = (IToken)Match(input,ASTERISK,Follow._ASTERISK_in_idneighbours1863); if (state.failed) 
            			    	{
            			    	    return retval;
            					    }
            			    	if ( (state.backtracking == 0) )
            			    	{
            			    	stream_ASTERISK.Add(ASTERISK48);
            			    	}


            			    }
            			    break;

            			default:
            			    goto loop20;
            	    }
            	} while (true);

            	loop20:
            		;	// Stops C# compiler whinging that label 'loop20' has no statements

            	// The id is mandatory and sits between the two optional loops.
            	PushFollow(Follow._id_in_idneighbours1866);
            	id49 = id();
            	state._fsp--;

            	if (state.failed) 
            	{
            	    return retval;
            	}
            	if ( (state.backtracking == 0) ) 
            	{
            	  stream_id.Add(id49.Tree);
            	}
            	// Cosmic.g:357:13: ( ARRAYDIM )*
            	do 
            	{
            	    // The second loop gathers zero or more ARRAYDIM tokens after the id in the
            	    // same way.
            	    int alt21 = 2;
            	    int LA21_0 = input.LA(1);

            	    if ( (LA21_0 == ARRAYDIM) )
            	    {
            	        alt21 = 1;
            	    }


            	    switch (alt21) 
            		{
            			case 1 :
            			    // Cosmic.g:357:13: ARRAYDIM
            			    {
            			    	ARRAYDIM50 = (IToken)Match(input,ARRAYDIM,Follow._ARRAYDIM_in_idneighbours1868); if (state.failed) 
            			    	{
            			    	    return retval;
            					    }
            			    	if ( (state.backtracking == 0) )
            			    	{
            			    	stream_ARRAYDIM.Add(ARRAYDIM50);
            			    	}


            			    }
            			    break;

            			default:
            			    goto loop21;
            	    }
            	} while (true);

            	loop21:
            		;	// Stops C# compiler whinging that label 'loop21' has no statements

            	// AST REWRITE
            	// elements:          ARRAYDIM, id, ASTERISK
            	// rule labels:       retval
            	if ( (state.backtracking == 0) ) 
            	{
            	retval.Tree = root_0;
            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

            	root_0 = (object)adaptor.Nil();
            	// 358:5: -> id ( ^( PTR ( ASTERISK )+ ) )? ( ^( ARRAY ( ARRAYDIM )+ ) )?
            	{
            	    // The id is emitted first even though the asterisks came before it in the
            	    // input. For example, ASTERISK ASTERISK id ARRAYDIM becomes id, PTR(ASTERISK
            	    // ASTERISK), ARRAY(ARRAYDIM).
            	    adaptor.AddChild(root_0, stream_id.NextTree());
            	    // ( ^( PTR ( ASTERISK )+ ) )?
            	    if ( stream_ASTERISK.HasNext )
            	    {
            	        {
            	        // PTR is built only when at least one asterisk was matched, and the loop
            	        // drains every one of them, so the child count equals the pointer depth.
            	        object root_1 = (object)adaptor.Nil();
            	        root_1 = (object)adaptor.BecomeRoot(adaptor.Create(PTR, "PTR"), root_1);

            	        while ( stream_ASTERISK.HasNext )
            	        {
            	            adaptor.AddChild(root_1, stream_ASTERISK.NextNode());

            	        }
            	        stream_ASTERISK.Reset();

            	        adaptor.AddChild(root_0, root_1);
            	        }

            	    }
            	    stream_ASTERISK.Reset();
            	    // ( ^( ARRAY ( ARRAYDIM )+ ) )?
            	    if ( stream_ARRAYDIM.HasNext )
            	    {
            	        {
            	        // ARRAY is likewise added only when at least one ARRAYDIM was seen,
            	        // keeping every dimension token as a child in input order.
            	        object root_1 = (object)adaptor.Nil();
            	        root_1 = (object)adaptor.BecomeRoot(adaptor.Create(ARRAY, "ARRAY"), root_1);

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

            	retval.Tree = root_0; }
            }

            retval.Stop = input.LT(-1);

            if ( (state.backtracking == 0) )
            {	retval.Tree = adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);}
        }

        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input, re);
    	retval.Tree = (object)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);

        }
    	finally 
    	{
            LeaveRule_idneighbours();
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, 12, idneighbours_StartIndex); 
            }
        }
        return retval;
    } // $ANTLR end "idneighbours"
    [Conditional("ANTLR_TRACE")]
    protected virtual void EnterRule_id() {}
    [Conditional("ANTLR_TRACE")]
    protected virtual void LeaveRule_id() {}

    // $ANTLR start "id"
    [GrammarRule("id")]
    private AstParserRuleReturnScope<object, IToken> id() 
    {   
        // id matches a single token and has no rewrite, so the tree is just that token under a nil
        // root.
        EnterRule_id();
        AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
        retval.Start = input.LT(1);
        int id_StartIndex = input.Index;
        object root_0 = null;

        IToken set51 = null;

        try 
    	{
    	    // Memo slot 13 belongs to this rule.
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, 13) ) 
    	    {
    	    	return retval; 
    	    }
            {
            	root_0 = (object)adaptor.Nil();

            	// The token is captured before the test so it is still available after Consume
            	// advances the input.
            	set51 = (IToken)input.LT(1);
            	// Membership is tested by token-type ranges and single values; because the ranges
            	// rely on the numeric order of the constants, renumbering tokens changes which
            	// ones count as an id.
            	if ( (input.LA(1) >= ARG && input.LA(1) <= ARGUMENT) || input.LA(1) == AT || input.LA(1) == BITFIELD || (input.LA(1) >= FRAME && input.LA(1) <= FROM) || input.LA(1) == ID || input.LA(1) == LINES || input.LA(1) == MOVED || input.LA(1) == OFFSET || (input.LA(1) >= REGA && input.LA(1) <= REGX) ) 
            	{
            	    input.Consume();
            	    if ( (state.backtracking == 0) )
            	    {
            	    adaptor.AddChild(root_0, (object)adaptor.Create(set51));
            	    }
            	    // A successful match clears errorRecovery, so later errors are reported again,
            	    // and clears failed.
            	    state.errorRecovery = false;state.failed = false;
            	}
            	else 
            	{
            	    // While backtracking, a mismatch only flags failure; otherwise a
            	    // MismatchedSetException is thrown, caught below, reported and recovered.
            	    if (state.backtracking > 0) {state.failed = true; return retval;}
            	    MismatchedSetException mse = new MismatchedSetException(null,input);
            	    throw mse;
            	}


            }

            retval.Stop = input.LT(-1);

            if ( (state.backtracking == 0) )
            {	retval.Tree = adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);}
        }

        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input, re);
    	retval.Tree = (object)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);

        }
    	finally 
    	{
            LeaveRule_id();
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, 13, id_StartIndex); 
            }
        }
        return retval;
    } // $ANTLR end "id"

    /// <summary>
    /// The trace hooks for datatype follow the same pattern and do nothing unless ANTLR_TRACE is
    /// defined.
    /// </summary>
    [Conditional("ANTLR_TRACE")]
    protected virtual void EnterRule_datatype() {}
    [Conditional("ANTLR_TRACE")]
    protected virtual void LeaveRule_datatype() {}
}
}
