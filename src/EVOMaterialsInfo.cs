/*
 * Checks whether a material's name starts with the name of any non-null entry in the materials
 * array; a null array always yields false.
 */
using UnityEngine;

public class EVOMaterialsInfo : MonoBehaviour
{
    public Material[] materials;

    public bool HasMaterial(Material mat)
    {
        if (materials != null)
        {
            for (int i = 0; i < materials.Length; i++)
            {
                if (materials[i] != null && mat.name.StartsWith(materials[i].name))
                {
                    return true;
                }
            }
        }

        return false;
    }
}
