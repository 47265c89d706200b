/*
 * Routes taps on two column buttons through one handler, which compares the tapped object with
 * each button and calls the matching column method. The code's comments mark column one as an
 * unlock display and column two as a points display.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrueGunColumnPagePanel : MonoBehaviour
{
    public Button column1;
    public Button column2;


    // Use this for initialization
    void Start()
    {
        EventTriggerListener.Get(column1.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(column2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnButtonClick(GameObject go, System.Object _args, params object[] _params)
    {
        if (go == column1.gameObject)
        {
            //第一列 解锁展示

            SetFirstColumn();
        }

        if (go == column2.gameObject)
        {
            //第二列 积分展示

            SetSecondColumn();
        }
    }

    //解锁展示
    public void SetFirstColumn()
    {

    }

    //积分展示
    public void SetSecondColumn()
    {

    }
}
