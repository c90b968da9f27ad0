/*
 * Dims the UI behind a chosen element: SetMaskPanel tints a shared black mask, places it just
 * behind that element under the same parent, and raises the UI camera depth. CancelMaskPanel hides
 * the mask and restores the depth. One lazily created instance holds the canvas, mask and camera
 * found by tag in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMaskMgr : MonoBehaviour 
{
    //全局实例
    private static UIMaskMgr _instance = null;

    //Root Canvas
    private GameObject _goCanvasRoot = null;
    //UIScriptMgr
    private Transform _transUIScriptNode = null;

    //方法挂载节点
    private GameObject _goTopPanel = null;
    //Mask
    private GameObject _goMaskPanel = null;

    private Camera _uiCamera = null;


    private float _originalUICameraDepth = 0f;
    //获取实例
    public static UIMaskMgr GetInstance()
    {
        // Lazily creates the host object on first call, and again once it has been destroyed (a
        // destroyed object compares equal to null); AddComponent runs Awake immediately.
        return _instance != null ? _instance : (_instance = new GameObject("_UIMaskMgr").AddComponent<UIMaskMgr>());
    }

    private void Awake()
    {
        _goCanvasRoot = GameObject.FindWithTag("_TagCanvas");
        _transUIScriptNode = UnityHelper.FindTheChildNode(_goCanvasRoot, "_ScriptMgr");

        // Moves the script node under this manager object.
        UnityHelper.SetParent(_transUIScriptNode, gameObject.transform);

        _goTopPanel = _goCanvasRoot;
        _goMaskPanel = UnityHelper.FindTheChildNode(_goCanvasRoot, "_UIMaskPanel").gameObject;

        _uiCamera = GameObject.FindWithTag("_TagUICamera").GetComponent<Camera>();

        if (_uiCamera == null)
        {
            Debug.LogError("Camera is null");
            return;
        }

        // Saved so CancelMaskPanel can restore it; each SetMaskPanel adds 100, so two calls take
        // depth 0 to 200, and one cancel returns it to 0.
        _originalUICameraDepth = _uiCamera.depth;
    }

    /// <summary>
    /// 设置mask面板
    /// </summary>
    public void SetMaskPanel(GameObject goDisplay, float value)
    {
        _goTopPanel.transform.SetAsLastSibling();

        // value is the alpha, from 0 (clear) to 1 (opaque).
        _goMaskPanel.GetComponent<Image>().color = new Color(0.0f, 0.0f, 0.0f, value);
        _goMaskPanel.SetActive(true);

        // Sharing goDisplay's parent lets the next two sibling moves put the mask directly behind
        // it; the mask keeps that parent after cancel.
        _goMaskPanel.transform.SetParent(goDisplay.transform.parent);

        _goMaskPanel.transform.SetAsLastSibling();

        goDisplay.transform.SetAsLastSibling();

        if (_uiCamera == null)
            return;

        _uiCamera.depth += 100;
    }

    /// <summary>
    /// 取消mask面板
    /// </summary>
    public void CancelMaskPanel()
    {
        // Reverses the move made in SetMaskPanel.
        _goTopPanel.transform.SetAsFirstSibling();

        if (_goMaskPanel.activeInHierarchy)
        {
            _goMaskPanel.SetActive(false);
        }

        if (_uiCamera == null)
            return;

        _uiCamera.depth = _originalUICameraDepth;
    }
}
