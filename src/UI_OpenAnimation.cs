/*
 * Drives the Animator's "Open" bool to open or close a menu, and shows or hides an optional
 * confirm panel along with it. Enabling the object always starts it in the closed state.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_OpenAnimation : MonoBehaviour {

    public Animator UI_Menu;
    public GameObject Close_CoinsConfirmWindows_Panel; // Закрываем панель при выходе из меню.

    void OnEnable() { ClosePanel(); } // Закрываем панель при выходе из меню.
    public void UIOpen() { OpenPanel(); }
    public void UIClose() { ClosePanel(); }

    void OpenPanel()
    {
        UI_Menu.SetBool("Open", true);
        // The panel is optional; when it is unassigned, only the Animator is changed.
        if (Close_CoinsConfirmWindows_Panel != null) Close_CoinsConfirmWindows_Panel.SetActive(true);
    }

    void ClosePanel()
    {
        UI_Menu.SetBool("Open", false);
        if (Close_CoinsConfirmWindows_Panel != null) Close_CoinsConfirmWindows_Panel.SetActive(false);
    }
}
