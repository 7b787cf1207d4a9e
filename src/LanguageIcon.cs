/*
 * Tags an icon with the language name that LanguageSwitch compares against.
 */
using UnityEngine;

public class LanguageIcon : MonoBehaviour {
	[HideInInspector]
	public string Language;
}
