/*
 * Scales and moves the camera rig that this component sits on. A "CameraCtrl_ZoomOnFlock" message
 * carries a flock count, which picks a target scale from a threshold table, and Update then eases
 * the rig's local scale toward that target over zoomOutTime. LateUpdate keeps the rig over the
 * anchor on x and z. SetPlayerAnchor sets that anchor and aims an XrayCamera on the main camera at
 * it. The message listener is added in Start and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraCtrl : MonoSingleton<CameraCtrl>
{
    
    public Transform Anchor { get; set; }
    public Camera MainCamera
    {
        get
        {
            if (_mainCamera == null)
            {
                _mainCamera = Camera.main;
            }

            return _mainCamera;
        }
    }

    /// <summary>
    /// The lookup walks this table in order, so thresholds must ascend and start at 0; the last
    /// entry whose threshold the count reaches wins.
    /// </summary>
    public List<CameraData> CameraDataList = new List<CameraData>()
    {
        new CameraData() { ZoomCondition_FlockNum = 0, ZoomScale = 1 },
        new CameraData() { ZoomCondition_FlockNum = 100, ZoomScale = 1.1f },
        new CameraData() { ZoomCondition_FlockNum = 300, ZoomScale = 1.2f },
        new CameraData() { ZoomCondition_FlockNum = 500, ZoomScale = 1.3f },
        new CameraData() { ZoomCondition_FlockNum = 800, ZoomScale = 1.4f },
        new CameraData() { ZoomCondition_FlockNum = 1000, ZoomScale = 1.5f },
        new CameraData() { ZoomCondition_FlockNum = 1500, ZoomScale = 1.6f },
    };
    
    // To trigger camera shake effect
    public float shakeMagnitude;
    public float shakeRoughness;
    public float fadeInTime;
    public float fadeOutTime;

    // Zooming effect control
    public float zoomOutTime = 0.5f;
    private bool _executingZoomOut;
    
    // Zoom for specific condition
    private int _currentFlockNum;
    private float _targetScale;
    private float _currentScale;
    private float _lerpElapsedTime;

    private Camera _mainCamera;
    private XrayCamera xRayEffectControl;

    private void Start()
    {
        RegisterEvents();
        // The y component alone is taken as the starting uniform scale.
        _currentScale = transform.localScale.y;
        _targetScale = _currentScale;
    }

    private void RegisterEvents()
    {
        MessageDispatcher.AddListener("CameraCtrl_ZoomOnFlock", ZoomOnFlockEvent);
    }

    private void UnRegisterEvents()
    {
        MessageDispatcher.RemoveListener("CameraCtrl_ZoomOnFlock", ZoomOnFlockEvent);
    }

    private void ZoomOnFlockEvent(IMessage message)
    {
        // The message data must be a boxed int flock count.
        _currentFlockNum = (int)message.Data;

        // Example: a count of 350 passes 0, 100 and 300, then fails at 500, so the else branch
        // picks index 2 and the scale becomes 1.2. Counts of 1500 or more never break and keep
        // 1.6.
        for (int i = 0; i < CameraDataList.Count; i++)
        {
            if (_currentFlockNum >= CameraDataList[i].ZoomCondition_FlockNum)
            {
                _targetScale = CameraDataList[i].ZoomScale;
            }
            else
            {
                _targetScale = CameraDataList[i - 1].ZoomScale;
                break;
            }
        }
        
        Debug.Log("#CameraCtrl#ZoomOnFlock target scale: " + _targetScale);

        // _currentScale is set to the target at once, so it holds the last requested scale, not
        // the rig's live scale; a repeat of the same target starts no new zoom.
        if (!Mathf.Approximately(_targetScale, _currentScale))
        {
            _currentScale = _targetScale;
            _executingZoomOut = true;
        }
    }

    private void ZoomOutLerp()
    {
        if (_executingZoomOut)
        {
            if (_lerpElapsedTime < zoomOutTime)
            {
                _lerpElapsedTime += Time.deltaTime;
                // Each frame lerps from the current scale with a growing fraction, so the change
                // is fast at first and slows down, reaching the target once the fraction hits 1.
                transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * _targetScale, _lerpElapsedTime / zoomOutTime);
            }
            else
            {
                // The scale snaps exactly to the target, and the timer resets so that the next
                // zoom starts from zero.
                transform.localScale = Vector3.one * _targetScale;
                _lerpElapsedTime = 0;
                _executingZoomOut = false;
            }
        }
    }

    private void Update()
    {
        ZoomOutLerp();   
    }

    private void LateUpdate()
    {
        if (Anchor != null)
        {
            // Only x and z follow the anchor; the rig keeps its own height.
            transform.position = new Vector3(Anchor.position.x, transform.position.y, Anchor.position.z);
        }
    }
    
    public void SetPlayerAnchor(Transform anchor)
    {
        this.Anchor = anchor;

        // The XrayCamera is added once and reused; later calls only retarget it.
        if (xRayEffectControl == null)
        {
            xRayEffectControl = MainCamera.gameObject.AddComponent<XrayCamera>();
        }

        xRayEffectControl.target = Anchor;
    }

    public void ResetCameraZoom()
    {
        _lerpElapsedTime = 0;
        // The rig snaps to scale 1 with no easing, and 1 becomes the remembered target, so a later
        // message asking for 1 causes no zoom.
        _currentScale = _targetScale = 1;
        transform.localScale = Vector3.one * _targetScale;
    }
    
    public void ShakeCamera()
    {
        // The shake uses the four inspector values above.
        EZCameraShake.CameraShaker.Instance.ShakeOnce(shakeMagnitude, shakeRoughness, fadeInTime, fadeOutTime);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UnRegisterEvents();
    }
}
