/*
 * Named float store for story state, shared by story variable constraints.
 */
using System.Collections.Generic;

public class StoryEventVariables
{
    private Dictionary<string, float> _variables = new Dictionary<string, float>();

    public StoryEventVariables()
    {
    }

    public void SetVariable(string variableName, float value)
    {
        this._variables[variableName] = value;
    }

    public float GetVariable(string variableName)
    {
        // Unset names read as -1, so a constraint expecting -1 also matches a variable that was
        // never set.
        if (this._variables.ContainsKey(variableName))
            return this._variables[variableName];
        else
            return -1f;
    }
}
