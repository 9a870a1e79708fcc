/*
 * Sets a UILabel's width each frame to a share of the screen width in UI units when style is
 * Horizontal.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class StretchLabelLineWidth : Stretch
{
	public enum Style
	{
		None,
		Horizontal
	}

	private UILabel label;

	public Style style;

	public float offsetSize;

	public float relativeSize = 1f;

	protected override void Awake()
	{
		base.Awake();
		label = GetComponent<UILabel>();
	}

	public override void DoStretch()
	{
		switch (style)
		{
		case Style.None:
			break;
		case Style.Horizontal:
		{
			float aspectRatio = (float)Screen.width / Screen.height;
			// For example, a 4:3 screen with activeHeight 768, relativeSize 1 and offset -20 gives
			// round(1.333 * 768 - 20) = 1004.
			label.width = Mathf.RoundToInt(aspectRatio * uiRoot.activeHeight * relativeSize + offsetSize);
			break;
		}
		}
	}
}
