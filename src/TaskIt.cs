/*
 * Sits on a task object and names what the task counts; TaskManager.SetFinishTasks compares the
 * matching counter with its target to flag the task finished.
 */
using UnityEngine;

public class TaskIt : MonoBehaviour
{
    public TaskAwrdType taskAwatdType;
}
