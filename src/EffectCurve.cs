/*
 * Looks up a named AnimationCurve in an inspector-filled list by linear search and returns the
 * first match, or null when the list is missing or no name matches.
 */
using UnityEngine;

public class EffectCurve : MonoBehaviour {

    [System.Serializable]
    public class Curve
    {
        public string curveName;
        public AnimationCurve curve;
    }

    public Curve[] list;

    public AnimationCurve GetCurve(string curveName)
    {
        if(list != null)
        {
            for(int i=0; i< list.Length; ++i)
            {
                if(list[i].curveName == curveName)
                {
                    return list[i].curve;
                }
            }
        }

        return null;
    }
}
