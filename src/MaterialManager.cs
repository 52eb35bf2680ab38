/*
 * Caches one Material per name in a process-wide singleton. The first request for a name creates
 * it from the GUIManager shader with the given texture. Later requests with that name return the
 * cached material, whatever texture is passed.
 */
using UnityEngine;
using System.Collections;

public class MaterialManager
{
    //SINGLETON PATTERN
    static MaterialManager instance;

    Hashtable materialList = new Hashtable();
    public MaterialManager()
    {
    }
    public static MaterialManager Instance()
    {
        if (instance == null)
        {
            instance = new MaterialManager();
        }
        return instance;
    }

    public Material GetMaterialByName(string materialName)
    {
        // Lookup only: a miss returns null and never creates a material, unlike GetMaterial.
        if (!materialList.Contains(materialName))
        {
            return null;
        }
        return (Material)materialList[materialName];
    }
    public Material GetMaterial(string materialName, Texture2D texture)
    {
        if (materialList.Contains(materialName))
        {
            Utility.DebugStr("Found material for: " + materialName);
            return ((Material)materialList[materialName]);
        }
        else
        {
            Utility.DebugStr("New material: " + materialName);
            Material newMeterial = new Material(Shader.Find("GUIManager"));
            newMeterial.mainTexture = texture;
            materialList[materialName] = newMeterial;

            return newMeterial;
        }
    }
}
