/*
 * Switches between a root menu and one tracked submenu; subSubMenu swaps submenus without showing
 * the root.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public GameObject rootMenu;
    public GameObject currentMenu;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void RootMenu()
    {
        rootMenu.SetActive(true);
        // currentMenu must already be set by subMenu or the Inspector, or there is no menu here to
        // hide.
        currentMenu.SetActive(false);
    }

    public void subMenu(GameObject submenu)
    {
        currentMenu = submenu;
        currentMenu.SetActive(true);
        rootMenu.SetActive(false);
    }

    public void subSubMenu(GameObject newMenu)
    {
        currentMenu.SetActive(false);
        currentMenu = newMenu;
        currentMenu.SetActive(true);
    }
}
