/*
 * Drives the vertical score bar. SetBar sets the fill and the target directly, while UpdateView
 * eases the main bar toward the target on each call and keeps a star decoration at the same
 * height. Rank markers sit between the bottom and top anchors at their normalised thresholds, and
 * they are shown only when the threshold is above zero.
 */
using System;
using ZalveTec.Extensions;
using ZalveTec.Systems;
using UnityEngine;
using UnityEngine.UI;
using ZalveTec.uSCL;
using ZalveTec.Utils;

public class ScoreBarView : MonoBehaviour
{
	public Image Bar;
	public Image PreviewBar;

	public CanvasGroup StarDecoGroup;
	public RectTransform StarDeco;

	public RectTransform AnchorBottom;
	public RectTransform AnchorTop;

	public RectTransform Rank1Marker;
	public RectTransform Rank2Marker;
	public RectTransform Rank3Marker;
	public StarMarkerAnimationCollection StarMarkerAnimations;

	public SFXGroup NewRankSound;
	public SFXGroup LostRankSound;

	public float PreviewBarFill {
		get {
			return PreviewBar.fillAmount;
		}
	}

	public float BarFill {
		get {
			return Bar.fillAmount;
		}
	}

	/// <summary>
	/// Filled by the Arrange methods, with indices 0 to 2 for ranks 1 to 3.
	/// </summary>
	private float[] Ranks;

	[ReadOnly]
	public float BarFillTarget;

	void Awake ()
	{
		Ranks = new float[3];
	}

	public void SetBar (float normalisedRatio)
	{
		// The bar jumps at once, so later UpdateView calls find no gap until BarFillTarget
		// changes.
		BarFillTarget = normalisedRatio;

		Bar.fillAmount = normalisedRatio;

		SetStarDeco (normalisedRatio);
	}

	public void SetPreviewBar (float normalisedRatio)
	{
		PreviewBar.fillAmount = normalisedRatio;
	}

	public void ArrangeRank1Marker (float rank1)
	{
		Ranks [0] = rank1;
		ArrangeRankMarker (Rank1Marker, rank1);
	}

	public void ArrangeRank2Marker (float rank2)
	{
		Ranks [1] = rank2;
		ArrangeRankMarker (Rank2Marker, rank2);
	}

	public void ArrangeRank3Marker (float rank3)
	{
		Ranks [2] = rank3;
		ArrangeRankMarker (Rank3Marker, rank3);
	}

	private void ArrangeRankMarker (RectTransform marker, float t)
	{
		// A threshold of zero or less leaves the marker in its current state and position.
		if (t > 0) {
			float Diff = AnchorTop.position.y - AnchorBottom.position.y;

			marker.SetPositionY (AnchorBottom.position.y + Diff * t);
			marker.gameObject.SetActive (true);
		}
	}

	private void SetStarDeco (float t)
	{
		float Diff = AnchorTop.position.y - AnchorBottom.position.y;
		StarDeco.SetPositionY (AnchorBottom.position.y + Diff * t);
	}

	public void UpdateView ()
	{
		if (Float.UnEqual (Bar.fillAmount, BarFillTarget)) { 
			//(t-d)= e^{-kt} 
			var t = Mathf.Lerp (Bar.fillAmount, BarFillTarget, 10f / 100f);
			t = Mathf.Clamp (t, 0, 1);
			SetStarDeco (t);
			Bar.fillAmount = t;
		}
	}

	[Serializable]
	public class StarMarkerAnimationCollection
	{
		public AnimationReference[] RankReached;
	}
}
