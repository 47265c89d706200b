/*
 * Serializable tutorial settings. TeachStep holds an object shown during a step, its original top
 * and parent transforms, and whether to set a sorting order. Guidefiger positions a guide finger
 * under given parents and carries its text.
 */
using UnityEngine;
  


 [System.Serializable]
  public class TeachStep
    {
        public TeachEnum teachEnum;           //教学步骤
        public Transform TeachTF;             //可见教学物体
        public Transform OriginalTopTF;     //获取的原始父物体
        public Transform OriginalParentTF;      //获取的原始正父物体
        public bool setSortingOrder = false;  //设置屏幕排序

        /// <summary>
        /// NonSerialized keeps this value out of saved inspector data, so it only holds what is
        /// assigned at runtime.
        /// </summary>
        [System.NonSerialized]
        public int oriSortingOrder;         //获取原有屏幕排序
    }

[System.Serializable]
    public class Guidefiger
    {
        public TeachEnum guideType;
        public Transform figerParentTf;
        public Transform figerTopTf;
        public Vector3 FigerPos;
        public Transform figerLastPa;
    public string talk;           //手指说的话
    }
