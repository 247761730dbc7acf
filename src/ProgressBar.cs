/*
 * Drives the loading slider in two phases: a fixed animated fill to 62%, then the real progress
 * mapped onto the remaining 38%. StartDummyPercent runs the first phase. SetProgress calls
 * arriving before it finishes are held in waitPercent and replayed on completion. GoProgress
 * starts a repeating tween that copies nowPercent into the slider every update. oncomplete stops
 * it and notifies parents once progress reaches 100.
 */
using UnityEngine;
using GoEase;

public class ProgressBar : MonoBehaviour
{
    public UISlider slider;
    private const float DUMMY_PERCENT = 0.62f;
    private const float REALLY_PERCENT = 0.38f;
    private bool dummyComplete = false;

    /// <summary>
    /// NaN means no real progress has arrived during the dummy phase.
    /// </summary>
    private float waitPercent = float.NaN;

    int percent;
    bool isStart;
    float nowPercent = 1.0f;

    public void StartDummyPercent()
    {
        slider.value = 0f;
        Go.to(slider, 1.5f, new GoTweenConfig()
            .floatProp("value", DUMMY_PERCENT)
            .setIterations(1)
            .setEaseType(GoEaseType.CircOut)
            ).setOnCompleteHandler((tween) =>
            {
                dummyComplete = true;
                if (!float.IsNaN(waitPercent))
                {
                    GoProgress(waitPercent);
                }
            });
    }

    public void SetProgress(int percent)
    {
        this.percent = percent;
        // Maps 0..100 onto 0.62..1.0 and rounds to two decimals. 50 gives 0.62 + 0.19 = 0.81, and
        // 33 gives 0.7454, which rounds to 0.75.
        nowPercent = DUMMY_PERCENT + this.percent * 0.01f * REALLY_PERCENT;
        nowPercent = Mathf.RoundToInt(nowPercent * 100) / 100f;

        if (!dummyComplete)
        {
            waitPercent = nowPercent;
            return;
        }

        // Only one repeating tween is started. Later calls just change nowPercent, which that
        // tween picks up.
        if (!isStart)
        {
            GoProgress(nowPercent);
            isStart = true;
        }
    }

    private void GoProgress(float value)
    {
        // The tween animates no property and repeats without end. It serves only to run the update
        // handler every frame.
        Go.to(slider, 1f, new GoTweenConfig()
            .setIterations(-1)
            .setEaseType(GoEaseType.CircIn)
            ).setOnUpdateHandler((tween) =>
             {
                 slider.value = nowPercent;
             });
    }
    /// <summary>
    /// 进度条播放完成时调用
    /// </summary>
    public void oncomplete()
    {
        // Does nothing before real progress reaches 100. It then sets the final value, kills the
        // slider tweens and sends progressComplete up the hierarchy.
        if (percent >= 100)
        {
            slider.value = nowPercent;
            Go.killAllTweensWithTarget(slider);
            SendMessageUpwards("progressComplete");
        }
    }
}
