/*
 * Tracks the greatest height the player has reached and shows it as text on a panel. Each frame
 * compares the player's y position with the best so far and rewrites the text only when that is
 * exceeded.
 */
using UnityEngine;
using TMPro;
using MoreMountains.Tools;

public class Menu_Score : MonoBehaviour
{
    GameObject heightPanel;
    TextMeshProUGUI tmpText;
    public int height;
    GameObject player;

    void Awake()
    {
        heightPanel = gameObject.transform.Find("Panel_Height").gameObject;
        tmpText = heightPanel.GetComponentInChildren<TextMeshProUGUI>();
        // The player is found through the PlayerMovement singleton in Awake, so that instance must
        // exist by then.
        player = MMSingleton<PlayerMovement>.Instance.gameObject;
        tmpText.text = "0";
    }

    private void Update()
    {
        if(player.transform.position.y > height)
        {
            // The cast truncates toward zero, so a y of 7.9 is stored and shown as 7.
            height = (int)player.transform.position.y;
            UpdateHeight();
        }
    }

    void UpdateHeight()
    {
        tmpText.text = height.ToString();
    }

    private void OnLevelWasLoaded(int level)
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainMenu")
        {
            heightPanel.SetActive(false);
        } else
        {
            heightPanel.SetActive(true);
            // The height resets to 0 for every level not named MainMenu, but the text keeps its
            // old value until the player rises above 0.
            height = 0;
        }
    }
}
