/*
 * Shrinks a label's transform scale until every space-separated word of its text fits on a single
 * line within the label's width.
 */
using UnityEngine;

public static class UILabelExtensions
{
	public static void ShrinkToFitMultipleLines(this UILabel label)
	{
		ShrinkToFitMultipleLines(label, label.text);
	}

	public static void ShrinkToFitMultipleLines(this UILabel label, string text)
	{
		// Nothing is changed when the width is zero or when NGUI's own content shrinking is
		// switched on.
		if (label.width == 0)
		{
			Debug.LogWarning("Must have a line width not equals 0");
			return;
		}
		if (label.overflowMethod == UILabel.Overflow.ShrinkContent)
		{
			Debug.LogWarning("Shrink to fit must be disabled");
			return;
		}
		label.text = text;
		label.MakePixelPerfect();
		foreach (string word in text.Split(' '))
		{
			Vector2 printedSize = label.bitmapFont.CalculatePrintedSize(word, label.fontSize, label.supportEncoding, label.symbolStyle);
			// The printed size is scaled by the current x scale so it can be compared with the
			// width.
			printedSize *= label.transform.localScale.x;
			while (printedSize.x >= label.width)
			{
				// Each step lowers both the x and y scale by 0.5 until the word fits.
				label.transform.localScale = new Vector3(label.transform.localScale.x - 0.5f, label.transform.localScale.y - 0.5f, label.transform.localScale.z);
				printedSize = label.bitmapFont.CalculatePrintedSize(word, label.fontSize, label.supportEncoding, label.symbolStyle);
				printedSize *= label.transform.localScale.x;
			}
		}
	}
}
