/*
 * Groups the score views; each UpdateView call advances only the score bar's easing.
 */
using UnityEngine;

public class ScoreUICollection : MonoBehaviour
{
	public MultiplierView MultiplierView;
	public ScorePoolView ScorePoolView;
	public ScoreGainView ScoreGainView;
	public ScoreBarView ScoreBarView;

	public void UpdateView ()
	{
		ScoreBarView.UpdateView ();
	}
}
