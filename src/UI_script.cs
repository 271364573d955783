/*
 * Holds the shop screen's UI objects, which Shop assigns. tutorial shows at most one tutorial
 * pointer, and NewSpaceMadeInStorage rewrites the storage count text from the user's save.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_script : MonoBehaviour
{
    public Text money;
    public Text Info;
    public Text StorageCount;
    public GameObject Tutor_UI;
    public GameObject ShopItemGenerator;
    public GameObject Stuff_Overview;
    public GameObject Save;
    public GameObject Purse_UI;
    public List<GameObject> ShopItemButtons;
    public List<GameObject> TutorialPointers;
    public int petID;

    public void tutorial(int step)
    {
        for (int i = 0; i < TutorialPointers.Count; i++)
        {
            // Step 2 leaves only TutorialPointers[2] active; a step outside the list, such as -1,
            // hides them all.
            TutorialPointers[i].SetActive(i == step);
        }
    }

    public void NewSpaceMadeInStorage()
    {
        // Items held over capacity: three items with the default capacity of 20 shows "3/20".
        StorageCount.text = AF.User.user.Storage.Count + "/" + AF.User.user.storage;
    }
}
