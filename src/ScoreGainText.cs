/*
 * A floating score label: its text and the animation that ScoreGainView watches to recycle it.
 */
using ZalveTec.Systems;
using ZalveTec.uSCL;
using ZalveTec.Utils;
using UnityEngine;
using UnityEngine.UI;

public class ScoreGainText : MonoBehaviour
{
	public Text TextField;
	public AnimationReference Animation;

	public void SetText (string text)
	{
		TextField.text = text;
	}
}
