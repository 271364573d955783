/*
 * Keeps one object per shop cell in a 4 by 5 grid. CreateStuffInShop reads a staff id from column
 * 6 + j of shop row i and names a new child after column 0 of that staff's row; j = 0 reads column
 * 6. RedrewStuffFromShop destroys the cell's object.
 */
using UnityEngine;

public class ShopItemGenerator : MonoBehaviour
{
    GameObject[,] staffInShop = new GameObject[4, 5];

    public void CreateStuffInShop(int i, int j)
    {
        int staffID = int.Parse(AF.User.user.ShopItem[i][6 + j]);
        staffInShop[i, j] = new GameObject(AF.User.user.Stuff[staffID][0]);
        staffInShop[i, j].transform.parent = transform;
    }

    public void RedrewStuffFromShop(int staffID, int i, int j)
    {
        Destroy(staffInShop[i, j]);
        staffInShop[i, j] = null;
    }
}
