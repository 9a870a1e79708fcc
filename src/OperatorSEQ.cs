using System;

[Serializable]
public class OperatorSEQ : Operator
{
    private int current;

    public override bool Evaluate()
    {
        // Only the awaited child is evaluated, and at most one step is taken a frame: with
        // children A, B it is true on the first frame B holds after a frame that A held.
        if (current >= children.Count || !children[current].Evaluate())
            return false;

        current++;
        if (current < children.Count)
            return false;

        current = 0;
        return true;
    }
}
