/*
 * Receives NGUI's message-style event callbacks on this object and relays each one two ways. It
 * sends the event to the inherited target with SendMessage when that event's flag is set, and it
 * invokes the matching C# event for any subscribers. The onTooltip and onKey fields gate the
 * tooltip and key messages the same way the inherited flags gate the others.
 */
using System;
using UnityEngine;

public class NGUIEventProxy : UIForwardEvents
{
	public bool onTooltip;

	public bool onKey;

	public event Action<bool> OnHoverEvent;

	public event Action<bool> OnPressEvent;

	public event Action OnClickEvent;

	public event Action OnDoubleClickEvent;

	public event Action<bool> OnSelectEvent;

	public event Action<Vector2> OnDragEvent;

	public event Action<GameObject> OnDropEvent;

	public event Action<string> OnInputEvent;

	public event Action<bool> OnTooltipEvent;

	public event Action<float> OnScrollEvent;

	public event Action<KeyCode> OnKeyEvent;

	private void OnHover(bool isOver)
	{
		// DontRequireReceiver lets the target lack a handler without an error being logged.
		if (onHover && target != null)
		{
			target.SendMessage("OnHover", isOver, SendMessageOptions.DontRequireReceiver);
		}
		// C# subscribers are called whatever the flag says and whether or not a target is set.
		if (this.OnHoverEvent != null)
		{
			this.OnHoverEvent(isOver);
		}
	}

	private void OnPress(bool pressed)
	{
		if (onPress && target != null)
		{
			target.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
		}
		if (this.OnPressEvent != null)
		{
			this.OnPressEvent(pressed);
		}
	}

	private void OnClick()
	{
		if (onClick && target != null)
		{
			target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
		if (this.OnClickEvent != null)
		{
			this.OnClickEvent();
		}
	}

	private void OnDoubleClick()
	{
		if (onDoubleClick && target != null)
		{
			target.SendMessage("OnDoubleClick", SendMessageOptions.DontRequireReceiver);
		}
		if (this.OnDoubleClickEvent != null)
		{
			this.OnDoubleClickEvent();
		}
	}

	private void OnSelect(bool selected)
	{
		if (onSelect && target != null)
		{
			target.SendMessage("OnSelect", selected, SendMessageOptions.DontRequireReceiver);
		}
		if (this.OnSelectEvent != null)
		{
			this.OnSelectEvent(selected);
		}
	}

	private void OnDrag(Vector2 delta)
	{
		if (onDrag && target != null)
		{
			// The drag delta reaches both the target and the subscribers unchanged.
			target.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
		}
		if (this.OnDragEvent != null)
		{
			this.OnDragEvent(delta);
		}
	}

	private void OnDrop(GameObject go)
	{
		if (onDrop && target != null)
		{
			// The GameObject argument is forwarded as is to both the target and the subscribers.
			target.SendMessage("OnDrop", go, SendMessageOptions.DontRequireReceiver);
		}
		if (this.OnDropEvent != null)
		{
			this.OnDropEvent(go);
		}
	}

	private void OnInput(string text)
	{
		if (onInput && target != null)
		{
			target.SendMessage("OnInput", text, SendMessageOptions.DontRequireReceiver);
		}
		if (this.OnInputEvent != null)
		{
			this.OnInputEvent(text);
		}
	}

	private void OnTooltip(bool show)
	{
		if (onTooltip && target != null)
		{
			target.SendMessage("OnTooltip", show, SendMessageOptions.DontRequireReceiver);
		}
		if (this.OnTooltipEvent != null)
		{
			this.OnTooltipEvent(show);
		}
	}

	private void OnScroll(float delta)
	{
		if (onScroll && target != null)
		{
			// The scroll amount is passed through unchanged, with the same flag and null-target
			// checks as every other event.
			target.SendMessage("OnScroll", delta, SendMessageOptions.DontRequireReceiver);
		}
		if (this.OnScrollEvent != null)
		{
			this.OnScrollEvent(delta);
		}
	}

	private void OnKey(KeyCode key)
	{
		if (onKey && target != null)
		{
			target.SendMessage("OnKey", key, SendMessageOptions.DontRequireReceiver);
		}
		if (this.OnKeyEvent != null)
		{
			this.OnKeyEvent(key);
		}
	}
}
