/*
 * One task of the task list. taskAwatdType names what the task counts; TaskManager.SetFinishTasks
 * compares the matching counter with its target to flag the task finished. A task shows only while
 * it is one of DataManager.choiseTasks; once finished, its get button grants the task's award
 * through the AwardPagePanel and marks the award taken, so it is given a single time.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskIt : MonoBehaviour
{
    public TaskAwrdType taskAwatdType;
    public AwardType awardType;
    public int awardNum;
    public int gunsp;
    public Button getBtn;
    public GameObject getedImg;

    private TaskMess taskMess;

    void Start()
    {
        EventTriggerListener.Get(getBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnEnable()
    {
        taskMess = null;
        for (int i = 0; i < DataManager.Instance.choiseTasks.Count; i++)
        {
            if (DataManager.Instance.choiseTasks[i].taskObj.GetComponent<TaskIt>().taskAwatdType == taskAwatdType)
            {
                taskMess = DataManager.Instance.choiseTasks[i];
            }
        }
        if (taskMess == null)
        {
            gameObject.SetActive(false);
            return;
        }
        getBtn.gameObject.SetActive(taskMess.isFinishi);
        getedImg.SetActive(taskMess.isGetAward);
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == getBtn.gameObject)
        {
            SetGetAward();
        }
    }

    //领取任务奖励
    public void SetGetAward()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        taskMess.isFinishi = false;
        taskMess.isGetAward = true;
        getBtn.gameObject.SetActive(false);
        getedImg.SetActive(true);
        DataManager.Instance.awardtype = awardType;
        DataManager.Instance.awardNum = awardNum;
        DataManager.Instance.gunsp = gunsp;
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
    }
}
