using UnityEngine;

/// <summary>
/// One showroom tab: the icon buttons of car group GroupNum. An empty IconButtons list makes the
/// tab "Coming Soon".
/// </summary>
public class ShopCars_Scroll : MonoBehaviour
{
    public int GroupNum;
    public GameObject[] IconButtons = new GameObject[0];

    /// <summary>
    /// Brings the saved unlock strings up to the asset's car count, gives each button its group
    /// and index, and refreshes its icon. UI_CarsShop_Menu calls it again whenever the tab is shown.
    /// </summary>
    public void Start()
    {
        Cars_Parameters_MeshAndIcon.AddUnLockedAll_CarIsUnlocked_inPlayerPrefs();
        for (int i = 0; i < IconButtons.Length; i++)
        {
            IconCarsButton button = IconButtons[i].GetComponent<IconCarsButton>();
            button.CarsGroupNum = GroupNum;
            button.CarsIconNum = i;
            button.Awake();
        }
    }
}
