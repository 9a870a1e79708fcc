using System;

[Serializable]
public class OperatorOR : Operator
{
    public override bool Evaluate()
    {
        // Every child is evaluated, even after a true one, so sequences inside keep their pace.
        var result = false;
        foreach (var child in children)
            result |= child.Evaluate();

        return result;
    }
}
