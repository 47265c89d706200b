/*
 * Lists two prop kinds plus NULL, which takes value 2.
 */
using UnityEngine;

public enum PropType
{
    电塔,
    风车,
    NULL
}
