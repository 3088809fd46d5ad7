/*
 * Parses two grammar rules with the ANTLR 3 runtime and turns each match into an abstract syntax
 * tree. register reads a register annotation and returns a REG node that holds only the register
 * tokens; the forms are REGISTER followed by REGA, REGX or REGX COLON REGA, or UNKNOWN REGISTER.
 * structunion reads an optional storage and type prefix, a struct or union keyword with an
 * optional name, a braced member list that opens with a newline, and trailing neighbour data, and
 * rewrites it into SQM, COMPLEXDATATYPE, neighbour and MEMBERS subtrees. Both rules share the
 * parser's input stream, tree adaptor and backtracking state. While backtracking, they only test
 * for a match, build no tree, and memoize the outcome by rule index and start position.
 */
using Sytavio.Libraries.Symbol.Common;
using System;
using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace  Sytavio.Libraries.Symbol.CosmicTools 
{
public partial class CosmicSharpParser : Parser, Sytavio.Libraries.Symbol.Common.IParser
{
    /// <summary>
    /// Trace hook for entering register. The Conditional attribute drops calls to it unless
    /// ANTLR_TRACE is defined, so an override has effect only in such builds.
    /// </summary>
    [System.Diagnostics.Conditional("ANTLR_TRACE")]
    protected virtual void EnterRule_register() {}
    /// <summary>
    /// Matching exit hook, called from the finally block so it runs after success, failure and
    /// caught errors alike.
    /// </summary>
    [System.Diagnostics.Conditional("ANTLR_TRACE")]
    protected virtual void LeaveRule_register() {}

    // $ANTLR start "register"
    [GrammarRule("register")]
    private Antlr.Runtime.AstParserRuleReturnScope<object, Antlr.Runtime.IToken> register()
    {
    	// Hooks and trace calls run first so the finally block can pair each one with its leave
    	// call. The number 6 is this rule's index and also its memo key.
    	EnterRule_register();
        EnterRule("register", 6);
        TraceIn("register", 6);
        Antlr.Runtime.AstParserRuleReturnScope<object, Antlr.Runtime.IToken> retval = new Antlr.Runtime.AstParserRuleReturnScope<object, Antlr.Runtime.IToken>();
        // Start records the first token of the rule so the finished tree, or an error node, can be
        // tied back to its input span.
        retval.Start = input.LT(1);
        // Token index at entry, the position under which Memoize stores this attempt while
        // backtracking.
        int register_StartIndex = input.Index;
        object root_0 = null;

        // Only these three labelled tokens reach the rewritten tree; REGISTER and COLON tokens are
        // matched but do not appear in it.
        IToken rega = null;
        IToken regx = null;
        IToken regu = null;
        IToken REGISTER6 = null;
        IToken COLON7 = null;
        IToken REGISTER8 = null;

        RewriteRuleTokenStream stream_COLON = new RewriteRuleTokenStream(adaptor,"token COLON");
        RewriteRuleTokenStream stream_REGX = new RewriteRuleTokenStream(adaptor,"token REGX");
        RewriteRuleTokenStream stream_UNKNOWN = new RewriteRuleTokenStream(adaptor,"token UNKNOWN");
        RewriteRuleTokenStream stream_REGA = new RewriteRuleTokenStream(adaptor,"token REGA");
        RewriteRuleTokenStream stream_REGISTER = new RewriteRuleTokenStream(adaptor,"token REGISTER");
        try 
    	{
    	    // If backtracking has already tried this rule at this position, the memo either marks
    	    // failure or moves the input past the earlier match, and the rule returns without
    	    // doing the work again.
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, 6) ) 
    	    {
    	    	return retval;
    	    }
            // ( REGISTER ( rega= REGA | regx= REGX | regx= REGX COLON rega= REGA ) | regu= UNKNOWN REGISTER )
            int alt12 = 2;
            // One token of lookahead picks the alternative: REGISTER starts the register-first
            // form and UNKNOWN starts the UNKNOWN REGISTER form.
            int LA12_0 = input.LA(1);

            if ( (LA12_0 == REGISTER) )
            {
                alt12 = 1;
            }
            else if ( (LA12_0 == UNKNOWN) )
            {
                alt12 = 2;
            }
            else 
            {
                // While backtracking, a mismatch only sets state.failed so the caller can try
                // another path. Outside backtracking, the NoViableAltException is handled by the
                // catch block below.
                if ( state.backtracking > 0 ) {state.failed = true; return retval;}
                NoViableAltException nvae_d12s0 =
                    new NoViableAltException("", 12, 0, input);

                throw nvae_d12s0;
            }
            switch (alt12) 
            {
                case 1 :
                    // REGISTER ( rega= REGA | regx= REGX | regx= REGX COLON rega= REGA )
                    {
                    	// Each Match consumes one token of the expected type. On a mismatch during
                    	// backtracking it sets state.failed, which is checked at once so nothing
                    	// after it runs.
                    	REGISTER6=(IToken)Match(input,REGISTER,Follow._REGISTER_in_register1236); if (state.failed) return retval; 
                    	if ( (state.backtracking==0) ) stream_REGISTER.Add(REGISTER6);

                    	int alt11 = 3;
                    	int LA11_0 = input.LA(1);

                    	if ( (LA11_0 == REGA) )
                    	{
                    	    alt11 = 1;
                    	}
                    	else if ( (LA11_0 == REGX) )
                    	{
                    	    // REGX alone does not settle the choice, so a second token decides it.
                    	    // A COLON means the REGX COLON REGA pair, while end of input (-1) or
                    	    // NEWLINE means REGX alone. For example, REGISTER REGX NEWLINE takes
                    	    // alternative 2, and REGISTER REGX COLON REGA takes alternative 3.
                    	    int LA11_2 = input.LA(2);

                    	    if ( (LA11_2 == COLON) )
                    	    {
                    	        alt11 = 3;
                    	    }
                    	    else if ( (LA11_2 == -1 || LA11_2 == NEWLINE) )
                    	    {
                    	        alt11 = 2;
                    	    }
                    	    else 
                    	    {
                    	        // Any other token after REGX is not accepted by this rule.
                    	        if ( state.backtracking > 0 ) {state.failed = true; return retval;}
                    	        NoViableAltException nvae_d11s2 =
                    	            new NoViableAltException("", 11, 2, input);

                    	        throw nvae_d11s2;
                    	    }
                    	}
                    	else 
                    	{
                    	    // After REGISTER, only REGA or REGX is accepted.
                    	    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
                    	    NoViableAltException nvae_d11s0 =
                    	        new NoViableAltException("", 11, 0, input);

                    	    throw nvae_d11s0;
                    	}
                    	switch (alt11) 
                    	{
                    	    case 1 :
                    	        // rega= REGA
                    	        {
                    	        	rega=(IToken)Match(input,REGA,Follow._REGA_in_register1241); if (state.failed) return retval; 
                    	        	if ( (state.backtracking==0) ) stream_REGA.Add(rega);

                    	        }
                    	        break;
                    	    case 2 :
                    	        // regx= REGX
                    	        {
                    	        	regx=(IToken)Match(input,REGX,Follow._REGX_in_register1245); if (state.failed) return retval; 
                    	        	if ( (state.backtracking==0) ) stream_REGX.Add(regx);

                    	        }
                    	        break;
                    	    case 3 :
                    	        // regx= REGX COLON rega= REGA
                    	        {
                    	        	// In this form both labels are set, so the tree receives both
                    	        	// register tokens.
                    	        	regx=(IToken)Match(input,REGX,Follow._REGX_in_register1249); if (state.failed) return retval; 
                    	        	if ( (state.backtracking==0) ) stream_REGX.Add(regx);

                    	        	COLON7=(IToken)Match(input,COLON,Follow._COLON_in_register1251); if (state.failed) return retval; 
                    	        	if ( (state.backtracking==0) ) stream_COLON.Add(COLON7);

                    	        	rega=(IToken)Match(input,REGA,Follow._REGA_in_register1255); if (state.failed) return retval; 
                    	        	if ( (state.backtracking==0) ) stream_REGA.Add(rega);

                    	        }
                    	        break;

                    	}

                    }
                    break;
                case 2 :
                    // regu= UNKNOWN REGISTER
                    {
                    	// The UNKNOWN token is kept under the regu label; the REGISTER after it
                    	// only has to be present.
                    	regu=(IToken)Match(input,UNKNOWN,Follow._UNKNOWN_in_register1262); if (state.failed) return retval; 
                    	if ( (state.backtracking==0) ) stream_UNKNOWN.Add(regu);

                    	REGISTER8=(IToken)Match(input,REGISTER,Follow._REGISTER_in_register1264); if (state.failed) return retval; 
                    	if ( (state.backtracking==0) ) stream_REGISTER.Add(REGISTER8);

                    }
                    break;

            }


            // AST REWRITE
            // elements:          regx, regu, rega
            // token labels:      regx, regu, rega
            // rule labels:       retval
            if ( (state.backtracking==0) ) {
            // The tree is built only when not backtracking, since a speculative pass throws its
            // result away.
            retval.Tree = root_0;
            // Each label stream wraps one labelled token. A label left null gives an empty stream,
            // which is how the optional children below get skipped.
            RewriteRuleTokenStream stream_regx = new RewriteRuleTokenStream(adaptor, "token regx", regx);
            RewriteRuleTokenStream stream_regu = new RewriteRuleTokenStream(adaptor, "token regu", regu);
            RewriteRuleTokenStream stream_rega = new RewriteRuleTokenStream(adaptor, "token rega", rega);
            RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

            // Nil makes a list root. The REG node becomes the real root and is added to that list,
            // so RulePostProcessing can unwrap a list with one child.
            root_0 = (object)adaptor.Nil();
            // -> ^( REG ( $rega)? ( $regx)? ( $regu)? )
            {
                object root_1 = (object)adaptor.Nil();
                root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(REG, "REG"), root_1);

                // Children are added in the fixed order rega, regx, regu, not in input order.
                // REGISTER REGX COLON REGA yields ^(REG REGA REGX), REGISTER REGA yields ^(REG
                // REGA), and UNKNOWN REGISTER yields ^(REG UNKNOWN).
                if ( stream_rega.HasNext )
                {
                    adaptor.AddChild(root_1, stream_rega.NextNode());

                }
                stream_rega.Reset();
                if ( stream_regx.HasNext )
                {
                    adaptor.AddChild(root_1, stream_regx.NextNode());

                }
                stream_regx.Reset();
                if ( stream_regu.HasNext )
                {
                    adaptor.AddChild(root_1, stream_regu.NextNode());

                }
                stream_regu.Reset();

                adaptor.AddChild(root_0, root_1);
            }

            retval.Tree = root_0;}

            // Stop is the last token consumed, LT(-1), which closes the span opened by Start.
            retval.Stop = input.LT(-1);

            if ( (state.backtracking==0) )
            {	retval.Tree = (object)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);}
        }

        catch (RecognitionException e)
    	{
            // A syntax error is reported, Recover skips tokens to resynchronize, and the caller
            // receives an error node from Start to the last consumed token instead of an
            // exception.
            ReportError(e);
            Recover(input,e);
    	retval.Tree = (object)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);

        }
        finally 
    	{
            TraceOut("register", 6);
            LeaveRule("register", 6);
            LeaveRule_register();
            // Memoizing only while backtracking lets a later attempt at the same start index reuse
            // this result through AlreadyParsedRule.
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, 6, register_StartIndex);
            }
        }
        return retval;
    }
    // $ANTLR end "register"

    [System.Diagnostics.Conditional("ANTLR_TRACE")]
    protected virtual void EnterRule_structunion() {}
    [System.Diagnostics.Conditional("ANTLR_TRACE")]
    protected virtual void LeaveRule_structunion() {}

    // $ANTLR start "structunion"
    [GrammarRule("structunion")]
    private Antlr.Runtime.AstParserRuleReturnScope<object, Antlr.Runtime.IToken> structunion()
    {
    	EnterRule_structunion();
        // Rule index 7 keys this rule's memo entries and trace output.
        EnterRule("structunion", 7);
        TraceIn("structunion", 7);
        Antlr.Runtime.AstParserRuleReturnScope<object, Antlr.Runtime.IToken> retval = new Antlr.Runtime.AstParserRuleReturnScope<object, Antlr.Runtime.IToken>();
        retval.Start = input.LT(1);
        int structunion_StartIndex = input.Index;
        object root_0 = null;

        IToken OPENCURBRACKET12 = null;
        IToken NEWLINE13 = null;
        IToken CLOSECURBRACKET15 = null;
        // Sub-rule results. Each carries its own Tree, which is added to a subtree stream for the
        // rewrite.
        Antlr.Runtime.AstParserRuleReturnScope<object, Antlr.Runtime.IToken> ctypespecifier9 = null;
        Antlr.Runtime.AstParserRuleReturnScope<object, Antlr.Runtime.IToken> typespecifier10 = null;
        Antlr.Runtime.AstParserRuleReturnScope<object, Antlr.Runtime.IToken> structuniondt11 = null;
        Antlr.Runtime.AstParserRuleReturnScope<object, Antlr.Runtime.IToken> id14 = null;
        Antlr.Runtime.AstParserRuleReturnScope<object, Antlr.Runtime.IToken> structunionbody16 = null;
        Antlr.Runtime.AstParserRuleReturnScope<object, Antlr.Runtime.IToken> idneighbours17 = null;

        RewriteRuleTokenStream stream_NEWLINE = new RewriteRuleTokenStream(adaptor,"token NEWLINE");
        RewriteRuleTokenStream stream_CLOSECURBRACKET = new RewriteRuleTokenStream(adaptor,"token CLOSECURBRACKET");
        RewriteRuleTokenStream stream_OPENCURBRACKET = new RewriteRuleTokenStream(adaptor,"token OPENCURBRACKET");
        RewriteRuleSubtreeStream stream_id = new RewriteRuleSubtreeStream(adaptor,"rule id");
        RewriteRuleSubtreeStream stream_structunionbody = new RewriteRuleSubtreeStream(adaptor,"rule structunionbody");
        RewriteRuleSubtreeStream stream_idneighbours = new RewriteRuleSubtreeStream(adaptor,"rule idneighbours");
        RewriteRuleSubtreeStream stream_ctypespecifier = new RewriteRuleSubtreeStream(adaptor,"rule ctypespecifier");
        RewriteRuleSubtreeStream stream_typespecifier = new RewriteRuleSubtreeStream(adaptor,"rule typespecifier");
        RewriteRuleSubtreeStream stream_structuniondt = new RewriteRuleSubtreeStream(adaptor,"rule structuniondt");
        try 
    	{
    	    // The same memo shortcut as in register, here keyed by index 7.
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, 7) ) 
    	    {
    	    	return retval;
    	    }
            // ( ctypespecifier )? ( typespecifier )? structuniondt ( id )? OPENCURBRACKET NEWLINE ( ( CLOSECURBRACKET )=> | ( structunionbody )+ ) CLOSECURBRACKET idneighbours
            {
            	// ( ctypespecifier )?
            	int alt22 = 2;
            	int LA22_0 = input.LA(1);

            	// STATIC or REGISTER starts the optional ctypespecifier, and any other token skips
            	// it. Because REGISTER can begin it, a leading register keyword is consumed here,
            	// before the type.
            	if ( (LA22_0 == STATIC || LA22_0 == REGISTER) )
            	{
            	    alt22 = 1;
            	}
            	switch (alt22) 
            	{
            	    case 1 :
            	        // ctypespecifier
            	        {
            	        	PushFollow(Follow._ctypespecifier_in_structunion1318);
            	        	ctypespecifier9 = ctypespecifier();
            	        	PopFollow();
            	        	if (state.failed) return retval;
            	        	if ( state.backtracking == 0 ) stream_ctypespecifier.Add(ctypespecifier9.Tree);

            	        }
            	        break;

            	}

            	// ( typespecifier )?
            	int alt23 = 2;
            	int LA23_0 = input.LA(1);

            	// The optional typespecifier is taken when the token lies in the ABSOLUTE to
            	// ARGUMENT range or is AUTO. The range test depends on the numeric order of the
            	// token type constants.
            	if ( ((LA23_0 >= ABSOLUTE && LA23_0 <= ARGUMENT) || LA23_0 == AUTO) )
            	{
            	    alt23 = 1;
            	}
            	switch (alt23) 
            	{
            	    case 1 :
            	        // typespecifier
            	        {
            	        	PushFollow(Follow._typespecifier_in_structunion1321);
            	        	typespecifier10 = typespecifier();
            	        	PopFollow();
            	        	if (state.failed) return retval;
            	        	if ( state.backtracking == 0 ) stream_typespecifier.Add(typespecifier10.Tree);

            	        }
            	        break;

            	}

            	// structuniondt is required; its result later becomes the root of the type
            	// subtree.
            	PushFollow(Follow._structuniondt_in_structunion1324);
            	structuniondt11 = structuniondt();
            	PopFollow();
            	if (state.failed) return retval;
            	if ( state.backtracking == 0 ) stream_structuniondt.Add(structuniondt11.Tree);
            	// ( id )?
            	int alt24 = 2;
            	int LA24_0 = input.LA(1);

            	// The optional name accepts ID and also several keyword token types such as AT,
            	// OFFSET, BITFIELD and the REGA to REGX range, so names that match those words
            	// still parse. The ranges rely on the order of the token constants.
            	if ( ((LA24_0 >= ARG && LA24_0 <= ARGUMENT) || LA24_0 == AT || LA24_0 == BITFIELD || (LA24_0 >= FRAME && LA24_0 <= FROM) || LA24_0 == ID || LA24_0 == LINES || LA24_0 == MOVED || LA24_0 == OFFSET || (LA24_0 >= REGA && LA24_0 <= REGX)) )
            	{
            	    alt24 = 1;
            	}
            	switch (alt24) 
            	{
            	    case 1 :
            	        // id
            	        {
            	        	PushFollow(Follow._id_in_structunion1326);
            	        	id14 = id();
            	        	PopFollow();
            	        	if (state.failed) return retval;
            	        	if ( state.backtracking == 0 ) stream_id.Add(id14.Tree);

            	        }
            	        break;

            	}

            	// The opening brace must be followed directly by NEWLINE, so a brace with its
            	// first member on the same line fails to match.
            	OPENCURBRACKET12=(IToken)Match(input,OPENCURBRACKET,Follow._OPENCURBRACKET_in_structunion1329); if (state.failed) return retval; 
            	if ( (state.backtracking==0) ) stream_OPENCURBRACKET.Add(OPENCURBRACKET12);

            	NEWLINE13=(IToken)Match(input,NEWLINE,Follow._NEWLINE_in_structunion1331); if (state.failed) return retval; 
            	if ( (state.backtracking==0) ) stream_NEWLINE.Add(NEWLINE13);

            	// ( ( CLOSECURBRACKET )=> | ( structunionbody )+ )
            	int alt26 = 2;
            	int LA26_0 = input.LA(1);

            	// An empty body is allowed only when the next token is CLOSECURBRACKET and the
            	// syntactic predicate confirms it. EvaluatePredicate runs the fragment
            	// speculatively and then rewinds the input. Alternative 1 then matches nothing.
            	if ( (LA26_0 == CLOSECURBRACKET) && (EvaluatePredicate(synpred24_CosmicSharp_fragment)) )
            	{
            	    alt26 = 1;
            	}
            	else if ( ((LA26_0 >= ABSOLUTE && LA26_0 <= ARGUMENT) || (LA26_0 >= AUTO && LA26_0 <= CHAR) || LA26_0 == DOUBLE || LA26_0 == FLOAT || LA26_0 == INT || LA26_0 == LONG || LA26_0 == OPENPAREN || LA26_0 == REGISTER || LA26_0 == SHORT || LA26_0 == SIGNED || (LA26_0 >= STATIC && LA26_0 <= STRUCT) || LA26_0 == UNION || LA26_0 == UNSIGNED || LA26_0 == VOID) )
            	{
            	    // Otherwise the token must be one that can start a member declaration, such as
            	    // a type keyword, STRUCT, UNION, REGISTER or OPENPAREN.
            	    alt26 = 2;
            	}
            	else 
            	{
            	    // Any other token after the opening line fails the rule.
            	    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
            	    NoViableAltException nvae_d17s0 =
            	        new NoViableAltException("", 17, 0, input);

            	    throw nvae_d17s0;
            	}
            	switch (alt26) 
            	{
            	    case 2 :
            	        // ( structunionbody )+
            	        {
            	        	// cnt25 counts the members matched. The loop ends once the next token
            	        	// cannot start another member, and a count of zero raises
            	        	// EarlyExitException, or fails while backtracking.
            	        	int cnt25 = 0;
            	        	while (true)
            	        	{
            	        	    int alt25 = 2;
            	        	    int LA25_0 = input.LA(1);

            	        	    if ( ((LA25_0 >= ABSOLUTE && LA25_0 <= ARGUMENT) || (LA25_0 >= AUTO && LA25_0 <= CHAR) || LA25_0 == DOUBLE || LA25_0 == FLOAT || LA25_0 == INT || LA25_0 == LONG || LA25_0 == OPENPAREN || LA25_0 == REGISTER || LA25_0 == SHORT || LA25_0 == SIGNED || (LA25_0 >= STATIC && LA25_0 <= STRUCT) || LA25_0 == UNION || LA25_0 == UNSIGNED || LA25_0 == VOID) )
            	        	    {
            	        	        alt25 = 1;
            	        	    }

            	        	    if ( alt25 != 1 )
            	        	    {
            	        	        if ( cnt25 >= 1 ) break;

            	        	        if ( state.backtracking > 0 ) {state.failed = true; return retval;}
            	        	        EarlyExitException eee16 =
            	        	            new EarlyExitException(16, input);
            	        	        throw eee16;
            	        	    }

            	        	    // structunionbody
            	        	    PushFollow(Follow._structunionbody_in_structunion1341);
            	        	    structunionbody16 = structunionbody();
            	        	    PopFollow();
            	        	    if (state.failed) return retval;
            	        	    if ( state.backtracking == 0 ) stream_structunionbody.Add(structunionbody16.Tree);

            	        	    cnt25++;
            	        	}
            	        }
            	        break;

            	}

            	// After the members, both the closing brace and the idneighbours trailer are
            	// required.
            	CLOSECURBRACKET15=(IToken)Match(input,CLOSECURBRACKET,Follow._CLOSECURBRACKET_in_structunion1345); if (state.failed) return retval; 
            	if ( (state.backtracking==0) ) stream_CLOSECURBRACKET.Add(CLOSECURBRACKET15);

            	PushFollow(Follow._idneighbours_in_structunion1347);
            	idneighbours17 = idneighbours();
            	PopFollow();
            	if (state.failed) return retval;
            	if ( state.backtracking == 0 ) stream_idneighbours.Add(idneighbours17.Tree);


            	// AST REWRITE
            	// elements:          idneighbours, typespecifier, id, ctypespecifier, structuniondt, structunionbody
            	// token labels:      
            	// rule labels:       retval
            	// token list labels: 
            	// rule list labels:  
            	// wildcard labels: 
            	if ( (state.backtracking==0) ) {
            	// The rewrite puts the pieces in a fixed order whatever the source order: prefix
            	// specifiers, then type, then neighbours, then members.
            	retval.Tree = root_0;
            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

            	root_0 = (object)adaptor.Nil();
            	// -> ^( SQM ( ctypespecifier )? ( typespecifier )? ) ^( COMPLEXDATATYPE ^( structuniondt ( id )? ) ) idneighbours ^( MEMBERS ( structunionbody )+ )
            	{
            	    // ^( SQM ( ctypespecifier )? ( typespecifier )? )
            	    {
            	    // SQM is created even when both specifiers are absent, which gives an SQM node
            	    // with no children.
            	    object root_1 = (object)adaptor.Nil();
            	    root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(SQM, "SQM"), root_1);

            	    // ( ctypespecifier )?
            	    if ( stream_ctypespecifier.HasNext )
            	    {
            	        adaptor.AddChild(root_1, stream_ctypespecifier.NextTree());

            	    }
            	    stream_ctypespecifier.Reset();
            	    // ( typespecifier )?
            	    if ( stream_typespecifier.HasNext )
            	    {
            	        adaptor.AddChild(root_1, stream_typespecifier.NextTree());

            	    }
            	    stream_typespecifier.Reset();

            	    adaptor.AddChild(root_0, root_1);
            	    }
            	    // ^( COMPLEXDATATYPE ^( structuniondt ( id )? ) )
            	    {
            	    object root_1 = (object)adaptor.Nil();
            	    root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(COMPLEXDATATYPE, "COMPLEXDATATYPE"), root_1);

            	    // ^( structuniondt ( id )? )
            	    {
            	    object root_2 = (object)adaptor.Nil();
            	    // The node from structuniondt becomes the parent of the optional name, giving
            	    // ^(COMPLEXDATATYPE ^(structuniondt-node id)).
            	    root_2 = (object)adaptor.BecomeRoot((object)stream_structuniondt.NextNode(), root_2);

            	    // ( id )?
            	    if ( stream_id.HasNext )
            	    {
            	        adaptor.AddChild(root_2, stream_id.NextTree());

            	    }
            	    stream_id.Reset();

            	    adaptor.AddChild(root_1, root_2);
            	    }

            	    adaptor.AddChild(root_0, root_1);
            	    }
            	    // idneighbours was matched above, so its stream holds exactly one tree here.
            	    adaptor.AddChild(root_0, stream_idneighbours.NextTree());
            	    // ^( MEMBERS ( structunionbody )+ )
            	    if ( stream_structunionbody.HasNext )
            	    {
            	        object root_1 = (object)adaptor.Nil();
            	        root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(MEMBERS, "MEMBERS"), root_1);

            	        if ( !(stream_structunionbody.HasNext) ) {
            	            throw new RewriteEarlyExitException();
            	        }
            	        // Every member tree is appended under MEMBERS in source order.
            	        while ( stream_structunionbody.HasNext )
            	        {
            	            adaptor.AddChild(root_1, stream_structunionbody.NextTree());

            	        }
            	        stream_structunionbody.Reset();

            	        adaptor.AddChild(root_0, root_1);
            	    }
            	    stream_structunionbody.Reset();

            	}

            	// root_0 is a nil list of four siblings, or three when there are no members, and
            	// RulePostProcessing leaves it as a list instead of collapsing it.
            	retval.Tree = root_0;}
            }

            retval.Stop = input.LT(-1);

            if ( (state.backtracking==0) )
            {	retval.Tree = (object)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);}
        }

        catch (RecognitionException e)
    	{
            // The same recovery as in register: report the error, resynchronize, and return an
            // error node over the consumed span.
            ReportError(e);
            Recover(input,e);
    	retval.Tree = (object)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);

        }
        finally 
    	{
            TraceOut("structunion", 7);
            LeaveRule("structunion", 7);
            LeaveRule_structunion();
            // Memo entry keyed by rule index 7 and the entry position.
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, 7, structunion_StartIndex);
            }
        }
        return retval;
    }
    // $ANTLR end "structunion"

    [System.Diagnostics.Conditional("ANTLR_TRACE")]
    protected virtual void EnterRule_structunionbody() {}
    /// <summary>
    /// Exit trace hook for the structunionbody rule. Like the other hooks it is empty and its calls
    /// are left out unless ANTLR_TRACE is defined.
    /// </summary>
    [System.Diagnostics.Conditional("ANTLR_TRACE")]
    protected virtual void LeaveRule_structunionbody() {}

}
}
