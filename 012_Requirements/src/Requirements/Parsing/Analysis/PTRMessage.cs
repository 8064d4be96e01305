namespace Requirements.Parsing.Analysis
{
    /// <summary>A message about a rule and the text range it concerns.</summary>
    public class PTRMessage
    {
        public string Message { get; private set; }

        public int StartIndex { get; private set; }

        public int StopIndex { get; private set; }

        public PTRMessage(string message, int startIndex, int stopIndex)
        {
            Message = message;
            StartIndex = startIndex;
            StopIndex = stopIndex;
        }
    }
}
