/*
 * Shows a fixed-length loading screen. On each Display an integer progress value is tweened from 0
 * to 100 over loadTime seconds, Update mirrors it into the bar and label, and a timer closes the
 * form once loadTime elapses. Half a second after showing, it creates and then destroys one entity
 * in each People context.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Timers;

/// <summary>
/// 进场加载面板(固定进度条 / 可能会包括开场图片 广告什么的)
/// </summary>
public class StartLoadingPanel : BaseUIForm
{
    Text txtProgress; //加载进度显示
    Image imgProgress;//进度条
    float loadTime = 1;
    int progress;   //加载进度 %

    // Use this for initialization
    void Awake()
    {
        txtProgress = GetUIObj("txtProgress").GetComponent<Text>();
        imgProgress = GetUIObj("imgBar").GetComponent<Image>(); 
    }

    public override void Display()
    {
        base.Display();
        progress = 0;
        // DOTween drives the int field through the getter and setter lambdas. It reaches 100 when
        // the LoadEnd timer below fires, since both use loadTime.
        DOTween.To(() => { return progress; }, x => { progress = x; },100, loadTime);
       
        MonoSingleton<TimersManager>.Instance.SetTimer(this, loadTime, LoadEnd);

        // Invoke finds the method by its string name, so renaming LoadPeople breaks this call
        // without a compile error.
        Invoke("LoadPeople", 0.5f);
    }

    void LoadPeople()
    {
        // Each block creates one entity in a context, with both vector arguments zero, and then
        // destroys all entities of that context. The blocks cover People1000 through People1012 in
        // order.
        for (int i = 0; i < 1; i++)
        {
            People1000Context.Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        People1000Context.Instance.DestroyAllEntities();
        for (int i = 0; i < 1; i++)
        {
            People1001Context.Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        People1001Context.Instance.DestroyAllEntities();
        for (int i = 0; i < 1; i++)
        {
            People1002Context.Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        People1002Context.Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            People1003Context.Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        People1003Context.Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            People1004Context.Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        People1004Context.Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            People1005Context.Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        People1005Context.Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            People1006Context.Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        People1006Context.Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            People1007Context.Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        People1007Context.Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            People1008Context.Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        People1008Context.Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            People1009Context.Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        People1009Context.Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            People1010Context.Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        People1010Context.Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            People1011Context.Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        People1011Context.Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            People1012Context.Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        People1012Context.Instance.DestroyAllEntities();
    }

    public static bool isStartNewGame = false;

    void Update()
    {
        // Dividing by 100f avoids integer division: progress 45 gives a fill of 0.45 and the text
        // 正在加载45%···.
        imgProgress.fillAmount = progress / 100f;
        txtProgress.text = "正在加载" + progress + "%···";
    }

    void LoadEnd()
    {
        CloseUIForm(); 
    }

    public override void Hiding()
    {
        // Clears the pending LoadEnd so that a panel hidden before loadTime elapses is not closed
        // later by the old timer.
        MonoSingleton<TimersManager>.Instance.ClearTimer(LoadEnd);
        base.Hiding();
    }
}
