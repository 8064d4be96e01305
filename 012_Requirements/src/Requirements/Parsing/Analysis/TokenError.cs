using System;
using Antlr.Runtime;
namespace Requirements.Parsing.Analysis
{
    /// <summary>
    /// Holds error information for a single error encountered for a specific token.
    /// </summary>
    public class TokenError
    {
         /// <summary>
        /// Creates a new TokenError with the specified token and error message.
        /// </summary>
        /// <param name="t">The token with the error</param>
        /// <param name="msg">Message that describes the error at the specified token</param>
        public TokenError(CommonToken t, string msg)
        {
            // The token is held, not copied; Line and index properties read it on every call, so
            // Token must not be null.
            Token = t;
            Message = msg;
        }

        /// <summary>
        /// Gets the token that has the error associated with it.
        /// </summary>
        public CommonToken Token { get; private set; }

        /// <summary>
        /// Gets the message that describes the error at the specified token.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Gets the line number of the token
        /// </summary>
        public int Line
        {
            get { return this.Token.Line; }
        }

        /// <summary>
        /// Gets the inclusive starting index in the inputstream of the token.
        /// </summary>
        public int StartIndex
        {
            // StartIndex and StopIndex are both inclusive, so a one-character token has equal
            // values.
            get { return Token.StartIndex; }
        }

        /// <summary>
        /// Gets the inclusive stopping index in the inputstream of the token.
        /// </summary>
        public int StopIndex
        {
            get { return Token.StopIndex; }
        }

        /// <summary>
        /// Gets the Antlr generated int type of the token.
        /// </summary>
        public int TokenType
        {
            get { return Token.Type; }
        }
    }
}
