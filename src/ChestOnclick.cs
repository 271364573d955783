/*
 * Holds the chest's Full object, which Shop builds as an inactive child.
 */
using UnityEngine;

public class ChestOnclick : MonoBehaviour
{
    public GameObject Full;
}
