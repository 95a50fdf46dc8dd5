/// <summary>
/// Constraint that is met when a named story variable exactly equals the expected value; since
/// unset variables read as -1, expecting -1 is met before the variable is ever set.
/// </summary>
public class StoryVariableConstraint : StoryEventConstraint
{
    private string _variableName;
    private float _expectedValue;
    private StoryEventVariables _variables;

    public StoryVariableConstraint(string variableName, float expectedValue, StoryEventVariables variables)
    {
        this._variableName = variableName;
        this._expectedValue = expectedValue;
        this._variables = variables;
    }

    public bool IsConstraintMet()
    {
        return (double)this._variables.GetVariable(this._variableName) == (double)this._expectedValue;
    }
}
