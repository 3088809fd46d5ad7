/*
 * Recognises one entry line inside a struct or union member listing and turns it into an AST
 * subtree. There are three entry forms. One is a nested struct or union definition, one is a plain
 * variable, and each of these ends with OFFSET DIGITS NEWLINE. The third is a bitfield that
 * carries a bit count, a parenthesised short offset and an OFFSET value. The method first chooses
 * a form by peeking up to five tokens ahead, without consuming any of them. It then matches that
 * form's tokens and calls the sub-rules structunion, var, simpledt and id, whose results are
 * queued in rewrite streams. Finally it assembles a LOCALSTRUCTUNION or VAR rooted tree through
 * the shared tree adaptor. It shares the parser's input stream, follow stack and backtracking
 * state with the other rules. While speculating (backtracking above zero) it builds no tree,
 * signals failure through state.failed instead of throwing, and memoizes the outcome by start
 * index.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using Sytavio.Libraries.Symbol.Common;
using Sytavio.XYMLibrary;

namespace Sytavio.Libraries.Symbol.CosmicTools
{
    #pragma warning disable 168, 219
    #pragma warning disable 162

    public partial class CosmicSharpParser : Parser, IParser
    {
        /// <summary>
        /// On success retval.Start and retval.Stop bracket the consumed tokens and retval.Tree
        /// holds the rewritten subtree, whose root is the VAR or LOCALSTRUCTUNION node after
        /// post-processing. During speculation a mismatch leaves state.failed set and returns early
        /// with no tree. Outside speculation a RecognitionException is reported and recovered from,
        /// and an error node stands in for the tree.
        /// </summary>
        [GrammarRule("structunionbody")]
        private AstParserRuleReturnScope<object, IToken> structunionbody()
        {
            AstParserRuleReturnScope<object, IToken> retval = new AstParserRuleReturnScope<object, IToken>();
            // The first lookahead token is recorded before anything is consumed, so the final tree
            // can be stamped with its token span and so an error node can start at the right
            // token.
            retval.Start = input.LT(1);
            // This index keys the memo entry written in the finally block, and AlreadyParsedRule
            // consults that entry on later speculative passes.
            int structunionbody_StartIndex = input.Index;
            // Stays null until a rewrite block runs; rewrites only run when not backtracking, so a
            // speculative pass always ends with a null tree.
            object root_0 = null;

            // These three labels hold the bitfield branch's three DIGITS tokens separately,
            // because each one lands in a different place in the rewritten tree and they cannot be
            // told apart by token type.
            IToken bits = null;
            IToken shortoffset = null;
            IToken offset = null;
            // These per-token locals keep the matched tokens of each alternative so they can be
            // pushed into the rewrite streams below.
            IToken OFFSET17 = null;
            IToken DIGITS18 = null;
            IToken NEWLINE19 = null;
            IToken OFFSET21 = null;
            IToken DIGITS22 = null;
            IToken NEWLINE23 = null;
            IToken BITFIELD25 = null;
            IToken COLON27 = null;
            IToken OPENPAREN28 = null;
            IToken CLOSEPAREN29 = null;
            IToken OFFSET30 = null;
            IToken NEWLINE31 = null;
            // These hold the results of the sub-rule calls, and only their Tree is forwarded into
            // the matching subtree stream.
            AstParserRuleReturnScope<object, IToken> structunion16 = null;
            AstParserRuleReturnScope<object, IToken> var20 = null;
            AstParserRuleReturnScope<object, IToken> simpledt24 = null;
            AstParserRuleReturnScope<object, IToken> id26 = null;

            // The rewrite streams queue matched tokens and subtrees in match order. The
            // tree-building blocks drain them with NextNode and NextTree, so each queued element
            // is handed out exactly once per rewrite.
            RewriteRuleTokenStream stream_BITFIELD = new RewriteRuleTokenStream(adaptor, "token BITFIELD");
            RewriteRuleTokenStream stream_COLON = new RewriteRuleTokenStream(adaptor, "token COLON");
            RewriteRuleTokenStream stream_CLOSEPAREN = new RewriteRuleTokenStream(adaptor, "token CLOSEPAREN");
            RewriteRuleTokenStream stream_NEWLINE = new RewriteRuleTokenStream(adaptor, "token NEWLINE");
            RewriteRuleTokenStream stream_OPENPAREN = new RewriteRuleTokenStream(adaptor, "token OPENPAREN");
            RewriteRuleTokenStream stream_OFFSET = new RewriteRuleTokenStream(adaptor, "token OFFSET");
            RewriteRuleTokenStream stream_DIGITS = new RewriteRuleTokenStream(adaptor, "token DIGITS");
            RewriteRuleSubtreeStream stream_id = new RewriteRuleSubtreeStream(adaptor, "rule id");
            RewriteRuleSubtreeStream stream_var = new RewriteRuleSubtreeStream(adaptor, "rule var");
            RewriteRuleSubtreeStream stream_simpledt = new RewriteRuleSubtreeStream(adaptor, "rule simpledt");
            RewriteRuleSubtreeStream stream_structunion = new RewriteRuleSubtreeStream(adaptor, "rule structunion");
            try
            {
                // During speculation, a rule already tried at this input index is not parsed
                // again. AlreadyParsedRule either seeks past the memoized stop index or marks the
                // attempt failed, and the empty retval is returned. The rule number passed here
                // must match the one given to Memoize in the finally block.
                if (state.backtracking > 0 && AlreadyParsedRule(input, 8))
                {
                    return retval;
                }

                // Each branch of the switch below either assigns alt7 or leaves the method, so
                // this initial value is never the one used. The alternatives are: 1 is a nested
                // struct or union, 2 is a variable, and 3 is a bitfield.
                int alt7 = 3;
                // A leading storage-class word is ambiguous. "AUTO STRUCT tag {" opens a nested
                // definition, while "AUTO STRUCT tag name" declares a variable of that struct
                // type. The decision therefore has to look past the tag name before any token is
                // consumed.
                switch (input.LA(1))
                {
                    case ABSOLUTE:
                    case ARG:
                    case ARGUMENT:
                    case AUTO:
                        {
                            // With a storage-class word first, the second token decides whether a
                            // struct or union keyword follows or a plain type does.
                            int LA7_1 = input.LA(2);

                            if ((LA7_1 == STRUCT || LA7_1 == UNION))
                            {
                                // The third token is the tag position. Besides ID, several keyword
                                // tokens such as ARG, AT, FRAME, OFFSET or REGISTER are accepted
                                // there, which is why they are listed alongside ID.
                                switch (input.LA(3))
                                {
                                    case ARG:
                                    case ARGUMENT:
                                    case AT:
                                    case BITFIELD:
                                    case FRAME:
                                    case FROM:
                                    case ID:
                                    case LINES:
                                    case MOVED:
                                    case OFFSET:
                                    case REGA:
                                    case REGISTER:
                                    case REGX:
                                        {
                                            int LA7_20 = input.LA(4);

                                            // Trace for "AUTO STRUCT ID {": LA(2) is STRUCT, LA(3)
                                            // is ID and LA(4) is OPENCURBRACKET, giving alt 1. For
                                            // "AUTO STRUCT ID ID" the fourth token falls in the
                                            // set on the next test, giving alt 2.
                                            if ((LA7_20 == OPENCURBRACKET))
                                            {
                                                alt7 = 1;
                                            }
                                            else if (((LA7_20 >= ARG && LA7_20 <= ARGUMENT) || (LA7_20 >= ARRAYDIM && LA7_20 <= AT) || LA7_20 == BITFIELD || (LA7_20 >= FRAME && LA7_20 <= FROM) || LA7_20 == ID || LA7_20 == LINES || LA7_20 == MOVED || LA7_20 == OFFSET || LA7_20 == OPENPAREN || (LA7_20 >= REGA && LA7_20 <= REGX)))
                                            {
                                                alt7 = 2;
                                            }
                                            else
                                            {
                                                // While speculating, failure is only flagged, so the
                                                // enclosing predicate can try another path without
                                                // unwinding an exception. Outside speculation the
                                                // exception is thrown and handled by the catch block
                                                // at the end.
                                                if (state.backtracking > 0)
                                                {
                                                    state.failed = true;
                                                    return retval;
                                                }
                                                NoViableAltException nvae =
                                                    new NoViableAltException("", 19, 7, input);

                                                throw nvae;
                                            }
                                        }
                                        break;
                                    // An opening brace straight after the struct or union keyword
                                    // is a definition with no tag, so it is treated as a nested
                                    // definition.
                                    case OPENCURBRACKET:
                                        {
                                            alt7 = 1;
                                        }
                                        break;
                                    // A pointer star or parenthesis after the keyword can only
                                    // start a declarator, so the entry is a variable of an
                                    // anonymous struct or union type.
                                    case ASTERISK:
                                    case OPENPAREN:
                                        {
                                            alt7 = 2;
                                        }
                                        break;
                                    default:
                                        {
                                            if (state.backtracking > 0)
                                            {
                                                state.failed = true;
                                                return retval;
                                            }
                                            NoViableAltException nvae =
                                                new NoViableAltException("", 19, 3, input);

                                            throw nvae;
                                        }
                                }
                            }
                            else if ((LA7_1 == CHAR || LA7_1 == DOUBLE || LA7_1 == FLOAT || LA7_1 == INT || LA7_1 == LONG || LA7_1 == OPENPAREN || LA7_1 == SHORT || LA7_1 == SIGNED || LA7_1 == UNSIGNED || LA7_1 == VOID))
                            {
                                alt7 = 2;
                            }
                            else
                            {
                                if (state.backtracking > 0)
                                {
                                    state.failed = true;
                                    return retval;
                                }
                                NoViableAltException nvae =
                                    new NoViableAltException("", 19, 2, input);

                                throw nvae;
                            }
                        }
                        break;
                    // A line starting with BITFIELD is a bitfield entry whose optional simple type
                    // is absent.
                    case BITFIELD:
                        {
                            alt7 = 3;
                        }
                        break;
                    case CHAR:
                    case DOUBLE:
                    case FLOAT:
                    case INT:
                    case LONG:
                    case SHORT:
                    case VOID:
                        {
                            // A simple type first is usually a variable, but "type BITFIELD" may
                            // either name a variable called BITFIELD or start a typed bitfield
                            // entry.
                            int LA7_5 = input.LA(2);

                            if (((LA7_5 >= ARG && LA7_5 <= ARGUMENT) || (LA7_5 >= ASTERISK && LA7_5 <= AT) || (LA7_5 >= FRAME && LA7_5 <= FROM) || LA7_5 == ID || LA7_5 == LINES || LA7_5 == MOVED || LA7_5 == OFFSET || LA7_5 == OPENPAREN || (LA7_5 >= REGA && LA7_5 <= REGX)))
                            {
                                alt7 = 2;
                            }
                            else if ((LA7_5 == BITFIELD))
                            {
                                switch (input.LA(3))
                                {
                                    case ARG:
                                    case ARGUMENT:
                                    case AT:
                                    case BITFIELD:
                                    case FRAME:
                                    case FROM:
                                    case ID:
                                    case LINES:
                                    case MOVED:
                                    case REGA:
                                    case REGISTER:
                                    case REGX:
                                        {
                                            alt7 = 3;
                                        }
                                        break;
                                    case ARRAYDIM:
                                        {
                                            alt7 = 2;
                                        }
                                        break;
                                    case OFFSET:
                                        {
                                            // After "type BITFIELD OFFSET", either reading is
                                            // still open. "INT BITFIELD OFFSET DIGITS" is the
                                            // variable BITFIELD followed by its trailing OFFSET
                                            // DIGITS, giving alt 2. "INT BITFIELD OFFSET COLON" is
                                            // a bitfield whose id is OFFSET, giving alt 3.
                                            int LA7_28 = input.LA(4);

                                            if ((LA7_28 == DIGITS))
                                            {
                                                alt7 = 2;
                                            }
                                            else if ((LA7_28 == COLON))
                                            {
                                                alt7 = 3;
                                            }
                                            else
                                            {
                                                if (state.backtracking > 0)
                                                {
                                                    state.failed = true;
                                                    return retval;
                                                }
                                                NoViableAltException nvae =
                                                    new NoViableAltException("", 19, 10, input);

                                                throw nvae;
                                            }
                                        }
                                        break;
                                    default:
                                        {
                                            if (state.backtracking > 0)
                                            {
                                                state.failed = true;
                                                return retval;
                                            }
                                            NoViableAltException nvae =
                                                new NoViableAltException("", 19, 9, input);

                                            throw nvae;
                                        }
                                }
                            }
                            else
                            {
                                if (state.backtracking > 0)
                                {
                                    state.failed = true;
                                    return retval;
                                }
                                NoViableAltException nvae =
                                    new NoViableAltException("", 19, 5, input);

                                throw nvae;
                            }
                        }
                        break;
                    // These first tokens only begin variables. SIGNED and UNSIGNED cannot start a
                    // bitfield because the bitfield branch's optional type test leaves them out.
                    case OPENPAREN:
                    case SIGNED:
                    case UNSIGNED:
                        {
                            alt7 = 2;
                        }
                        break;
                    // REGISTER or STATIC may be followed by a second storage-class word. In that
                    // case the struct or union test runs as for the bare storage-class case but
                    // one token later, reaching as far as LA(5).
                    case REGISTER:
                    case STATIC:
                        {
                            switch (input.LA(2))
                            {
                                case ABSOLUTE:
                                case ARG:
                                case ARGUMENT:
                                case AUTO:
                                    {
                                        int LA7_11 = input.LA(3);

                                        if ((LA7_11 == STRUCT || LA7_11 == UNION))
                                        {
                                            // Trace for "STATIC AUTO UNION ID {": LA(3) is UNION,
                                            // LA(4) is ID and LA(5) is OPENCURBRACKET, giving alt
                                            // 1.
                                            switch (input.LA(4))
                                            {
                                                case ARG:
                                                case ARGUMENT:
                                                case AT:
                                                case BITFIELD:
                                                case FRAME:
                                                case FROM:
                                                case ID:
                                                case LINES:
                                                case MOVED:
                                                case OFFSET:
                                                case REGA:
                                                case REGISTER:
                                                case REGX:
                                                    {
                                                        int LA7_25 = input.LA(5);

                                                        if ((LA7_25 == OPENCURBRACKET))
                                                        {
                                                            alt7 = 1;
                                                        }
                                                        else if (((LA7_25 >= ARG && LA7_25 <= ARGUMENT) || (LA7_25 >= ARRAYDIM && LA7_25 <= AT) || LA7_25 == BITFIELD || (LA7_25 >= FRAME && LA7_25 <= FROM) || LA7_25 == ID || LA7_25 == LINES || LA7_25 == MOVED || LA7_25 == OFFSET || LA7_25 == OPENPAREN || (LA7_25 >= REGA && LA7_25 <= REGX)))
                                                        {
                                                            alt7 = 2;
                                                        }
                                                        else
                                                        {
                                                            if (state.backtracking > 0)
                                                            {
                                                                state.failed = true;
                                                                return retval;
                                                            }
                                                            NoViableAltException nvae =
                                                                new NoViableAltException("", 19, 7, input);

                                                            throw nvae;
                                                        }
                                                    }
                                                    break;
                                                case OPENCURBRACKET:
                                                    {
                                                        alt7 = 1;
                                                    }
                                                    break;
                                                case ASTERISK:
                                                case OPENPAREN:
                                                    {
                                                        alt7 = 2;
                                                    }
                                                    break;
                                                default:
                                                    {
                                                        if (state.backtracking > 0)
                                                        {
                                                            state.failed = true;
                                                            return retval;
                                                        }
                                                        NoViableAltException nvae =
                                                            new NoViableAltException("", 19, 3, input);

                                                        throw nvae;
                                                    }
                                            }
                                        }
                                        else if ((LA7_11 == CHAR || LA7_11 == DOUBLE || LA7_11 == FLOAT || LA7_11 == INT || LA7_11 == LONG || LA7_11 == OPENPAREN || LA7_11 == SHORT || LA7_11 == SIGNED || LA7_11 == UNSIGNED || LA7_11 == VOID))
                                        {
                                            alt7 = 2;
                                        }
                                        else
                                        {
                                            if (state.backtracking > 0)
                                            {
                                                state.failed = true;
                                                return retval;
                                            }
                                            NoViableAltException nvae =
                                                new NoViableAltException("", 19, 2, input);

                                            throw nvae;
                                        }
                                    }
                                    break;
                                // Unlike a bare simple type, "REGISTER INT ..." goes straight to
                                // alt 2, so a BITFIELD token after it is read as part of a
                                // variable.
                                case CHAR:
                                case DOUBLE:
                                case FLOAT:
                                case INT:
                                case LONG:
                                case OPENPAREN:
                                case SHORT:
                                case SIGNED:
                                case UNSIGNED:
                                case VOID:
                                    {
                                        alt7 = 2;
                                    }
                                    break;
                                // "STATIC STRUCT ..." uses the same tag-then-brace test as a bare
                                // STRUCT, shifted one token later.
                                case STRUCT:
                                case UNION:
                                    {
                                        switch (input.LA(3))
                                        {
                                            case ARG:
                                            case ARGUMENT:
                                            case AT:
                                            case BITFIELD:
                                            case FRAME:
                                            case FROM:
                                            case ID:
                                            case LINES:
                                            case MOVED:
                                            case OFFSET:
                                            case REGA:
                                            case REGISTER:
                                            case REGX:
                                                {
                                                    int LA7_18 = input.LA(4);

                                                    if ((LA7_18 == OPENCURBRACKET))
                                                    {
                                                        alt7 = 1;
                                                    }
                                                    else if (((LA7_18 >= ARG && LA7_18 <= ARGUMENT) || (LA7_18 >= ARRAYDIM && LA7_18 <= AT) || LA7_18 == BITFIELD || (LA7_18 >= FRAME && LA7_18 <= FROM) || LA7_18 == ID || LA7_18 == LINES || LA7_18 == MOVED || LA7_18 == OFFSET || LA7_18 == OPENPAREN || (LA7_18 >= REGA && LA7_18 <= REGX)))
                                                    {
                                                        alt7 = 2;
                                                    }
                                                    else
                                                    {
                                                        if (state.backtracking > 0)
                                                        {
                                                            state.failed = true;
                                                            return retval;
                                                        }
                                                        NoViableAltException nvae =
                                                            new NoViableAltException("", 19, 7, input);

                                                        throw nvae;
                                                    }
                                                }
                                                break;
                                            case OPENCURBRACKET:
                                                {
                                                    alt7 = 1;
                                                }
                                                break;
                                            case ASTERISK:
                                            case OPENPAREN:
                                                {
                                                    alt7 = 2;
                                                }
                                                break;
                                            default:
                                                {
                                                    if (state.backtracking > 0)
                                                    {
                                                        state.failed = true;
                                                        return retval;
                                                    }
                                                    NoViableAltException nvae =
                                                        new NoViableAltException("", 19, 3, input);

                                                    throw nvae;
                                                }
                                        }
                                    }
                                    break;
                                default:
                                    {
                                        if (state.backtracking > 0)
                                        {
                                            state.failed = true;
                                            return retval;
                                        }
                                        NoViableAltException nvae =
                                            new NoViableAltException("", 19, 1, input);

                                        throw nvae;
                                    }
                            }
                        }
                        break;
                    case STRUCT:
                    case UNION:
                        {
                            // For a bare struct or union keyword, LA(2) is the tag position and
                            // LA(3) tells a definition's brace from a variable's declarator.
                            switch (input.LA(2))
                            {
                                case ARG:
                                case ARGUMENT:
                                case AT:
                                case BITFIELD:
                                case FRAME:
                                case FROM:
                                case ID:
                                case LINES:
                                case MOVED:
                                case OFFSET:
                                case REGA:
                                case REGISTER:
                                case REGX:
                                    {
                                        int LA7_15 = input.LA(3);

                                        if ((LA7_15 == OPENCURBRACKET))
                                        {
                                            alt7 = 1;
                                        }
                                        else if (((LA7_15 >= ARG && LA7_15 <= ARGUMENT) || (LA7_15 >= ARRAYDIM && LA7_15 <= AT) || LA7_15 == BITFIELD || (LA7_15 >= FRAME && LA7_15 <= FROM) || LA7_15 == ID || LA7_15 == LINES || LA7_15 == MOVED || LA7_15 == OFFSET || LA7_15 == OPENPAREN || (LA7_15 >= REGA && LA7_15 <= REGX)))
                                        {
                                            alt7 = 2;
                                        }
                                        else
                                        {
                                            if (state.backtracking > 0)
                                            {
                                                state.failed = true;
                                                return retval;
                                            }
                                            NoViableAltException nvae =
                                                new NoViableAltException("", 19, 7, input);

                                            throw nvae;
                                        }
                                    }
                                    break;
                                case OPENCURBRACKET:
                                    {
                                        alt7 = 1;
                                    }
                                    break;
                                case ASTERISK:
                                case OPENPAREN:
                                    {
                                        alt7 = 2;
                                    }
                                    break;
                                default:
                                    {
                                        if (state.backtracking > 0)
                                        {
                                            state.failed = true;
                                            return retval;
                                        }
                                        NoViableAltException nvae =
                                            new NoViableAltException("", 19, 3, input);

                                        throw nvae;
                                    }
                            }
                        }
                        break;
                    // Any other first token cannot begin a struct or union entry.
                    default:
                        {
                            if (state.backtracking > 0)
                            {
                                state.failed = true;
                                return retval;
                            }
                            NoViableAltException nvae =
                                new NoViableAltException("", 19, 0, input);

                            throw nvae;
                        }
                }

                // Only now are tokens consumed, following the alternative chosen by lookahead.
                switch (alt7)
                {
                    case 1:
                        // structunion OFFSET DIGITS NEWLINE
                        {
                            // The follow set pushed here lets error recovery inside structunion
                            // resynchronise on tokens this rule expects next. It must be popped
                            // right after the call returns.
                            PushFollow(Follow._structunion_in_structunionbody1418);
                            structunion16 = structunion();
                            PopFollow();
                            // After every match or sub-rule call the failure flag is checked. It
                            // can only be set while speculating, and returning at once keeps the
                            // input position meaningful for the caller's rewind.
                            if (state.failed) return retval;
                            // Trees and tokens are queued only on a real parse, so speculative
                            // passes allocate no AST.
                            if (state.backtracking == 0) stream_structunion.Add(structunion16.Tree);
                            // Match consumes the token when it has the expected type. Otherwise it
                            // flags failure during speculation, or raises a RecognitionException
                            // outside it.
                            OFFSET17 = (IToken)Match(input, OFFSET, Follow._OFFSET_in_structunionbody1420);
                            if (state.failed) return retval;
                            if (state.backtracking == 0) stream_OFFSET.Add(OFFSET17);

                            DIGITS18 = (IToken)Match(input, DIGITS, Follow._DIGITS_in_structunionbody1422);
                            if (state.failed) return retval;
                            if (state.backtracking == 0) stream_DIGITS.Add(DIGITS18);

                            NEWLINE19 = (IToken)Match(input, NEWLINE, Follow._NEWLINE_in_structunionbody1424);
                            if (state.failed) return retval;
                            if (state.backtracking == 0) stream_NEWLINE.Add(NEWLINE19);

                            if (state.backtracking == 0)
                            {
                                retval.Tree = root_0;
                                RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval != null ? retval.Tree : null);
                                // A nil node serves as a temporary list root. RulePostProcessing
                                // later unwraps it when exactly one child is attached.
                                root_0 = (object)adaptor.Nil();
                                // -> ^( LOCALSTRUCTUNION structunion ^( OFFSET DIGITS ) )
                                {
                                    object root_1 = (object)adaptor.Nil();
                                    // An imaginary node that matches no input token becomes the
                                    // root, and the nested definition and its offset hang below
                                    // it.
                                    root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(LOCALSTRUCTUNION, "LOCALSTRUCTUNION"), root_1);

                                    // This takes the single structunion subtree queued above;
                                    // calling NextTree again would find the stream exhausted.
                                    adaptor.AddChild(root_1, stream_structunion.NextTree());
                                    {
                                        object root_2 = (object)adaptor.Nil();
                                        // The matched OFFSET token itself becomes a subtree root
                                        // with its DIGITS as its only child. For "... OFFSET 8
                                        // NEWLINE" this yields ^(OFFSET 8).
                                        root_2 = (object)adaptor.BecomeRoot(stream_OFFSET.NextNode(), root_2);

                                        adaptor.AddChild(root_2, stream_DIGITS.NextNode());

                                        adaptor.AddChild(root_1, root_2);
                                    }

                                    adaptor.AddChild(root_0, root_1);
                                }

                                // NEWLINE was matched and queued but is left out of the tree, so
                                // line breaks do not appear in the AST.
                                retval.Tree = root_0;
                            }
                        }
                        break;
                    case 2:
                        // var OFFSET DIGITS NEWLINE
                        {
                            // This follows the same pattern as the nested-definition branch, but
                            // the leading part is a var subtree and the root is an imaginary VAR
                            // node.
                            PushFollow(Follow._var_in_structunionbody1458);
                            var20 = @var();
                            PopFollow();
                            if (state.failed) return retval;
                            if (state.backtracking == 0) stream_var.Add(var20.Tree);
                            OFFSET21 = (IToken)Match(input, OFFSET, Follow._OFFSET_in_structunionbody1460);
                            if (state.failed) return retval;
                            if (state.backtracking == 0) stream_OFFSET.Add(OFFSET21);

                            DIGITS22 = (IToken)Match(input, DIGITS, Follow._DIGITS_in_structunionbody1462);
                            if (state.failed) return retval;
                            if (state.backtracking == 0) stream_DIGITS.Add(DIGITS22);

                            NEWLINE23 = (IToken)Match(input, NEWLINE, Follow._NEWLINE_in_structunionbody1464);
                            if (state.failed) return retval;
                            if (state.backtracking == 0) stream_NEWLINE.Add(NEWLINE23);

                            if (state.backtracking == 0)
                            {
                                retval.Tree = root_0;
                                RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval != null ? retval.Tree : null);
                                root_0 = (object)adaptor.Nil();
                                // -> ^( VAR var ^( OFFSET DIGITS ) )
                                {
                                    object root_1 = (object)adaptor.Nil();
                                    // Because it has the same VAR root as the bitfield branch,
                                    // later tree walkers see plain variables and bitfields as the
                                    // same node kind and tell them apart by the SQM child.
                                    root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(VAR, "VAR"), root_1);

                                    adaptor.AddChild(root_1, stream_var.NextTree());
                                    {
                                        object root_2 = (object)adaptor.Nil();
                                        root_2 = (object)adaptor.BecomeRoot(stream_OFFSET.NextNode(), root_2);

                                        adaptor.AddChild(root_2, stream_DIGITS.NextNode());

                                        adaptor.AddChild(root_1, root_2);
                                    }

                                    adaptor.AddChild(root_0, root_1);
                                }

                                retval.Tree = root_0;
                            }
                        }
                        break;
                    case 3:
                        // ( simpledt )? BITFIELD id COLON bits=DIGITS OPENPAREN shortoffset=DIGITS CLOSEPAREN OFFSET offset=DIGITS NEWLINE
                        {
                            // The leading simple type is optional. Only the seven simple-type
                            // tokens tested next select it; otherwise the branch starts directly
                            // at BITFIELD.
                            int alt1 = 2;
                            int LA1_0 = input.LA(1);

                            if ((LA1_0 == CHAR || LA1_0 == DOUBLE || LA1_0 == FLOAT || LA1_0 == INT || LA1_0 == LONG || LA1_0 == SHORT || LA1_0 == VOID))
                            {
                                alt1 = 1;
                            }

                            switch (alt1)
                            {
                                case 1:
                                    {
                                        PushFollow(Follow._simpledt_in_structunionbody1498);
                                        simpledt24 = simpledt();
                                        PopFollow();
                                        if (state.failed) return retval;
                                        if (state.backtracking == 0) stream_simpledt.Add(simpledt24.Tree);

                                    }
                                    break;

                            }

                            // From here the entry must read BITFIELD id : bits ( shortoffset )
                            // OFFSET offset NEWLINE in this exact order, and any missing token
                            // fails the whole entry.
                            BITFIELD25 = (IToken)Match(input, BITFIELD, Follow._BITFIELD_in_structunionbody1501);
                            if (state.failed) return retval;
                            if (state.backtracking == 0) stream_BITFIELD.Add(BITFIELD25);

                            PushFollow(Follow._id_in_structunionbody1503);
                            id26 = id();
                            PopFollow();
                            if (state.failed) return retval;
                            if (state.backtracking == 0) stream_id.Add(id26.Tree);
                            COLON27 = (IToken)Match(input, COLON, Follow._COLON_in_structunionbody1505);
                            if (state.failed) return retval;
                            if (state.backtracking == 0) stream_COLON.Add(COLON27);

                            // Trace for "INT BITFIELD ID : 3 ( 5 ) OFFSET 12 NEWLINE": bits gets
                            // 3, shortoffset gets 5 and offset gets 12. All three are also queued
                            // on the shared DIGITS stream in that order.
                            bits = (IToken)Match(input, DIGITS, Follow._DIGITS_in_structunionbody1509);
                            if (state.failed) return retval;
                            if (state.backtracking == 0) stream_DIGITS.Add(bits);

                            OPENPAREN28 = (IToken)Match(input, OPENPAREN, Follow._OPENPAREN_in_structunionbody1511);
                            if (state.failed) return retval;
                            if (state.backtracking == 0) stream_OPENPAREN.Add(OPENPAREN28);

                            shortoffset = (IToken)Match(input, DIGITS, Follow._DIGITS_in_structunionbody1515);
                            if (state.failed) return retval;
                            if (state.backtracking == 0) stream_DIGITS.Add(shortoffset);

                            CLOSEPAREN29 = (IToken)Match(input, CLOSEPAREN, Follow._CLOSEPAREN_in_structunionbody1517);
                            if (state.failed) return retval;
                            if (state.backtracking == 0) stream_CLOSEPAREN.Add(CLOSEPAREN29);

                            OFFSET30 = (IToken)Match(input, OFFSET, Follow._OFFSET_in_structunionbody1519);
                            if (state.failed) return retval;
                            if (state.backtracking == 0) stream_OFFSET.Add(OFFSET30);

                            offset = (IToken)Match(input, DIGITS, Follow._DIGITS_in_structunionbody1523);
                            if (state.failed) return retval;
                            if (state.backtracking == 0) stream_DIGITS.Add(offset);

                            NEWLINE31 = (IToken)Match(input, NEWLINE, Follow._NEWLINE_in_structunionbody1525);
                            if (state.failed) return retval;
                            if (state.backtracking == 0) stream_NEWLINE.Add(NEWLINE31);


                            if (state.backtracking == 0)
                            {
                                retval.Tree = root_0;
                                // Each labelled DIGITS token gets its own single-element stream.
                                // This is why the rewrite below can place them by role rather than
                                // in the order they were matched.
                                RewriteRuleTokenStream stream_shortoffset = new RewriteRuleTokenStream(adaptor, "token shortoffset", shortoffset);
                                RewriteRuleTokenStream stream_bits = new RewriteRuleTokenStream(adaptor, "token bits", bits);
                                RewriteRuleTokenStream stream_offset = new RewriteRuleTokenStream(adaptor, "token offset", offset);
                                RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval != null ? retval.Tree : null);
                                root_0 = (object)adaptor.Nil();
                                // -> ^( VAR ^( SQM ^( BITFIELD $bits ) ) ( simpledt )? id ^( OFFSET $offset ) ^( SHORTOFFSET $shortoffset ) )
                                {
                                    object root_1 = (object)adaptor.Nil();
                                    root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(VAR, "VAR"), root_1);

                                    {
                                        object root_2 = (object)adaptor.Nil();
                                        // SQM is an imaginary wrapper, and the BITFIELD token
                                        // carrying the bit count is placed inside it. For the
                                        // trace above this gives ^(SQM ^(BITFIELD 3)).
                                        root_2 = (object)adaptor.BecomeRoot((object)adaptor.Create(SQM, "SQM"), root_2);

                                        {
                                            object root_3 = (object)adaptor.Nil();
                                            root_3 = (object)adaptor.BecomeRoot(stream_BITFIELD.NextNode(), root_3);

                                            adaptor.AddChild(root_3, stream_bits.NextNode());

                                            adaptor.AddChild(root_2, root_3);
                                        }

                                        adaptor.AddChild(root_1, root_2);
                                    }
                                    // The type subtree is attached only when one was parsed, and
                                    // it sits after the SQM child and before the id.
                                    if (stream_simpledt.HasNext)
                                    {
                                        adaptor.AddChild(root_1, stream_simpledt.NextTree());

                                    }
                                    // Reset rewinds the optional stream's cursor after its single
                                    // possible use.
                                    stream_simpledt.Reset();
                                    // The id is required by the grammar, so one id subtree is
                                    // always queued here.
                                    adaptor.AddChild(root_1, stream_id.NextTree());
                                    {
                                        object root_2 = (object)adaptor.Nil();
                                        // The tree order differs from the input order. The later
                                        // OFFSET value comes before the parenthesised short
                                        // offset, so the trace yields ^(OFFSET 12) and then
                                        // ^(SHORTOFFSET 5).
                                        root_2 = (object)adaptor.BecomeRoot(stream_OFFSET.NextNode(), root_2);

                                        adaptor.AddChild(root_2, stream_offset.NextNode());

                                        adaptor.AddChild(root_1, root_2);
                                    }
                                    {
                                        object root_2 = (object)adaptor.Nil();
                                        // SHORTOFFSET is another imaginary node. It exists only to
                                        // label the parenthesised value, since no token with that
                                        // type appears in the input.
                                        root_2 = (object)adaptor.BecomeRoot((object)adaptor.Create(SHORTOFFSET, "SHORTOFFSET"), root_2);

                                        adaptor.AddChild(root_2, stream_shortoffset.NextNode());

                                        adaptor.AddChild(root_1, root_2);
                                    }

                                    adaptor.AddChild(root_0, root_1);
                                }

                                retval.Tree = root_0;
                            }
                        }
                        break;

                }
                // LT(-1) is the last consumed token, which is the NEWLINE on success.
                retval.Stop = input.LT(-1);

                if (state.backtracking == 0)
                {

                    // Post-processing unwraps the nil list root, so the caller receives the VAR or
                    // LOCALSTRUCTUNION node itself. Boundaries are set afterwards so that this
                    // node records the span from Start to Stop.
                    retval.Tree = (object)adaptor.RulePostProcessing(root_0);
                    adaptor.SetTokenBoundaries(retval.Tree, (IToken)retval.Start, (IToken)retval.Stop);
                }
            }
            catch (RecognitionException re)
            {
                // ReportError records the problem. Recover then skips tokens until one fits the
                // pushed follow sets, so parsing can go on with the next entry.
                ReportError(re);
                Recover(input, re);
                // The error node spans from the entry's first token to the last token consumed
                // during recovery and replaces any partial tree.
                retval.Tree = (object)adaptor.ErrorNode(input, (IToken)retval.Start, input.LT(-1), re);
            }
            finally
            {
                // Memoizing only while speculating means a later speculative pass, or the real
                // parse after it, can skip or fail this rule at the same index without redoing the
                // lookahead.
                if (state.backtracking > 0)
                {
                    Memoize(input, 8, structunionbody_StartIndex);
                }
            }
            // Every path that is not cut short by an early return, including the recovery path,
            // reaches this point with Start set; Tree is null while speculating.
            return retval;
        }
    }
}
