/*
 * Maps names to Unity objects through two parallel lists filled in the inspector, and fetches them
 * by name as objects, GameObjects or components. A value is read at the index where its name sits
 * in propNames, so both lists must keep the same length and order.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class PropsProxy : MonoBehaviour {
    /// <summary>
    /// None of the lookups here read this count.
    /// </summary>
    public int propsCount = 0;      //pubic int only for inspector list
    public List<string> propNames;
    public List<Object> propValues;

    public T Get<T>(string propName) where T : Component
    {
        // A value that is not a GameObject, such as a component stored directly, gives null here
        // rather than that component.
        GameObject go = this.GetObject(propName) as GameObject;
        if (go != null)
        {
            return go.GetComponent<T>();
        }
        return null;
    }

    public GameObject[] GetGameObjects(params string[] propNames)
    {
        // Results line up with the requested names, with null for each name not found.
        GameObject[] ret = new GameObject[propNames.Length];
        for(int i=0; i<propNames.Length; ++i)
        {
            ret[i] = GetGameObject(propNames[i]);
        }
        return ret;
    }

    public T[] GetAll<T>(params string[] propNames) where T : Component
    {
        T[] objs = new T[propNames.Length];
        for (int i = 0; i < propNames.Length; ++i)
        {
            objs[i] = Get<T>(propNames[i]);
        }
        return objs;
    }

    public Object GetObject(string propName)
    {
        // A duplicate name resolves to its first entry; an unknown name or a missing list returns
        // null.
        if (propNames != null && propNames.Contains(propName))
        {
            int idx = propNames.IndexOf(propName);
            return propValues[idx];
        }
        return null;
    }

    public Object[] GetObjects(params string[] propNames)
    {
        Object[] ret = new Object[propNames.Length];
        for (int i = 0; i < propNames.Length; ++i)
        {
            ret[i] = GetObject(propNames[i]);
        }
        return ret;
    }

    public GameObject GetGameObject(string propName)
    {
        return this.GetObject(propName) as GameObject;
    }
}
