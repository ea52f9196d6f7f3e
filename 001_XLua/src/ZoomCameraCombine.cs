using UnityEngine;

//---------------------------------------------------------------------
/// Attach this to the camera to control FPS-style zooming
//---------------------------------------------------------------------
public class ZoomCameraCombine : MonoBehaviour {
	/// Forward zoom distance in meter
	public float zoomForward = 0.0F;
	/// Up zoom distance in meter
	public float zoomUp = 0.0F;
	/// Right zoom distance in meter
	public float zoomRight = 0.0F;
	
	/// Clamp current zoom forward distance
	public float zoomForwardMin = -50.0F;
	public float zoomForwardMax = 20f;
	public float zoomUpMin = -40.0F;
	public float zoomUpMax = 20F;
	public float zoomRightMin = -20f;
	public float zoomRightMax = 20f;
	public float seekTime = 0.4f; 	// Use larger values to decrease responsiveness
	
	public Vector3	defaultLocalPosition;		// Just a helper to remember the default local position
	public float    currentZoomForward = 0.0f; 	// Just a helper to hold the current zoom forward value
	private float targetZoomForward = 0.0f;
	private float zoomForwardVelocity = 0.0f;
	public float    currentZoomUp = 0.0f; 	// Just a helper to hold the current zoom up value
	private float targetZoomUp = 0.0f;
	private float zoomUpVelocity = 0.0f;
	public float    currentZoomRight = 0.0f; 	// Just a helper to hold the current zoom right value
	private float targetZoomRight = 0.0f;
	private float zoomRightVelocity = 0.0f;
	
	public bool smoothZoomIn = true;	// Set to 'false' if zoom in should be applied instantaneously, rather then lerped till end position
	
	private Transform thisTransform;
	private Transform cameraOffsetTF;
	
	/// Cache this camera's transform
	void Awake() {
		thisTransform = transform;
		// Remember the local position
		defaultLocalPosition = thisTransform.localPosition;
		// Only up and forward are seeded from the inspector values. currentZoomRight keeps its
		// field value.
		currentZoomUp = zoomUp;
		currentZoomForward = zoomForward;
		
		// Clip planes come from CameraManager once, at Awake; later changes there are not picked
		// up.
		GetComponent<Camera>().farClipPlane = CameraManager.farClipPlane;
		GetComponent<Camera>().nearClipPlane = CameraManager.nearClipPlane;
	}
	
	/// After other camera movement had happened, set the desired local position
	void LateUpdate() {
        // The offset is added to the position captured in Awake, so zoom never accumulates from
        // frame to frame.
        Vector3 newPos = defaultLocalPosition + new Vector3(currentZoomRight, currentZoomUp, currentZoomForward);
        // A NaN component would corrupt the transform, so the whole frame's position is skipped
        // instead.
        if (!float.IsNaN(newPos.x) && !float.IsNaN(newPos.y) && !float.IsNaN(newPos.z))
            thisTransform.localPosition = newPos;
	}

    /// <summary>
    /// Only zoomForwardMin is changed here. The current zoom offsets are left as they are.
    /// </summary>
    public void StartOfZoomCameraCombine(ExecuteOrder executeOrder)
    {
        string planeName = executeOrder.playerPlaneAction.PlaneName;
        Vector3 size = DataMgrSingleton<PlaneSizeMgr>.Inst.GetSize(planeName);
        // Worked number: a plane with size.z 26.2 gives -7.5 - (10 * 0.1) = -8.5. Each unit of
        // length beyond 16.2 lowers the minimum by 0.1; shorter planes raise it.
        zoomForwardMin = -7.5f - (size.z - 16.2f) * 0.1f;
    }

}
