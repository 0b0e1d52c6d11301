/*
 * A process-wide singleton that caches materials by name so renderers can share them instead of
 * each holding its own copy. Unit materials are kept per name and per colour: each new pair gets a
 * copy of the given material with toon outline settings applied. Mesh materials are kept per name
 * only, and are adjusted in place rather than copied.
 */
using System;
using System.Collections;
using UnityEngine;

public class CShareMaterials
{
    public const string UMaterialName_unit = "u";

    public const string UMaterialName_weaponRight = "r";

    public const string UMaterialName_weaponLeft = "l";

    public const string UMaterialName_tower = "t";

    private Hashtable _unitMaterialsMap;

    private Hashtable _meshMaterialsMap;

    private static CShareMaterials self = null;

    private CShareMaterials()
    {
        this._unitMaterialsMap = new Hashtable();
        this._meshMaterialsMap = new Hashtable();
    }

    public static CShareMaterials Inst()
    {
        if (CShareMaterials.self == null)
        {
            CShareMaterials.self = new CShareMaterials();
        }
        return CShareMaterials.self;
    }

    public void Clear()
    {
        this._unitMaterialsMap.Clear();
        this._meshMaterialsMap.Clear();
    }

    /// <summary>
    /// perLight and fOutline take effect only when a name and colour pair is first created; later
    /// calls return the cached material unchanged.
    /// </summary>
    public Material GetUnitShareMaterials(string mName, Material unitMaterial, Color cl, float perLight = 1f, float fOutline = 0.002f)
    {
        if (this._unitMaterialsMap.ContainsKey(mName))
        {
            Hashtable hashtable = this._unitMaterialsMap[mName] as Hashtable;
            // Colours are matched by Color equality as Hashtable keys, so any difference in a
            // component makes a new copy.
            if (hashtable.ContainsKey(cl))
            {
                return hashtable[cl] as Material;
            }
            Material material = UnityEngine.Object.Instantiate<Material>(unitMaterial);
            GameApi.ToonShader_OutlineMaterial(material, cl, perLight, fOutline);
            hashtable.Add(cl, material);
            return material;
        }
        else
        {
            Material material = UnityEngine.Object.Instantiate<Material>(unitMaterial);
            GameApi.ToonShader_OutlineMaterial(material, cl, perLight, fOutline);
            Hashtable hashtable = new Hashtable();
            hashtable.Add(cl, material);
            this._unitMaterialsMap.Add(mName, hashtable);
            return material;
        }
    }

    /// <summary>
    /// Returns the cached material on a hit; on a miss it adjusts mMaterial itself, caches it, and
    /// returns null, so the caller's material is already the shared one.
    /// </summary>
    public Material GetMeshShareMaterials(string mName, Material mMaterial, float perLight = 0.9f, float fOutline = 0.005f)
    {
        if (this._meshMaterialsMap.ContainsKey(mName))
        {
            return this._meshMaterialsMap[mName] as Material;
        }
        if ("Toon/Basic Outline" == mMaterial.shader.name)
        {
            GameApi.ToonShader_OutlineMaterial(mMaterial, Color.black, perLight, fOutline);
        }
        else
        {
            // Materials with neither toon shader are not cached, so they are checked again on
            // every call.
            if (!("Toon/Basic" == mMaterial.shader.name))
            {
                return null;
            }
            GameApi.ToonShader_material(mMaterial, perLight);
        }
        this._meshMaterialsMap.Add(mName, mMaterial);
        return null;
    }
}
