/*
 * Resizes a BoxCollider each frame to a share of the screen's UI size, on the axes chosen by
 * style.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[ExecuteInEditMode]
public class StretchCollider : Stretch
{
	public enum Style
	{
		None,
		Horizontal,
		Vertical,
		Both
	}

	private BoxCollider boxCollider;

	public Style style = Style.Both;

	public Vector2 relativeSize = Vector2.one;

	public Vector2 offsetSize = Vector2.zero;

	protected override void Awake()
	{
		base.Awake();
		boxCollider = GetComponent<BoxCollider>();
	}

	public override void DoStretch()
	{
		if (style == Style.None)
		{
			return;
		}
		// Axes that are not stretched keep their current size, and z is never changed.
		Vector3 size = boxCollider.size;
		float aspectRatio = (float)Screen.width / Screen.height;
		if (style == Style.Both || style == Style.Horizontal)
		{
			if (uiRoot.scalingStyle == UIRoot.Scaling.PixelPerfect)
			{
				// PixelPerfect roots use screen pixels scaled by pixelSizeAdjustment; other roots
				// use UI units, where the width is the active height times the aspect ratio.
				size.x = Mathf.RoundToInt(uiRoot.pixelSizeAdjustment * Screen.width * relativeSize.x + offsetSize.x);
			}
			else
			{
				// For example, 1920x1080 with activeHeight 720 and relativeSize.x 0.5 gives
				// round(1.778 * 720 * 0.5) = 640.
				size.x = Mathf.RoundToInt(aspectRatio * uiRoot.activeHeight * relativeSize.x + offsetSize.x);
			}
		}
		if (style == Style.Both || style == Style.Vertical)
		{
			if (uiRoot.scalingStyle == UIRoot.Scaling.PixelPerfect)
			{
				size.y = Mathf.RoundToInt(uiRoot.pixelSizeAdjustment * Screen.height * relativeSize.y + offsetSize.y);
			}
			else
			{
				size.y = Mathf.RoundToInt(uiRoot.activeHeight * relativeSize.y + offsetSize.y);
			}
		}
		boxCollider.size = size;
	}
}
