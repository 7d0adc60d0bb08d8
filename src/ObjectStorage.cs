/*
 * Keeps prefabs that can be looked up by name, plus a holding area for discarded objects. Awake
 * indexes the general, weapon and interface lists together by object name, indexes ships
 * separately, and maps ship ids 1 to 5 to names. Objects passed to AddTrash are parented under
 * Trash and destroyed together by CleanTrash, which SelectiveClean calls only past 200 entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectStorage : MonoBehaviour
{
    public List<GameObject> Storage;
    public List<GameObject> WeaponStorage;
    public List<GameObject> InterfaceStorage;
    public List<GameObject> ShipStorage;

    public Transform Trash;

    public static ObjectStorage Instance;

    Dictionary<int, string> ShipNames = new Dictionary<int, string>();
    Dictionary<string, GameObject> CachedList = new Dictionary<string, GameObject>();
    List<GameObject> TrashList = new List<GameObject>();
    Dictionary<string, GameObject> ShipFastList = new Dictionary<string, GameObject>();

    void Awake ()
    {
        Instance = this;

        // Dictionary.Add throws on a repeated key, so names must be unique across all three lists.
        foreach (var obj in Storage)
        {
            CachedList.Add(obj.name, obj);
        }

        foreach (var weapon in WeaponStorage)
        {
            CachedList.Add(weapon.name, weapon);
        }

        foreach (var xx in InterfaceStorage)    
        {
            CachedList.Add(xx.name, xx);
        }

        foreach (var item in ShipStorage)
        {
            ShipFastList.Add(item.name, item);
        }

        ShipNames.Add(1, "Firefly");
        ShipNames.Add(2, "FlappyFighter");
        ShipNames.Add(3, "Nighthawk");
        ShipNames.Add(4, "Ufo");
        ShipNames.Add(5, "Miner");
    }

    public GameObject GetObject(string name)
    {
        GameObject temp = null;
        CachedList.TryGetValue(name, out temp);
        return temp;
    }

    public GameObject GetShip(int id)
    {
        string temp= string.Empty;
        ShipNames.TryGetValue(id, out temp);

        // An unknown id leaves temp null after TryGetValue, so id 9 falls back to the Firefly
        // ship.
        if (temp == null)
        {
            temp = "Firefly";
        }
        return GetShip(temp);
    }

    public GameObject GetShip(string name)
    {
        GameObject result = null;
        ShipFastList.TryGetValue(name, out result);

        return result;
    }

    public void AddTrash(GameObject obj)
    {
        TrashList.Add(obj);
        obj.transform.parent = Trash;
    }

    public void CleanTrash()
    {
        foreach (var t in TrashList)
        {
            // Objects already destroyed elsewhere compare equal to null in Unity and are skipped.
            if (t != null)
            {
                Object.Destroy(t);
            }
        }

        TrashList = new List<GameObject>();
    }

    public void SelectiveClean()
    {
        if (TrashList.Count > 200)
        {
            CleanTrash();
        }
    }

}
