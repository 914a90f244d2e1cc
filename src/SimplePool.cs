using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses objects made from a prefab: Despawn hides an object for the next Spawn of the same
/// prefab. An object that no pool made is destroyed instead.
/// </summary>
public static class SimplePool
{
    static Dictionary<GameObject, Stack<GameObject>> inactive = new Dictionary<GameObject, Stack<GameObject>>();
    static Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

    public static GameObject Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
    {
        Stack<GameObject> stack;
        if (!inactive.TryGetValue(prefab, out stack))
        {
            stack = new Stack<GameObject>();
            inactive[prefab] = stack;
        }
        // Objects of an unloaded scene are gone (== null) and are skipped.
        GameObject obj = null;
        while (obj == null && stack.Count > 0)
        {
            obj = stack.Pop();
        }
        if (obj == null)
        {
            obj = Object.Instantiate(prefab, pos, rot);
            obj.name = prefab.name;
            prefabOf[obj] = prefab;
        }
        obj.transform.position = pos;
        obj.transform.rotation = rot;
        obj.SetActive(true);
        return obj;
    }

    public static void Despawn(GameObject obj)
    {
        GameObject prefab;
        if (!prefabOf.TryGetValue(obj, out prefab))
        {
            Object.Destroy(obj);
        }
        else if (obj.activeSelf)
        {
            obj.SetActive(false);
            inactive[prefab].Push(obj);
        }
    }
}
