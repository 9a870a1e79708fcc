/*
 * Drives a single drag cursor. A static Set call copies a sprite onto this object's UISprite and
 * records the dragged target. Update then makes the sprite follow the mouse, and releasing the
 * left button raycasts into the scene and tells the target through OnCursorHit or OnCursorNoHit.
 * The cursor then returns to the target's start position, either at once or through iTween, and
 * Clear resets the shared state at the end of that frame. Every static method works through
 * mInstance, the last instance to wake, so one instance must exist before Set is called.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class NGUICursor : MonoBehaviour
{
	private static NGUICursor mInstance;

	public Camera uiCamera;

	private Transform mTrans;

	private UISprite mSprite;

	private GameObject mTarget;

	private UISprite mTargetSprite;

	private Vector3 mTargetStartPosition;

	private Camera mCamera;

	private int mLayerMask;

	private RaycastHit mHit;

	private bool mHideTargetSprite;

	private int mAnimTime;

	private bool mReleased;

	private void Awake()
	{
		mInstance = this;
	}

	private void OnDestroy()
	{
		mInstance = null;
	}

	private void Start()
	{
		mTrans = base.transform;
		mSprite = GetComponentInChildren<UISprite>();
		mSprite.enabled = false;
		// Depth 100 draws the cursor above widgets with lower depth.
		mSprite.depth = 100;
		if (uiCamera == null)
		{
			uiCamera = NGUITools.FindCameraForLayer(base.gameObject.layer);
		}
	}

	private void Update()
	{
		// A null atlas means no drag is in progress; once released, the cursor moves back on its own.
		if (mSprite.atlas == null || mReleased)
		{
			return;
		}
		Vector3 mousePosition = Input.mousePosition;
		if (uiCamera != null)
		{
			// Pixel coordinates become 0..1 viewport values for the UI camera.
			mousePosition.x = Mathf.Clamp01(mousePosition.x / Screen.width);
			mousePosition.y = Mathf.Clamp01(mousePosition.y / Screen.height);
			mTrans.position = uiCamera.ViewportToWorldPoint(mousePosition);
			if (uiCamera.isOrthoGraphic)
			{
				mTrans.localPosition = NGUIMath.ApplyHalfPixelOffset(mTrans.localPosition, mTrans.localScale);
			}
		}
		else
		{
			mousePosition.x -= Screen.width * 0.5f;
			mousePosition.y -= Screen.height * 0.5f;
			mTrans.localPosition = NGUIMath.ApplyHalfPixelOffset(mousePosition, mTrans.localScale);
		}
		// Releasing the button ends the drag once; mReleased then stops the cursor from following
		// until Clear runs.
		if (Input.GetMouseButtonUp(0) && mSprite.atlas != null)
		{
			Stop();
		}
	}

	private void Stop()
	{
		bool hit;
		mReleased = true;
		// A mask of -1 is the default and means the raycast tests all layers.
		if (mInstance.mLayerMask != -1)
		{
			hit = Physics.Raycast(mInstance.mCamera.ScreenPointToRay(Input.mousePosition), out mInstance.mHit, float.PositiveInfinity, mInstance.mLayerMask);
		}
		else
		{
			hit = Physics.Raycast(mInstance.mCamera.ScreenPointToRay(Input.mousePosition), out mInstance.mHit, float.PositiveInfinity);
		}
		if (hit)
		{
			// RequireReceiver makes Unity log an error if the target has no matching handler.
			mInstance.mTarget.SendMessage("OnCursorHit", mInstance.mHit.collider.gameObject, SendMessageOptions.RequireReceiver);
		}
		else
		{
			mInstance.mTarget.SendMessage("OnCursorNoHit", SendMessageOptions.RequireReceiver);
		}
		if (mInstance.mAnimTime != 0)
		{
			// mAnimTime is an int, so the return tween lasts whole seconds; OnAnimFinished runs
			// when it completes.
			iTween.MoveTo(base.gameObject, new Hashtable
			{
				{ "islocal", false },
				{ "position", mInstance.mTargetStartPosition },
				{ "time", mInstance.mAnimTime },
				{ "oncomplete", "OnAnimFinished" }
			});
		}
		else
		{
			base.gameObject.transform.position = mInstance.mTargetStartPosition;
			OnAnimFinished();
		}
	}

	private void OnAnimFinished()
	{
		ToggleTargetSprite(true);
		// Clear is deferred to the end of the frame rather than run at once.
		StartCoroutine(WaitFrame());
	}

	private IEnumerator WaitFrame()
	{
		yield return new WaitForEndOfFrame();
		Clear();
	}

	private static bool IsDragging()
	{
		// A drag counts as in progress while a target sprite is recorded; Clear sets it to null.
		return mInstance.mTargetSprite != null;
	}

	public static void Clear()
	{
		mInstance.mTarget = null;
		mInstance.mTargetSprite = null;
		mInstance.mSprite.atlas = null;
		mInstance.mSprite.spriteName = null;
		mInstance.mSprite.enabled = false;
		mInstance.mReleased = false;
	}

	public static void Set(GameObject target, UISprite sprite, bool hideTargetSprite = false, int animTime = 0, int layerMask = -1, Camera camera = null)
	{
		// Ignored while a drag is in progress, so a second drag cannot replace the first; the
		// atlas overload below has no such check.
		if (!IsDragging())
		{
			Set(target, sprite.atlas, sprite.spriteName, hideTargetSprite, animTime, layerMask, camera);
		}
	}

	public static void Set(GameObject target, UIAtlas atlas, string spriteName, bool hideTargetSprite = false, int animTime = 0, int layerMask = -1, Camera camera = null)
	{
		mInstance.mTarget = target;
		// Prefers a UISprite on the target itself, then one among its children; the result can be
		// null.
		mInstance.mTargetSprite = ((target.GetComponent<UISprite>() != null) ? target.GetComponent<UISprite>() : target.GetComponentInChildren<UISprite>());
		mInstance.mTargetStartPosition = mInstance.mTarget.transform.position;
		mInstance.mHideTargetSprite = hideTargetSprite;
		mInstance.mAnimTime = animTime;
		mInstance.mLayerMask = layerMask;
		// Falls back to Camera.main when no camera is given, and Unity's bool conversion also
		// treats a destroyed camera as missing.
		mInstance.mCamera = ((!camera) ? Camera.main : camera);
		ToggleTargetSprite(false);
		if (mInstance != null)
		{
			mInstance.mSprite.atlas = atlas;
			mInstance.mSprite.spriteName = spriteName;
			mInstance.mSprite.enabled = true;
			mInstance.mSprite.MakePixelPerfect();
			// Calling Update at once snaps the cursor to the mouse in the same frame.
			mInstance.Update();
		}
	}

	private static void ToggleTargetSprite(bool enabled)
	{
		// Acts only when hiding was requested: the target's sprite and collider are hidden during
		// the drag and shown again once it finishes.
		if (mInstance.mHideTargetSprite && mInstance.mTarget)
		{
			mInstance.mTargetSprite.enabled = enabled;
			if (mInstance.mTarget.collider)
			{
				mInstance.mTarget.collider.enabled = enabled;
			}
		}
	}
}
