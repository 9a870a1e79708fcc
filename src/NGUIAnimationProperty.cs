/*
 * Each frame writes the public value field into a property of the sibling UIWidget, looking the
 * property up by name through reflection, so an animation can drive that property.
 */
using System.Reflection;
using UnityEngine;

public class NGUIAnimationProperty : MonoBehaviour
{
	private UIWidget widget;

	public string propertyName;

	public float value;

	private PropertyInfo property;

	private void Awake()
	{
		widget = GetComponent<UIWidget>();
	}

	private void Start()
	{
		property = widget.GetType().GetProperty(propertyName);
		if (property == null)
		{
			Debug.LogError("Property '" + propertyName + "' not found");
		}
	}

	private void Update()
	{
		property.SetValue(widget, value, null);
	}
}
