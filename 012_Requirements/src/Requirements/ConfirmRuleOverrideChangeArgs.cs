/*
 * Carries the Rule whose override is changing, passing the new value and the cancel and force
 * flags to the base arguments.
 */
namespace Requirements
{
    public class ConfirmRuleOverrideChangeArgs :
        ConfirmOverrideChangeArgs
    {
        private Rule mRule;

        public ConfirmRuleOverrideChangeArgs( Rule _rule, bool _newValue, bool cancel, bool force )
            : base( _newValue, cancel, force )
        {
            mRule = _rule;
        }

        public Rule Rule { get { return mRule; } }
    }
}
