/*
 * Holds inspector-serialized player event data: an event kind, a spawner, a delay, spawners to
 * unlock and a camera event. Its VisibilityWithEnum attributes reference eventType with the
 * CreatEnemy and GameCamera values.
 */
using UnityEngine;
   
[System.Serializable]
public class EventPlayerProperty
{
    public EventPlayerType eventType;
    [VisibilityWithEnum("eventType", true, new int[] { (int)EventPlayerType.CreatEnemy })]
    public EnemyCreat enemyCreatTf;
    [VisibilityWithEnum("eventType", false, new int[] { (int)EventPlayerType.GameCamera })]
    public float nextTm;
    public EnemyCreat[] unlockEnemyCreats;
    [VisibilityWithEnum("eventType", true, new int[] { (int)EventPlayerType.GameCamera })]
    public GameCameraEvent curCameraEvent;
        
}
