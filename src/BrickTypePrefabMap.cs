/*
 * Maps each editor brick type to a prefab from an inspector list, building the dictionary on first
 * lookup.
 */
using System.Collections.Generic;
using UnityEngine;

public class BrickTypePrefabMap : MonoBehaviour
{
    [System.Serializable]
    public class BrickPrefab
    {
        public BrickEditorType Type;
        public Brick Prefab;
    }

    public List<BrickPrefab> Prefabs;
    private Dictionary<BrickEditorType, Brick> PrefabsDict;

    private void BuildDictionary()
    {
        this.PrefabsDict = new Dictionary<BrickEditorType, Brick>();
        foreach (BrickPrefab bp in Prefabs)
        {
            // A later entry of the same type overwrites earlier ones.
            this.PrefabsDict[bp.Type] = bp.Prefab;
        }
    }

    public Brick GetPrefab(BrickEditorType type)
    {
        if (this.PrefabsDict == null)
            this.BuildDictionary();

        // An unlisted type throws here.
        return this.PrefabsDict[type];
    }
}
