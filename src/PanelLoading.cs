/*
 * Loading screen that fills a progress bar while a scene loads. StartLoadScene first runs a timed
 * fill to about 98%, then starts LoadSceneAsync and refills the bar toward the reported progress,
 * then closes itself through UIManager. The light transform tracks fillAmount along the bar, and a
 * random tip from talks is shown on each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PanelLoading : MonoBehaviour
{
    public Image progressImg;
    public Text progressNum;
    public Text talk;
    public string[] talks;
    //进度条
    public Transform lightTf;
    public Transform particle_load;
    public Transform particle_end;

    private Vector3 disPoint = new Vector3();
    private Vector3 initPoint = new Vector3();

    bool isStartLoad = false;


    float ProgressShow = 0f;
    System.Random ran = new System.Random();
    private void OnEnable()
    {
        progressImg.fillAmount = 0;
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
        // Next(0, 11) returns 0 to 10, so talks needs at least 11 entries.
        int a = ran.Next(0, 11);
        talk.text = string.Empty + talks[a];
    }

    private void Start()
    {
        initPoint = new Vector3(particle_load.position.x, particle_load.position.y, particle_load.position.z);
        // updateParticleLoad puts the light at the start x plus this distance times fillAmount.
        // With start -300 and end 300, a fill of 0.5 gives x 0.
        disPoint = particle_end.localPosition - particle_load.localPosition;
    }

    public void exitPanel()
    {
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelLoading);
    }

    public IEnumerator StartLoadScene(string sceneStr)
    {
        isStartLoad = false;
        ProgressShow = 0f;
        // ShowDisprogressGress adds 0.02 per frame, so this phase lasts about 49 frames whatever
        // the scene.
        while (!isStartLoad)
        {
            ShowDisprogressGress();
            yield return null;
        }

        float DisplayProgress = 0;
        float ToProgress = 0;
        yield return new WaitForEndOfFrame();
        AsyncOperation SceneAsyncOperation = new AsyncOperation();
        SceneAsyncOperation = SceneManager.LoadSceneAsync(sceneStr);
        while (!SceneAsyncOperation.isDone)
        {
            ToProgress = SceneAsyncOperation.progress;
            // DisplayProgress starts at 0, so the bar drops back and climbs 0.01 per frame until
            // it catches up with the reported progress.
            while (DisplayProgress < ToProgress)
            {
                DisplayProgress += 0.01f;
                progressImg.fillAmount = DisplayProgress;
                updateParticleLoad();
                progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
                yield return null;
            }
            yield return null;
        }
        // After the load is done, this counts to 1 at 0.02 per frame without touching the bar; it
        // only adds a short delay before closing.
        ToProgress = 1;
        while (DisplayProgress < ToProgress)
        {
            DisplayProgress += 0.02f;
            yield return null;
        }
        exitPanel();
    }

    void ShowDisprogressGress()
    {
        if (!isStartLoad)
        {
            ProgressShow += 0.02f;
            progressImg.fillAmount = ProgressShow;
            updateParticleLoad();
            progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
            if (ProgressShow >= 0.98f)
                isStartLoad = true;
        }
    }
    void updateParticleLoad()
    {
        MyTool.SetLocalPositionX(lightTf, particle_load.localPosition.x + disPoint.x * progressImg.fillAmount);
    }

}
