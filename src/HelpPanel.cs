/*
 * Help screen whose only control, btnClose, closes it; the handler is registered by Init on each
 * Display.
 */
using lygame;
using UnityEngine;
using UnityEngine.UI;

public class HelpPanel : BaseUIForm
{
    public HelpPanel()
    {

    }

    private void Init()
    {
        this.RegisterBtnEvent("btnClose", (GameObject go) =>
        {
            this.CloseUIForm();
        });
    }


    public override void Display()
    {
        Init();

        base.Display();
    }
}
