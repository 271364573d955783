/*
 * Holds the pet prefabs and the shop sound objects that Shop fills in.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemDB : MonoBehaviour
{
    public List<GameObject> Pets_prefab;
    public List<GameObject> AudioShop;
}
