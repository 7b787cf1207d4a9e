/*
 * Only looks up the scene's LevelShared on Awake, logging an error when it is missing.
 */
using UnityEngine;
using ZalveTec.uSCL;

[SCLCommandCategory("Break-A-Brick")]
public class ShipExplode: SCLCommand 
{
    LevelShared LevelShared;

    void Awake()
    {
        LevelShared = FindObjectOfType<LevelShared>();
        if (LevelShared == null)
        {
            Debug.LogError("Scene doesn't contain a Level Instance.");
        }
    }
}
