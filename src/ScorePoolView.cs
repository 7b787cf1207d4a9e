using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The score collected but not yet banked, or the time trial's clock.
/// </summary>
public class ScorePoolView : MonoBehaviour
{
	public Text TextField;

	public void SetText (string text)
	{
		TextField.text = text;
	}

	public void Show ()
	{
		gameObject.SetActive (true);
	}

	public void Hide ()
	{
		gameObject.SetActive (false);
	}
}
