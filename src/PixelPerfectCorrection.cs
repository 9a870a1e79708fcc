/*
 * Resizes the widget to its pixel-perfect size every frame, in edit mode too.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
[ExecuteInEditMode]
public class PixelPerfectCorrection : MonoBehaviour
{
	private UIWidget widget;

	private void Awake()
	{
		widget = GetComponent<UIWidget>();
	}

	private void LateUpdate()
	{
		widget.MakePixelPerfect();
	}
}
