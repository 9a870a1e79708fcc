/*
 * Keeps a group of UI widgets pinned over a world target. Each frame, LateUpdate projects the
 * target through the main camera into UI space. While the component is enabled, CheckVisibility is
 * polled every 0.1 s and decides whether the widgets and colliders under this object should show.
 * That decision combines an on-screen test, a raycast occlusion test and an optional distance
 * band. Each change switches all cached child widgets and colliders together and raises
 * OnVisibilityChanged.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NGUIBillboard : MonoBehaviour
{
	public delegate void VisibilityHandler(NGUIBillboard sender, bool visible);

	private Camera mainCamera;

	private Camera uiCamera;

	public Transform target;

	public Vector3 offset = Vector3.zero;

	public float maximumDistance;

	public float minimumDistance;

	public bool checkVisibility = true;

	public bool animateScale = true;

	private float depth;

	private bool visible;

	public LayerMask ignoreLayers;

	public List<Collider> ignoreColliders;

	private UIWidget[] widgets;

	private Collider[] colliders;

	public bool logRaycasts;

	public bool Visible
	{
		get
		{
			return visible;
		}
	}

	public event VisibilityHandler OnVisibilityChanged;

	private void Awake()
	{
		uiCamera = NGUITools.FindCameraForLayer(base.gameObject.layer);
		widgets = GetComponentsInChildren<UIWidget>();
		colliders = GetComponentsInChildren<Collider>();
		// With checking on, the widgets start hidden until the first check; with checking off,
		// they start shown.
		visible = !checkVisibility;
		UpdateVisibility();
	}

	private void Start()
	{
		mainCamera = Camera.main;
	}

	private void OnEnable()
	{
		base.transform.localScale = Vector3.one;
		if (checkVisibility)
		{
			// Forcing the change hides the widgets and notifies listeners even if they were
			// already hidden, so listeners always hear the starting state before polling begins.
			OnVisibilityChange(false, true);
			InvokeRepeating("CheckVisibility", 0.001f, 0.1f);
		}
		else
		{
			// OnDisable hid everything; with checks off it is all shown again.
			OnVisibilityChange(true);
		}
	}

	private void OnDisable()
	{
		OnVisibilityChange(false, true);
		CancelInvoke("CheckVisibility");
	}

	private void CheckVisibility()
	{
		if (!IsOnScreen() || !IsVisible())
		{
			OnVisibilityChange(false);
		}
		else if (minimumDistance != 0f && maximumDistance != 0f)
		{
			float distance = Vector3.Distance(mainCamera.transform.position, target.transform.position);
			if (animateScale)
			{
				// InverseLerp with the maximum first gives 1 at minimumDistance and 0 at
				// maximumDistance, clamped outside that range; for example, min 10, max 50 and
				// distance 30 give a scale of 0.5.
				float scale = Mathf.InverseLerp(maximumDistance, minimumDistance, distance);
				base.transform.localScale = new Vector3(scale, scale, scale);
			}
			// Outside the distance band the widgets are hidden even though the scale has already
			// been set.
			OnVisibilityChange(distance > minimumDistance && distance < maximumDistance);
		}
		else
		{
			OnVisibilityChange(true);
		}
	}

	private bool IsOnScreen()
	{
		if (target == null)
		{
			return false;
		}
		Vector3 screenPosition = mainCamera.WorldToScreenPoint(target.position);
		// A negative z means the target is behind the camera, and WorldToScreenPoint would still
		// map such a point to screen coordinates.
		if (screenPosition.x > mainCamera.pixelWidth || screenPosition.x < 0f || screenPosition.y > mainCamera.pixelHeight || screenPosition.y < 0f || screenPosition.z < 0f)
		{
			return false;
		}
		return true;
	}

	private bool IsVisible()
	{
		if (target == null)
		{
			return false;
		}
		Vector3 position = mainCamera.WorldToScreenPoint(target.position);
		Ray ray = mainCamera.ScreenPointToRay(position);
		// Casts from the camera toward the target, only as far as the target, against every layer
		// not in ignoreLayers.
		RaycastHit[] hits = Physics.RaycastAll(mainCamera.ScreenPointToRay(position), Vector3.Distance(target.position, ray.origin), ~(int)ignoreLayers);
		for (int i = 0; i < hits.Length; i++)
		{
			RaycastHit raycastHit = hits[i];
			if (logRaycasts)
			{
				Debug.Log("NGUIBillboard hit: " + raycastHit.collider.name);
			}
			// Any non-trigger collider that is not in ignoreColliders counts as an occluder;
			// triggers and listed colliders are passed over.
			if (!raycastHit.collider.isTrigger && ignoreColliders.FirstOrDefault((Collider c) => c == raycastHit.collider) == null)
			{
				return false;
			}
		}
		return true;
	}

	private void OnVisibilityChange(bool newVisibilty, bool force = false)
	{
		// The force flag lets callers reapply and re-announce a state that has not changed.
		if (newVisibilty != visible || force)
		{
			visible = newVisibilty;
			UpdateVisibility();
			if (this.OnVisibilityChanged != null)
			{
				this.OnVisibilityChanged(this, newVisibilty);
			}
		}
	}

	private void UpdateVisibility()
	{
		foreach (UIWidget widget in widgets)
		{
			if (widget != null)
			{
				widget.enabled = visible;
			}
		}
		foreach (Collider collider in colliders)
		{
			if (collider != null)
			{
				collider.enabled = visible;
			}
		}
	}

	private void LateUpdate()
	{
		if (target != null)
		{
			Vector3 position = mainCamera.WorldToScreenPoint(target.position);
			if (uiCamera != null)
			{
				// Pixels become 0..1 viewport values, and z becomes the world distance to the
				// target, so the billboard's depth grows with distance.
				position.x = Mathf.Clamp01(position.x / Screen.width);
				position.y = Mathf.Clamp01(position.y / Screen.height);
				depth = Vector3.Distance(mainCamera.transform.position, target.position);
				position.z = depth;
				base.transform.position = uiCamera.ViewportToWorldPoint(position);
				base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, depth);
				// Rounds the local position to whole units so the widgets land on pixel
				// boundaries.
				base.transform.localPosition = new Vector3(Mathf.Round(base.transform.localPosition.x), Mathf.Round(base.transform.localPosition.y), Mathf.Round(base.transform.localPosition.z));
				if (uiCamera.isOrthoGraphic)
				{
					base.transform.localPosition = NGUIMath.ApplyHalfPixelOffset(base.transform.localPosition, base.transform.localScale);
					// After the half-pixel offset is applied, z is set back to the distance depth.
					base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y, depth);
				}
			}
			else
			{
				// Without a UI camera, screen pixels are recentred on the middle of the screen and
				// used directly as local coordinates.
				position.x -= Screen.width * 0.5f;
				position.y -= Screen.height * 0.5f;
				base.transform.localPosition = NGUIMath.ApplyHalfPixelOffset(position, base.transform.localScale);
			}
			// The offset is applied last, in world space, after any rounding.
			base.transform.Translate(offset.x, offset.y, offset.z, Space.World);
		}
	}
}
