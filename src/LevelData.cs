/*
 * Asset describing a level: fall speed, row layout, score rank thresholds, and editor settings for
 * colors and random brick types.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalveTec.Extensions;

[System.Serializable]
public class LevelData : ScriptableObject {
	public static readonly int ColumnCount = 9;

	[System.Serializable]
	public class LevelRow {
		/// <summary>
		/// One brick type per column, indexed like the layout's primary columns.
		/// </summary>
		public BrickEditorType[] Types;

		public LevelRow() {
		}
	}

	public float FallSpeed;
	public int StartRow;
	public float RowHeight;
	
	public float ScoreRank1;
	public float ScoreRank2;
	public float ScoreRank3;

	//EditorSettings
	[HideInInspector]
	public BrickColor AllowedColors;
	[HideInInspector]
	public BrickEditorType AllowedRandomTypes;

	[HideInInspector]
	[SerializeField]
	public List<LevelRow> Rows;

	void OnEnable() {
		// Gives new assets a non-null Rows list.
		if (this.Rows == null)
		{
			this.Rows = new List<LevelRow>();
        }
	}
}
