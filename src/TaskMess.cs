/*
 * One task entry of DataManager.myTaskMess / choiseTasks: its index, whether it is finished and
 * whether its award was taken, and the task object whose TaskIt says what the task counts.
 */
using System;
using UnityEngine;

[Serializable]
public class TaskMess
{
    public int index;
    public bool isFinishi;
    public bool isGetAward;
    public GameObject taskObj;
}
