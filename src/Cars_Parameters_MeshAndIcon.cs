/*
 * Keeps the car catalogue, grouped, in a ScriptableObject loaded from Resources, and stores each
 * group's unlock state in PlayerPrefs as one string with one character per car. Every static
 * method reloads the asset into AllCarsIcon_Container before reading groups, so none depends on an
 * earlier call having filled it. The seed methods build the strings from the asset's UnlockedCar
 * and ShowAdsCountForUnlocedCar values. SetUnlokedCars_forPlayerPrefs rewrites one character, and
 * the getters read characters back to report one car's state or count unlocked cars. A character
 * is "*" for an unlocked car, a digit 1 to 9 for a car with an ad count, and "0" otherwise.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// The default file name matches the name the static methods pass to Resources.Load, so the asset
/// must keep that name and sit in a Resources folder to be found.
/// </summary>
[CreateAssetMenu(fileName = "Cars_Parameters_MeshAndIcon", menuName = "Cars Parameters Mesh And Icon")]
public class Cars_Parameters_MeshAndIcon : ScriptableObject
{
    /// <summary>
    /// One car: its icon, its starting unlock state and ad count, and the meshes for its body and
    /// wheels.
    /// </summary>
    [System.Serializable]
    public class Cars_Parameters
    {
        public Sprite UI_Background_Icon;
        public string Background_IconsName = "value";

        /// <summary>
        /// Starting state only; it seeds a "*" when the group string is first built, and later
        /// unlocks are kept in PlayerPrefs.
        /// </summary>
        public bool UnlockedCar;
        /// <summary>
        /// Encoded as one character clamped to 1..9, so a value of 12 is saved as 9; zero with
        /// UnlockedCar false is saved as "0".
        /// </summary>
        public int ShowAdsCountForUnlocedCar;

        public Mesh CarMesh;
        /// <summary>
        /// Created with four slots, one per wheel.
        /// </summary>
        public Mesh[] wheelMesh = new Mesh[4];
    }

    [System.Serializable]
    public class CarsGroupClass
    {
        public string CarsGroupName = "value";
        public List<Cars_Parameters> Cars = new List<Cars_Parameters>(1);
    }

    /// <summary>
    /// A group's position in this list is its save index, so reordering groups makes them read
    /// other groups' saved strings.
    /// </summary>
    public List<CarsGroupClass> AllGroup = new List<CarsGroupClass>(1);

    public List<Cars_Parameters> AllCarsGroup = new List<Cars_Parameters>(1);

    /// <summary>
    /// Reassigned by each static method from Resources.Load; only this class can set it.
    /// </summary>
    public static Cars_Parameters_MeshAndIcon AllCarsIcon_Container { get; private set; }


    /// <summary>
    /// Builds the PlayerPrefs key from the group index alone; the second argument is overwritten
    /// and plays no part, so group 3 maps to "UnlockedCarsGroup_3".
    /// </summary>
    public static string GetCarsGrouNameForSave(int CarsGroupNum, string CarsGrouNameForSave)
    {
        return CarsGrouNameForSave = "UnlockedCarsGroup_" + CarsGroupNum;
    }
    public static void UnLockedAll_CarIsUnlocked_inPlayerPrefs()
    {

        AllCarsIcon_Container = Resources.Load("Cars_Parameters_MeshAndIcon", typeof(Cars_Parameters_MeshAndIcon)) as Cars_Parameters_MeshAndIcon;

        for (int i = 0; i < AllCarsIcon_Container.AllGroup.Count; i++)
        {
            string  UnlockedCarString = string.Empty;

            // Only groups that have never been saved are seeded, so existing progress is left
            // untouched.
            if (!PlayerPrefs.HasKey(GetCarsGrouNameForSave(i, string.Empty)))
            {
                for (int d = 0; d < AllCarsIcon_Container.AllGroup[i].Cars.Count; d++)
                {
                    // Each car adds "*" when unlocked, its ad count when non-zero (one digit, at
                    // most 9), otherwise "0"; a group of three cars with ad counts 0, 3 and
                    // unlocked gives "03*".
                    if (AllCarsIcon_Container.AllGroup[i].Cars[d].UnlockedCar) UnlockedCarString += "*";
                    else if (AllCarsIcon_Container.AllGroup[i].Cars[d].ShowAdsCountForUnlocedCar != 0) UnlockedCarString += Mathf.Clamp(AllCarsIcon_Container.AllGroup[i].Cars[d].ShowAdsCountForUnlocedCar, 1, 9);
                    else UnlockedCarString += "0";

                    // Written after every car, so the key ends up holding the full string; a group
                    // with no cars gets no key.
                    PlayerPrefs.SetString(GetCarsGrouNameForSave(i, string.Empty), UnlockedCarString);
                }
            }
        }
    }
    /// <summary>
    /// Seeds missing groups and extends groups whose saved string is shorter than the current car
    /// list, keeping the characters already saved.
    /// </summary>
    public static void AddUnLockedAll_CarIsUnlocked_inPlayerPrefs()
    {

        AllCarsIcon_Container = Resources.Load("Cars_Parameters_MeshAndIcon", typeof(Cars_Parameters_MeshAndIcon)) as Cars_Parameters_MeshAndIcon;

        for (int i = 0; i < AllCarsIcon_Container.AllGroup.Count; i++)
        {
            string UnlockedCarString = PlayerPrefs.GetString(GetCarsGrouNameForSave(i, string.Empty), string.Empty);

            int c = UnlockedCarString.Length;

            if (c == 0)
            {
                for (int d = 0; d < AllCarsIcon_Container.AllGroup[i].Cars.Count; d++)
                {
                    if (AllCarsIcon_Container.AllGroup[i].Cars[d].UnlockedCar) UnlockedCarString += "*";
                    else if (AllCarsIcon_Container.AllGroup[i].Cars[d].ShowAdsCountForUnlocedCar != 0) UnlockedCarString += Mathf.Clamp(AllCarsIcon_Container.AllGroup[i].Cars[d].ShowAdsCountForUnlocedCar, 1, 9);
                    else UnlockedCarString += "0";

                }

                PlayerPrefs.SetString(GetCarsGrouNameForSave(i, string.Empty), UnlockedCarString);
            }
            else if (c != AllCarsIcon_Container.AllGroup[i].Cars.Count)
            {
                // Only cars from index c onward are encoded. A saved "*0" for a group of four
                // whose third car is unlocked and whose fourth has an ad count of 12 becomes
                // "*0*9". If the saved string is longer than the list, this loop does not run and
                // the string is saved back unchanged.
                for (int d = c; d < AllCarsIcon_Container.AllGroup[i].Cars.Count; d++)
                {
                    if (AllCarsIcon_Container.AllGroup[i].Cars[d].UnlockedCar) UnlockedCarString += "*";
                    else if (AllCarsIcon_Container.AllGroup[i].Cars[d].ShowAdsCountForUnlocedCar != 0) UnlockedCarString += Mathf.Clamp(AllCarsIcon_Container.AllGroup[i].Cars[d].ShowAdsCountForUnlocedCar, 1, 9);
                    else UnlockedCarString += "0";
                }
                PlayerPrefs.SetString(GetCarsGrouNameForSave(i, string.Empty), UnlockedCarString);
            }
            else
            {
                PlayerPrefs.SetString(GetCarsGrouNameForSave(i, string.Empty), UnlockedCarString);
            }
        }



    }
    /// <summary>
    /// Overwrites every group with one "*" per car, marking all cars unlocked whatever was saved.
    /// </summary>
    public static void AddUnLockedAll_Carі_inPlayerPrefs()
    {

        AllCarsIcon_Container = Resources.Load("Cars_Parameters_MeshAndIcon", typeof(Cars_Parameters_MeshAndIcon)) as Cars_Parameters_MeshAndIcon;

        for (int i = 0; i < AllCarsIcon_Container.AllGroup.Count; i++)
        {
            string UnlockedCarString = string.Empty;

            for (int d = 0; d < AllCarsIcon_Container.AllGroup[i].Cars.Count; d++)
            {
                UnlockedCarString += "*";
            }
            PlayerPrefs.SetString(GetCarsGrouNameForSave(i, string.Empty), UnlockedCarString);


        }



    }

    /// <summary>
    /// вносит информацию о то что машина открыта.
    /// </summary>
    public static void SetUnlokedCars_forPlayerPrefs(int CarsGroupNum, int IconCar, string UnlokedCars)
    {
        string myString = UnlokedCars;
        int myIndex = IconCar;

        // Only a single character is accepted, since it replaces exactly one slot; longer or empty
        // values are logged and nothing is saved.
        if (myString.Length == 1)
        {

            string StringOpenCar = PlayerPrefs.GetString(GetCarsGrouNameForSave(CarsGroupNum, string.Empty));
            var characters = new string[StringOpenCar.Length];
            for (int i = 0; i < characters.Length; i++)
                characters[i] = StringOpenCar[i].ToString();

            // IconCar must be below the saved string's length, so the group must be seeded first.
            // With "03*" saved, index 1 and value "2" give "02*".
            characters[myIndex] = myString;

            string newString = string.Empty;

            for (int i = 0; i < characters.Length; i++)
            {
                newString += characters[i];
            }

            PlayerPrefs.SetString(GetCarsGrouNameForSave(CarsGroupNum, string.Empty), newString);

        }
        else Debug.LogError("Unloked Cars string Length more 1 / UnlokedCars string is: " + UnlokedCars);



    }


    /// <summary>
    /// Получаем информацию о то что машина открыта. 
    /// Если целое число то это значит что машины надо показать рекламу столько раз 
    /// Если * то машина открыта.
    /// </summary>
    public static string GetUnlokedCars_forPlayerPrefs(int CarsGroupNum, int IconCar)
    {
        string StringOpenCar = string.Empty;
        var characters = PlayerPrefs.GetString(GetCarsGrouNameForSave(CarsGroupNum, string.Empty));
        string[] CarsList = new string[characters.Length];
        for (int i = 0; i < CarsList.Length; i++)
        {

            CarsList[i] = characters[i].ToString();

            // Returns the character at IconCar. It returns an empty string when IconCar is not
            // below the saved length or when nothing is saved.
            if (i == IconCar)
            {
                StringOpenCar = CarsList[IconCar].ToString();
            }


        }
        return StringOpenCar;
    }


    /// <summary>
    /// Получаем количесво уже открытых машин в текущей группе
    /// </summary>
    public static int GetSumUnlokedCars_forPlayerPrefs(int CarsGroupNum)
    {
        int SumUnloked = 0;
        var characters = PlayerPrefs.GetString(GetCarsGrouNameForSave(CarsGroupNum, string.Empty));
        string[] CarsList = new string[characters.Length];
        for (int i = 0; i < CarsList.Length; i++)
        {

            CarsList[i] = characters[i].ToString();

            // Both "*" and "1" are counted, so "01*1" gives 3.
            if (CarsList[i].ToString() == "1" || CarsList[i] == "*")
            {
                SumUnloked += 1;
            }

        }
       
        return SumUnloked;
    }

    /// <summary>
    /// Получаем количесво уже открытых машин во всех группах
    /// </summary>
    public static int GetSumAllUnlokedCars_forPlayerPrefs()
    {

        int SumAllUnlokedCars = 0;
        AllCarsIcon_Container = Resources.Load("Cars_Parameters_MeshAndIcon", typeof(Cars_Parameters_MeshAndIcon)) as Cars_Parameters_MeshAndIcon;

        // Groups are counted from the asset, so saved keys beyond its group count are ignored.
        for (int i = 0; i < AllCarsIcon_Container.AllGroup.Count; i++)
        {
            var characters = PlayerPrefs.GetString(GetCarsGrouNameForSave(i, string.Empty));
            string[] CarsList = new string[characters.Length];
            for (int d = 0; d < CarsList.Length; d++)
            {

                CarsList[d] = characters[d].ToString();

                if (CarsList[d].ToString() == "1" || CarsList[d] == "*")
                {
                    SumAllUnlokedCars += 1;
                }

            }
        }

        return SumAllUnlokedCars;
    }
    /// <summary>
    /// Получаем количесво машь укоторых открыт лок, указанной группы
    /// </summary>
    public static int OpenNumCarInGroup(int GroupCarsNum)
    {
        int OpenNumCarInGroup = 0;
        AllCarsIcon_Container = Resources.Load("Cars_Parameters_MeshAndIcon", typeof(Cars_Parameters_MeshAndIcon)) as Cars_Parameters_MeshAndIcon;

        // Walks the cars in order. The first "*" returns its position plus one at once; otherwise
        // the result is the last position whose digit is at least 1. "00*3" gives 3, "0300" gives
        // 2 and "0000" gives 0.
        for (int b = 0; b < AllCarsIcon_Container.AllGroup[GroupCarsNum].Cars.Count; b++)
        {
            if (GetUnlokedCars_forPlayerPrefs(GroupCarsNum, b) == "*")
            {
                OpenNumCarInGroup = b + 1;
                return OpenNumCarInGroup;
            }
            else if (int.Parse(GetUnlokedCars_forPlayerPrefs(GroupCarsNum, b)) >= 1)
            {
                OpenNumCarInGroup = b + 1;

            }
        }
        return OpenNumCarInGroup;
    }

    /// <summary>
    /// Проверяем не открыты ли все машины в текущей группе. для вывода под кнопкой "else"
    /// </summary>
    public static bool CheckedWarning_Image(int GroupCarsNum)
    {
        bool ShowWarning = false;
        AllCarsIcon_Container = Resources.Load("Cars_Parameters_MeshAndIcon", typeof(Cars_Parameters_MeshAndIcon)) as Cars_Parameters_MeshAndIcon;

        // The result becomes true as soon as any car in the group is saved as "*"; the loop still
        // runs to the end.
        for (int b = 0; b < AllCarsIcon_Container.AllGroup[GroupCarsNum].Cars.Count; b++)
        {
            if (GetUnlokedCars_forPlayerPrefs(GroupCarsNum, b) == "*")
            {
                ShowWarning = true;
            }
        }
        return ShowWarning;
    }


}
