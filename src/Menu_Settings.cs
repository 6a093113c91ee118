/*
 * Looks up the settings panel by name in Awake, then shows or hides it when the open and close
 * methods are called.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
using TMPro;
using MoreMountains.CorgiEngine;

public class Menu_Settings : MonoBehaviour
{
    GameObject MenuGO;

    void Awake()
    {
        MenuGO = gameObject.transform.Find("Panel_SettingsMenu").gameObject;
    }

    public void OpenSettingsMenu()
    {
        MenuGO.SetActive(true);
    }

    public void CloseSettingsMenu()
    {
        MenuGO.SetActive(false);
    }
}
