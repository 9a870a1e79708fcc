using System;

[Serializable]
public class OperatorAND : Operator
{
    public override bool Evaluate()
    {
        // Every child is evaluated, even after a false one, so sequences inside keep their pace.
        var result = true;
        foreach (var child in children)
            result &= child.Evaluate();

        return result;
    }
}
