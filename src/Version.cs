using UnityEngine; 

public class Version : Singleton<Version>
{
    /// <summary>
    /// Holds a screen type; the methods below have empty bodies.
    /// </summary>
    public EnumUIType curUIType;
    string uiName;


    void OpenTop()
    {
    }
    void openUnderframe()
    {
    }



    public void HideButton(EnumUIType uiType)
    {
    }

}
