/*
 * Static helpers that look around a token of a filled CommonTokenStream, by its index or by a text
 * position, to find neighbouring tokens. The scans move outward one index at a time from the given
 * index. The NonWS variants pass over both whitespace and end-of-file tokens, while
 * GetPreviousToken and GetNextToken look only one step away.
 */
namespace Requirements.Parsing.Analysis
{
    using Antlr.Runtime;

    /// <summary>
    /// Walks a filled token stream around a token, skipping whitespace (token type 300) where asked.
    /// Each method returns null past either end.
    /// </summary>
    public static class TokenStreamHelper
    {
        private const int kWhitespaceTokenType = ptrLexer.WS;

        public static IToken GetPreviousNonWSToken(CommonTokenStream tokens, int tokenIndex)
        {
            for (int i = tokenIndex - 1; i >= 0; i--)
            {
                // The i < tokens.Count test lets a tokenIndex past the end still work: for
                // tokenIndex 10 on a 5-token stream, the scan skips 9 down to 5 and checks 4
                // first.
                if (i < tokens.Count && tokens.Get(i).Type != kWhitespaceTokenType && tokens.Get(i).Type != CharStreamConstants.EndOfFile)
                {
                    return tokens.Get(i);
                }
            }
            return null;
        }

        public static IToken GetNextNonWSToken(CommonTokenStream tokens, int tokenIndex)
        {
            for (int i = tokenIndex + 1; i < tokens.Count; i++)
            {
                if (tokens.Get(i).Type != kWhitespaceTokenType && tokens.Get(i).Type != CharStreamConstants.EndOfFile)
                {
                    return tokens.Get(i);
                }
            }
            return null;
        }

        public static IToken GetNextNonWSToken(CommonTokenStream tokens, IToken token)
        {
            // A null token gives null instead of an exception.
            return token == null ? null : GetNextNonWSToken(tokens, token.TokenIndex);
        }

        public static IToken GetPreviousToken(CommonTokenStream tokens, int tokenIndex)
        {
            // No whitespace skipping here; tokenIndex 0 gives null.
            return tokenIndex > 0 && tokenIndex - 1 < tokens.Count ? tokens.Get(tokenIndex - 1) : null;
        }

        public static IToken GetNextToken(CommonTokenStream tokens, int tokenIndex)
        {
            // An end-of-file token counts as past the end, so the last real token has no next
            // token.
            return tokenIndex + 1 < tokens.Count && tokens.Get(tokenIndex + 1).Type != CharStreamConstants.EndOfFile ? tokens.Get(tokenIndex + 1) : null;
        }

        public static IToken GetTokenAt(CommonTokenStream tokens, int textPos)
        {
            if (tokens == null)
            {
                return null;
            }
            for (int i = 0; i < tokens.Count; i++)
            {
                IToken token = tokens.Get(i);
                // StartIndex and StopIndex are both inclusive, and the first token in stream order
                // wins; a position that no token covers gives null.
                if (token.Type != CharStreamConstants.EndOfFile && token.StartIndex <= textPos && textPos <= token.StopIndex)
                {
                    return token;
                }
            }
            return null;
        }
    }
}
