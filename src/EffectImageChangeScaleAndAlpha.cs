/*
 * Every _intervalTime seconds, tweens the Image's alpha to 1 and its scale to 0.5 over one second,
 * then yoyos both back.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class EffectImageChangeScaleAndAlpha : MonoBehaviour{
    private float _timer;
    public float _intervalTime;//间隔时间

    void Start(){
        // Starting at 6 fires the first pulse at once when _intervalTime is 6 or less.
        _timer = 6;
    }

    void Update(){
        _timer += Time.deltaTime;
        if(_timer >= _intervalTime){
            _timer = 0;
            gameObject.GetComponent<Image>().DOFade(1, 1).SetLoops(2, LoopType.Yoyo);
            gameObject.transform.DOScale(0.5f, 1).SetLoops(2, LoopType.Yoyo);
        }
    }
}
