/*
 * Shows floating score-gain labels from a pool. A request reuses the first pooled label or creates
 * a new one under the wrapper, then sets its text, restarts its animation and places it. Each
 * LateUpdate moves labels whose animation has stopped back to the pool and hides them.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalveTec.Extensions;

public class ScoreGainView : MonoBehaviour
{
		public ScoreGainText ScoreGainPrefab;
		public RectTransform ScoreGainWrapper;

		private List<ScoreGainText> ScoreGainPool;
		private List<ScoreGainText> ScoreGainActive;
		private List<ScoreGainText> ScoreGainFinished;

		void Awake ()
		{
				ScoreGainPool = new List<ScoreGainText> (); 
				ScoreGainActive = new List<ScoreGainText> (); 
				ScoreGainFinished = new List<ScoreGainText> (); 
		}

		void OnDestroy ()
		{
				ScoreGainPool.Clear ();
				ScoreGainActive.Clear ();
				ScoreGainFinished.Clear ();

				ScoreGainPool = null;
				ScoreGainActive = null;
				ScoreGainFinished = null;
		}

		void LateUpdate ()
		{
				// Finished labels are collected first and removed in a second loop, because
				// removing them from ScoreGainActive while indexing through it would skip entries.
				for (int i=0; i<ScoreGainActive.Count; i++) {
						ScoreGainText scoreGainText = ScoreGainActive [i];
					
						if (!scoreGainText.Animation.IsPlaying ()) {
								ScoreGainFinished.Add (scoreGainText);	
						}
				}

				for (int i=0; i<ScoreGainFinished.Count; i++) {
						ScoreGainText scoreGainText = ScoreGainFinished [i];
						ScoreGainActive.Remove (scoreGainText);
						ScoreGainPool.Add (scoreGainText);
						scoreGainText.gameObject.SetActive (false);
				}

				ScoreGainFinished.Clear ();
		}

		public void ShowScoreGain (string gain, Vector3 position)
		{
				ScoreGainText scoreGainText = null;
				if (ScoreGainPool.Count > 0) {
						scoreGainText = ScoreGainPool [0];
						scoreGainText.gameObject.SetActive (true);
						ScoreGainPool.Remove (scoreGainText);
						ScoreGainActive.Add (scoreGainText);
				} else {
						scoreGainText = GameObject.Instantiate<ScoreGainText> (ScoreGainPrefab);
						scoreGainText.transform.SetParent (ScoreGainWrapper, false);
						ScoreGainActive.Add (scoreGainText);
				}

				scoreGainText.SetText (gain);
				scoreGainText.Animation.Play (0f);
				scoreGainText.transform.position = position;
				// Keeps the world x and y but sets local z to 0 on the wrapper's plane.
				scoreGainText.transform.SetLocalPositionZ (0);
		}
}
