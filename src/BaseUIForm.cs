using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every form shown by <see cref="UIManager"/>.
/// </summary>
public class BaseUIForm : MonoBehaviour
{
    /// <summary>
    /// This form's id (see <see cref="UIType"/>), set in the prefab.
    /// </summary>
    public int UiFormId;

    /// <summary>
    /// This form's display settings, set in the prefab.
    /// </summary>
    public UIFormInfo CurrentType = new UIFormInfo();

    /// <summary>
    /// Shows the form; a pop-up form also shows the mask behind it.
    /// </summary>
    public virtual void Display()
    {
        Show();
    }

    /// <summary>
    /// Hides the form; a pop-up form also removes the mask.
    /// </summary>
    public virtual void Hiding()
    {
        gameObject.SetActive(false);
        if (CurrentType.UiFormType == UIFormType.PopUP)
        {
            UIMaskMgr.GetInstance().CancelMaskPanel();
        }
    }

    /// <summary>
    /// Shows the form again, like Display but without a subclass's set-up.
    /// </summary>
    public virtual void ReDisplay()
    {
        Show();
    }

    private void Show()
    {
        gameObject.SetActive(true);
        if (CurrentType.UiFormType == UIFormType.PopUP)
        {
            UIMaskMgr.GetInstance().SetMaskPanel(gameObject, 0.5f);
        }
    }

    /// <summary>
    /// Keeps the form shown beneath a form stacked on it.
    /// </summary>
    public virtual void Freeze()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Resets the form after it is shown; nothing by default.
    /// </summary>
    public virtual void Reset()
    {
    }

    /// <summary>
    /// The child object at the path under this form, or null (logged) when missing.
    /// </summary>
    protected GameObject GetUIObj(string path)
    {
        Transform child = transform.Find(path);
        if (child == null)
        {
            Debug.LogError(name + " has no child " + path);
            return null;
        }

        return child.gameObject;
    }

    /// <summary>
    /// Sets the one click handler of the button at the path; a later registration replaces an
    /// earlier one. The handler gets the button's object.
    /// </summary>
    protected void RegisterBtnEvent(string path, Action<GameObject> handler)
    {
        GameObject go = GetUIObj(path);
        if (go == null)
        {
            return;
        }

        Button button = go.GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => handler(go));
    }

    /// <summary>
    /// Shows the form with the given id.
    /// </summary>
    protected void OpenUIForm(int id)
    {
        UIManager.Instance.ShowUIForms(id);
    }

    /// <summary>
    /// Closes this form.
    /// </summary>
    protected void CloseUIForm()
    {
        UIManager.Instance.CloseUIForms(UiFormId);
    }

    /// <summary>
    /// Closes the form with the given id.
    /// </summary>
    protected void CloseOtherUIForm(int id)
    {
        UIManager.Instance.CloseUIForms(id);
    }
}
