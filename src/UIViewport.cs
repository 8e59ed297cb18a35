/*
 * On every LateUpdate, sets this camera's viewport to the screen rectangle between two world
 * markers, as seen by a source camera.
 */
using UnityEngine;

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
		if (topLeft == null || bottomRight == null) return;

		Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
		Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

		// Screen pixels become fractions from 0 to 1; on a 1000-pixel-wide screen, tl.x 200 and
		// br.x 700 give x 0.2 and width 0.5.
		Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
			(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

		float size = fullSize * rect.height;

		if (rect != mCam.rect) mCam.rect = rect;
		if (mCam.orthographicSize != size) mCam.orthographicSize = size;
	}
}
