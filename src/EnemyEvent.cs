/*
 * Holds inspector-serialized event data for an enemy type. Each EventEnemyProperty pairs an event
 * kind with a state and a delay. Its VisibilityWithEnum attributes reference eventType together
 * with the ChangeState and Stop values.
 */
using UnityEngine;

/// <summary>
/// 怪属性
/// </summary>
[System.Serializable]
public class EnemyEvent
{
    public EnemyType curEnemyType;
    public EventEnemyProperty[] eventPropertys;

}
[System.Serializable]
public class EventEnemyProperty
{
    public EventEnemyType eventType;
    [VisibilityWithEnum("eventType", true, new int[] { (int)EventEnemyType.ChangeState })]
    public EnemyState state;
    [VisibilityWithEnum("eventType", false, new int[] { (int)EventEnemyType.Stop })]
    public float nextTm;
      
}
