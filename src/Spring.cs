/*
 * A walking path of the level scene (springPath.pathPointTFs). A role that has this Spring as its
 * curSpring moves along it through RoleBase.SetMoveToNext: SetPlayerMove turns the role toward its
 * path point curPathPoint and tweens it there at moveSpeed (the tweens are the role's moveTween,
 * so RoleBase.SetRoleStopMove pauses and resumes them). On arrival the point becomes the role's
 * curStayPathPoint and, unless it is the last point, the role goes on to the next one; an enemy
 * at the last point has arrived (isArriveGoal) and stands idle, ready to attack.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Spring : MonoBehaviour
{
    public SpringPath springPath;
    /// <summary>
    /// Units per second along the path.
    /// </summary>
    public float moveSpeed;

    public void SetPlayerMove(RoleBase role)
    {
        Vector3 point = springPath.pathPointTFs[role.curPathPoint].position;
        float tm = Vector3.Distance(role.curTransform.position, point) / moveSpeed;
        role.curTransform.LookAt(new Vector3(point.x, role.curTransform.position.y, point.z));
        // Three axis tweens of the same length move the role in a straight line.
        role.curTransform.DOMoveY(point.y, tm).SetEase(Ease.Linear);
        role.curTransform.DOMoveZ(point.z, tm).SetEase(Ease.Linear);
        role.moveTween = role.curTransform.DOMoveX(point.x, tm).SetEase(Ease.Linear).OnComplete(() =>
        {
            role.curStayPathPoint = role.curPathPoint;
            if (role.curPathPoint < springPath.pathPointTFs.Length - 1)
            {
                role.curPathPoint++;
                role.SetMoveToNext();
            }
            else if (role is Enemy)
            {
                // An enemy at the end of its path has reached its goal: it stands there and attacks.
                role.isArriveGoal = true;
                ((Enemy)role).ChangerEnemyState(EnemyState.待机);
            }
        });
    }
}

/// <summary>
/// 路线的节点
/// </summary>
[Serializable]
public class SpringPath
{
    public Transform[] pathPointTFs;
}
