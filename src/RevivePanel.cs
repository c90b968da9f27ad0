/*
 * Panel with no behaviour of its own: Display runs an empty Init and then the base display.
 */
using lygame;
using UnityEngine;
using UnityEngine.UI;

public class RevivePanel : BaseUIForm
{
    public RevivePanel()
    {

    }

    private void Init()
    {
    }


    public override void Display()
    {
        Init();
        base.Display();
    }


}
