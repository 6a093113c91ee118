/*
 * Looks up a child panel by name in Awake, then shows or hides it when the open and close methods
 * are called.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
using TMPro;
using MoreMountains.CorgiEngine;

public class Menu_Customize : MonoBehaviour
{
    GameObject MenuGO;

    void Awake()
    {
        MenuGO = gameObject.transform.Find("Panel_CustomizeMenu").gameObject;
    }

    public void OpenCustomizeMenu()
    {
        MenuGO.SetActive(true);
    }

    public void CloseCustomizeMenu()
    {
        MenuGO.SetActive(false);
    }
}
