using UnityEngine;
using ZalveTec.Utils;

/// <summary>
/// One rank coin on the result screen; Coin stays hidden until the rank is shown.
/// </summary>
public class RankCoin : MonoBehaviour
{
	public GameObject Coin;
	public AnimationReference UnlockAnimation;

	/// <summary>
	/// A rank reached in an earlier run shows at once.
	/// </summary>
	public void ShowPreviouslyUnlockedCoin ()
	{
		Coin.SetActive (true);
	}

	public void ShowNewlyUnlockedCoin ()
	{
		Coin.SetActive (true);
		UnlockAnimation.Play ();
	}
}
