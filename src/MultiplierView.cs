/*
 * Displays the score multiplier as text and the combo timer as an image fill.
 */
using ZalveTec.Systems;
using ZalveTec.Utils;
using ZalveTec.uSCL;
using UnityEngine;
using UnityEngine.UI;

public class MultiplierView : MonoBehaviour
{
	public Text TextField;
	public Image ClockImage;

	public AnimationReference ResetAnimation;

	public void SetMultiplier (int multiplier)
	{
		TextField.text = multiplier.ToString ();
	}

	/// <summary>
	/// Expects 0 to 1, because Unity clamps fillAmount to that range.
	/// </summary>
	public void SetComboClock (float normalisedTime)
	{
		ClockImage.fillAmount = normalisedTime;
	}
}
