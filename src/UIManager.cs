/*
 * Manages UI forms by integer ID. The first use of Instance creates the manager. Its Awake
 * instantiates the canvas and UI camera, finds the Normal, Fixed, PopUp and _ScriptMgr nodes, and
 * parents itself under _ScriptMgr. Each form is loaded once through the resource manager, parented
 * by its UiFormType and cached in _dicAllUiForms. Showing and closing then follow the form's
 * UiFormShowMode: Normal forms live in _dicCurrentShowForms, ReverseChange forms in a stack whose
 * top is active, and HideOther forms hide everything else until they close and bring the rest
 * back.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI管理器
/// </summary>
public class UIManager : MonoBehaviour
{

    /// <summary>
    /// Entries are never removed, so each form is loaded at most once.
    /// </summary>
    private Dictionary<int, BaseUIForm> _dicAllUiForms;                //保存所有UI窗体
    /// <summary>
    /// Forms hidden by a HideOther form stay in this set so they can be redisplayed later.
    /// </summary>
    private Dictionary<int, BaseUIForm> _dicCurrentShowForms;          //保存当前显示的UI窗体
    /// <summary>
    /// Forms below the top have been frozen, not hidden.
    /// </summary>
    private Stack<BaseUIForm> _stackCurrentUIForms;                    //定义一个栈集合，管理“.PopUp”属性窗体显示状态

    private Transform _traCanvasTransform;                             //UI根画布位置
    private Transform _traNormal;                                      //全屏显示的节点
    private Transform _traFixed;                                       //固定显示的节点
    private Transform _traPopUI;                                       //弹出框显示的节点
    private Transform _traUIScripts;                                   //脚本挂载节点

    public Transform TraNormal
    {
        get
        {
            return _traNormal;
        }
    }

    private static UIManager _instance = null;
    /// <summary>
    /// UIManager单例
    /// </summary>
    public static UIManager Instance
    {
        get
        {
            // The getter creates a new GameObject on first access; Unity runs Awake inside
            // AddComponent, so the canvas and nodes are ready when Instance returns.
            return _instance ?? (_instance = new GameObject("_Instance").AddComponent<UIManager>());
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        //字典初始化
        _dicAllUiForms = new Dictionary<int, BaseUIForm>();
        _dicCurrentShowForms = new Dictionary<int, BaseUIForm>();
        _stackCurrentUIForms = new Stack<BaseUIForm>();

        //获取画布节点
        InitRootCanvasLoading();

        // The canvas is instantiated just before this lookup, which finds whichever object carries
        // the _TagCanvas tag.
        _traCanvasTransform = GameObject.FindGameObjectWithTag("_TagCanvas").transform;   //获取UI画布信息
        //全屏节点
        _traNormal = UnityHelper.FindTheChildNode(_traCanvasTransform.gameObject, "Normal");
        //固定节点
        _traFixed = UnityHelper.FindTheChildNode(_traCanvasTransform.gameObject, "Fixed");
        //弹出框节点
        _traPopUI = UnityHelper.FindTheChildNode(_traCanvasTransform.gameObject, "PopUp");
        //脚本挂载节点
        _traUIScripts = UnityHelper.FindTheChildNode(_traCanvasTransform.gameObject, "_ScriptMgr");

        // Parenting under _ScriptMgr ties the manager's lifetime to the canvas, which is kept
        // across scene loads below.
        gameObject.transform.SetParent(_traUIScripts, false);              //将本脚本挂载到脚本管理节点下

        DontDestroyOnLoad(_traCanvasTransform);
    }

    /// <summary>
    /// 画布初始化
    /// </summary>
    private void InitRootCanvasLoading()
    {
        GameObject goCanvasPrefab = Instantiate(Resources.Load<GameObject>("Prefabs/UI/Canvas"));
        GameObject cameraFab = Instantiate(Resources.Load<GameObject>("Prefabs/UI/UICamera"));
        // The canvas renders through the newly created UI camera, which is also kept across scene
        // loads.
        goCanvasPrefab.GetComponent<Canvas>().worldCamera = cameraFab.GetComponent<Camera>();
        DontDestroyOnLoad(cameraFab);
    }

    /// <summary>
    /// 显示选中窗体
    /// </summary>
    /// <param name="uiFormID"></param>窗体ID
    public void ShowUIForms(int uiFormID)
    {
        //加载窗体到“所有窗体”缓存
        BaseUIForm baseUiForm = LoadFormsToAllUIFormsCache(uiFormID);

        // A form that failed to load is ignored here; LoadUIForm has already logged the error.
        if (baseUiForm == null)
        {
            return;
        }

        //判断该窗体是否清空"栈集合"里的其他窗体
        if (baseUiForm.CurrentType.IsClearStack)
        {
            // ClearStack hides the forms in the stack and empties it.
            ClearStack();
        }

        //再根据窗体不同的模式，分别作不同的加载处理
        switch (baseUiForm.CurrentType.UiFormShowMode)
        {
            case UIFormShowMode.Normal:
                LoadUIToCurrentCache(uiFormID);
                break;

            case UIFormShowMode.ReverseChange:
                PushUIFormToStack(uiFormID);
                break;

            case UIFormShowMode.HideOther:
                EnterUIFormsAndHideOther(uiFormID);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 关闭或返回上一个窗体
    /// </summary>
    /// <param name="uiFormID"></param>
    public void CloseUIForms(int uiFormID)
    {
        //“所有UI窗体”集合中如果没有记录，则直接返回
        BaseUIForm baseUiForm;    //用来存储返回的UI窗体
        // Closing a form that was never loaded does nothing.
        _dicAllUiForms.TryGetValue(uiFormID, out baseUiForm);
        if (baseUiForm == null)
        {
            return;
        }

        //根据窗体不同的显示类型，分别作不同的关闭处理
        switch (baseUiForm.CurrentType.UiFormShowMode)
        {
            case UIFormShowMode.Normal:
                ExitUIForms(uiFormID);
                break;
            case UIFormShowMode.ReverseChange:
                // PopUIForms does not use the ID; it always closes the top of the stack.
                PopUIForms(uiFormID);
                break;
            case UIFormShowMode.HideOther:
                ExitUIFormAndDisplayOther(uiFormID);
                break;
        }
    }

    /// <summary>
    /// 将窗体加载到所有窗体缓存
    /// </summary>
    /// <param name="uiFormID"></param>
    /// <returns></returns>
    private BaseUIForm LoadFormsToAllUIFormsCache(int uiFormID)
    {
        BaseUIForm baseUiForm;                   //窗体基类容器
        _dicAllUiForms.TryGetValue(uiFormID, out baseUiForm);
        if (baseUiForm == null)
        {
            // Reached only on a cache miss, so the Dictionary.Add in LoadUIForm never sees a
            // duplicate ID.
            baseUiForm = LoadUIForm(uiFormID);   //根据指定的ID，加载到“所有窗体”缓存 
        }
        return baseUiForm;
    }

    /// <summary>
    /// 根据指定的ID，加载窗体到“所有窗体”缓存
    /// </summary>
    /// <param name="uiFormID"></param>
    /// <returns></returns>
    private BaseUIForm LoadUIForm(int uiFormID)
    {
        GameObject gameBase = null;                                    //游戏物体基类      
        BaseUIForm baseUiForm = null;                                  //窗体基类容器

        // A null object here, or a missing canvas, leads to the error log below and a null return.
        gameBase = GameKernel.GetResourceMgr().LoadUiSync(uiFormID);

        if (_traCanvasTransform != null && gameBase != null)
        {
            baseUiForm = gameBase.GetComponent<BaseUIForm>();
            if (baseUiForm == null)
            {
                Debug.LogError("Error  can't get BaseUIForm script :" + uiFormID);
                return null;
            }

            // A UiFormType outside these three cases leaves the form where it was created.
            switch (baseUiForm.CurrentType.UiFormType)
            {
                //全屏类型 如果为全屏显示窗体，就将游戏物体的父类容器设置成全屏显示节点
                case UIFormType.Normal:
                    gameBase.transform.SetParent(_traNormal);
                    break;
                case UIFormType.Fixed:     //窗体为固定显示窗体，就设置为固定显示节点
                    gameBase.transform.SetParent(_traFixed);
                    break;
                case UIFormType.PopUP:     //窗体为弹出窗体，就将其设置为弹出窗体节点
                    gameBase.transform.SetParent(_traPopUI);
                    break;
            }

            //将窗体信息添加到“所有窗体”的集合中，然后返回窗体信息
            _dicAllUiForms.Add(uiFormID, baseUiForm);
        }
        else
        {
            Debug.LogError("_traCanvasTransform == null || goCloneUiPrefab == null:" + uiFormID);
        }
        return baseUiForm;
    }

    /// <summary>
    /// 将窗体 加载到“当前窗体”集合中
    /// </summary>
    /// <param name="uiFormID"></param>
    private void LoadUIToCurrentCache(int uiFormID)
    {
        //判断“正在显示窗体”集合中是否存在这个窗体，如果存在就不需要运行下列代码了，如果没有就加载
        BaseUIForm baseUiForm;
        _dicCurrentShowForms.TryGetValue(uiFormID, out baseUiForm);
        // Showing an already shown Normal form is a no-op, so Display is not called twice.
        if (baseUiForm != null) return;

        _dicAllUiForms.TryGetValue(uiFormID, out baseUiForm);
        if (baseUiForm == null)
        {
            Debug.LogError("Get BaseUIForm null :" + uiFormID);
            return;
        }

        //显示当前窗体
        baseUiForm.Display();

        //重置窗体的位置和状态到选中状态
        baseUiForm.Reset();

        //将当前显示的窗体，加入到 当前窗体缓存 集合中
        _dicCurrentShowForms.Add(uiFormID, baseUiForm);
    }

    /// <summary>
    /// 加载窗体到"栈集合"
    /// </summary>
    /// <param name="uiFormID"></param>
    private void PushUIFormToStack(int uiFormID)
    {
        //处理当前正在显示的UI窗体：设置游戏物体的暂停状态和可继续状态。
        if (_stackCurrentUIForms.Count > 0)
        {
            BaseUIForm topUiForms = _stackCurrentUIForms.Peek();
            // The previous top is frozen; PopUIForms calls ReDisplay on it once the form above is
            // closed.
            topUiForms.Freeze();
        }

        //从“所有窗体”集合中取出该窗体
        BaseUIForm baseUiForm;
        _dicAllUiForms.TryGetValue(uiFormID, out baseUiForm);
        if (baseUiForm == null)
        {
            Debug.LogError("_dicAllUiForms find form Name error :" + uiFormID);
            return;
        }

        //显示窗体
        baseUiForm.Display();

        //然后把当前这个窗体指定为栈顶元素（把以前窗体压到“栈底”）
        _stackCurrentUIForms.Push(baseUiForm);
    }

    /// <summary>
    /// 退出指定窗体
    /// </summary>
    /// <param name="uiFormID"></param>
    private void ExitUIForms(int uiFormID)
    {
        //“正在显示”的集合中如果没有记录，则直接返回
        BaseUIForm baseUiForm;     //用于存储从字典中取出来的值
        _dicCurrentShowForms.TryGetValue(uiFormID, out baseUiForm);
        // Closing a Normal form that is not in the shown set does nothing.
        if (baseUiForm == null)
        {
            return;
        }

        //指定窗体，标记为“隐藏状态”，且不是"栈集合"中的窗体
        baseUiForm.Hiding();
        _dicCurrentShowForms.Remove(uiFormID);
    }

    /// <summary>
    /// 返回上一个窗体
    /// </summary>
    /// <param name="uiFormID"></param>
    private void PopUIForms(int uiFormID)
    {
        // Example: with A under B on the stack, closing pops and hides B, then redisplays A. With
        // only A left, closing just hides A and leaves the stack empty.
        if (_stackCurrentUIForms.Count >= 2)        //如果窗体集合中有两个窗体了，才执行以下内容
        {
            //出栈处理（即当前窗体）
            BaseUIForm topUiForms = _stackCurrentUIForms.Pop();
            topUiForms.Hiding();

            //出栈后，下一个窗体做“重新显示”处理
            BaseUIForm nextUiForms = _stackCurrentUIForms.Peek();
            nextUiForms.ReDisplay();
        }
        else if (_stackCurrentUIForms.Count == 1)    //如果窗体集合只有1个了（就是只剩栈底的那个窗体了），就只将栈底的那个窗体隐藏
        {
            BaseUIForm topUiForms = _stackCurrentUIForms.Pop();
            topUiForms.Hiding();
        }
    }

    /// <summary>
    /// 退出指定窗体，并显示其他窗体
    /// </summary>
    /// <param name="uiFormID"></param>
    private void ExitUIFormAndDisplayOther(int uiFormID)
    {
        if (string.IsNullOrEmpty(uiFormID.ToString()))
        {
            return;
        }

        //“正在显示”的窗体集合中如果没有记录，则直接返回
        BaseUIForm baseUiForms;
        _dicCurrentShowForms.TryGetValue(uiFormID, out baseUiForms);
        if (baseUiForms == null)
        {
            return;
        }

        //指定的窗体，标记为“隐藏状态”，且把该窗体从"正在显示"的集合中移除 
        baseUiForms.Hiding();
        // Removal comes before the loops below, so the closing form is not redisplayed.
        _dicCurrentShowForms.Remove(uiFormID);

        //把"正在显示"集合中其他窗体做“重新显示”处理
        foreach (var baseUiForm in _dicCurrentShowForms)
        {
            // Every remaining shown form and every stacked form gets ReDisplay, including those
            // below the stack top.
            baseUiForm.Value.ReDisplay();
        }

        //把“栈集合”中的窗体做“重新显示处理”（处理栈集合中的，因为栈集合可能会有很多窗体）
        foreach (var baseUiForm in _stackCurrentUIForms)
        {
            baseUiForm.ReDisplay();
        }
    }

    /// <summary>
    /// 显示指定窗体，且隐藏其他所有窗体
    /// </summary>
    /// <param name="uiFormID"></param>
    private void EnterUIFormsAndHideOther(int uiFormID)
    {
        if (string.IsNullOrEmpty(uiFormID.ToString()))
        {
            return;
        }

        //判断"正在显示"的窗体集合中，将要显示的窗体是否已经存在
        BaseUIForm baseUiForm;
        _dicCurrentShowForms.TryGetValue(uiFormID, out baseUiForm);
        // Opening a HideOther form that is already shown does nothing, so the other forms are not
        // hidden again.
        if (baseUiForm != null)
        {
            return;
        }

        //把"正在显示"集合中的窗体都标记为“隐藏状态”
        foreach (var uiForm in _dicCurrentShowForms)
        {
            // Hidden forms stay in _dicCurrentShowForms and in the stack;
            // ExitUIFormAndDisplayOther relies on that to bring them back.
            uiForm.Value.Hiding();
        }
        //把“栈集合”中的窗体都标记为“隐藏状态”
        foreach (var uiForm in _stackCurrentUIForms)
        {
            uiForm.Hiding();
        }

        _dicAllUiForms.TryGetValue(uiFormID, out baseUiForm);
        if (baseUiForm == null)
        {
            Debug.LogError("Can't find the Name:" + uiFormID);
            return;
        }

        // Added to the shown set and displayed after all other forms have been hidden.
        _dicCurrentShowForms.Add(uiFormID, baseUiForm);
        baseUiForm.Display();
    }

    /// <summary>
    /// 清除栈集合
    /// </summary>
    private void ClearStack()
    {
        // Nothing to clear before Awake has created the stack, or when it is empty.
        if (_stackCurrentUIForms == null || _stackCurrentUIForms.Count == 0) return;

        // Each stacked form is hidden before the stack is emptied; nothing below is redisplayed.
        foreach (var uiForm in _stackCurrentUIForms)
        {
            uiForm.Hiding();
        }
        _stackCurrentUIForms.Clear();
    }

    private void InitUIFormsPath()
    {

    }

	/// <summary>
	/// 返回当前所加载的窗体数量
	/// </summary>
	/// <returns></returns>
	public int ShowAllUIFormsCount() {
		// -1 means Awake has not yet created the collections, which is distinct from 0 loaded
		// forms; the two methods below follow the same rule.
		if (_dicAllUiForms == null) {
			return -1;
		}
		return _dicAllUiForms.Count;
	}

	/// <summary>
	/// 当前显示的窗体数量
	/// </summary>
	/// <returns></returns>
	public int ShowCurrentUIFormsCount() {
		if (_dicCurrentShowForms == null) {
			return -1;
		}
		return _dicCurrentShowForms.Count;
	}

	public int ShowCurrentStackUIFormsCount() {
		if (_stackCurrentUIForms == null) {
			return -1;
		}
		return _stackCurrentUIForms.Count;
	}
}
