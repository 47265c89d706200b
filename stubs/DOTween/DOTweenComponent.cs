// Stand-in for DOTween (DG.Tweening): a small working replacement of the DOTween members this game
// calls, written from the callers and DOTween's documented behaviour (not DOTween's source).
// The component on the "[DOTween]" GameObject; the engine calls its Update each frame.
using UnityEngine;

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update();
        }
    }
}
