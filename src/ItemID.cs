/*
 * Holds a plain integer ID that other scripts can read from a GameObject.
 */
using UnityEngine;

public class ItemID : MonoBehaviour {
    public int ID;
}
