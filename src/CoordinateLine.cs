/*
 * A line of points laid along a level's route. Roles keep their position on it as a point index
 * (RoleBase.CoordinateLinePointI), and GetDistance measures how far apart two such indices are:
 * the length of the line between them, point to point, in whole units. Player uses it to wait
 * for its boss when it has got too far away.
 */
using UnityEngine;

public class CoordinateLine : MonoBehaviour
{
    public Transform[] points;

    public int GetDistance(int pointA, int pointB)
    {
        // An index of -1 means the role is not on the line yet.
        if (pointA < 0 || pointB < 0)
        {
            return 0;
        }
        int from = Mathf.Min(pointA, pointB);
        int to = Mathf.Max(pointA, pointB);
        float distance = 0;
        for (int i = from; i < to; i++)
        {
            distance += Vector3.Distance(points[i].position, points[i + 1].position);
        }
        return (int)distance;
    }
}
