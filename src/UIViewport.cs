/*
 * Each frame after updates, maps two world-space markers through a source camera into a normalized
 * viewport rect for this camera. It then scales the camera's orthographic size to the rect's
 * height.
 */
using UnityEngine;

/// <summary>
/// Custom version of the Viewport Camera script, necessary to properly clip items in "Zoomed" mode.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftOnScreen = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightOnScreen = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Viewport rects start at the bottom left, so y comes from the bottom-right marker.
			// With markers at screen (100, 500) and (300, 200) on an 800x600 screen, the rect is x
			// 0.125, y 0.333, width 0.25, height 0.5.
			Rect rect = new Rect(
				topLeftOnScreen.x / Screen.width,
				 bottomRightOnScreen.y / Screen.height,
				(bottomRightOnScreen.x - topLeftOnScreen.x) / Screen.width,
				(topLeftOnScreen.y - bottomRightOnScreen.y) / Screen.height);

			// With fullSize 1 and that height of 0.5, the orthographic size becomes 0.5, and both
			// values are assigned only when they change.
			float size = fullSize*rect.height;
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
