/*
 * An asset holding one platform's input kind and capability flags, read by the platform system.
 */
using UnityEngine;

public class PlatformConfig : ScriptableObject
{
	public PlatformInputType InputType;
	public bool HasGamepad;
	public bool HasMouse;
	public bool HasTouch;
	public bool IsVRPlatform;
    public bool ExitsToNonVRMode;
}
