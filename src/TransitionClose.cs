/*
 * Slides two UI panels between off-screen and the center. Awake parks the top panel one screen
 * width to the left and the bottom one a screen width to the right. PlayTransition moves both to
 * the center over 1 second with an exponential ease-in, covering the screen. ExitTransition sends
 * them back out with an ease-out.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

public class TransitionClose : MonoBehaviour
{
    public GameObject top;
    public GameObject bot;

    private Vector3 offScreenLeftPosition;
    private Vector3 offScreenRightPosition;
    private Vector3 centerPosition;

    private RectTransform rtTop;
    private RectTransform rtBot;


    public void Awake()
    {
        rtTop = top.GetComponent<RectTransform>();
        rtBot = bot.GetComponent<RectTransform>();

        centerPosition = new Vector3(0, 0, 0);
        // Screen.width is read once here, so the off-screen offsets keep the width that applied at
        // Awake.
        offScreenLeftPosition = new Vector3(-Screen.width, 0, 0);
        offScreenRightPosition = new Vector3(Screen.width, 0, 0);

        rtBot.localPosition = offScreenRightPosition;
        rtTop.localPosition = offScreenLeftPosition;
    }

    public void PlayTransition()
    {
        LeanTween.move(rtTop, centerPosition, 1f).setEase(LeanTweenType.easeInExpo);
        LeanTween.move(rtBot, centerPosition, 1f).setEase(LeanTweenType.easeInExpo);
    }
    
    public void ExitTransition()
    {
        LeanTween.move(rtTop, offScreenLeftPosition, 1f).setEase(LeanTweenType.easeOutExpo);
        LeanTween.move(rtBot, offScreenRightPosition, 1f).setEase(LeanTweenType.easeOutExpo);
    }
}
