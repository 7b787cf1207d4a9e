/*
 * Builds a level's bricks from a LevelData asset. It clears the existing bricks, copies the
 * allowed colors into the game config, and spawns one brick per filled cell at its primary
 * column's x and its row's height. Random cells draw a type from AllowedRandomTypes with Multiball
 * removed. On VR platforms the top collider is raised above the highest row.
 */
using System.Collections.Generic;
using ZalveTec.Systems;
using ZalveTec.Utils;
using ZalveTec.Extensions;
using UnityEngine;

public class GenerateLevelFromData : ALevelGenerator, CBComponent<PlatformSystem> {

	[ReadOnly]
	public LevelShared LevelShared;
	[ReadOnly]
	public BricksManager BricksManager;

	public LevelData Data;
	private PlatformSystem platformSystem;

	public void RegisterSystem(PlatformSystem System) {
		this.platformSystem = System;
	}

	void Awake() {
		// LevelShared is looked up in the scene; without it GenerateLevel returns at once.
		LevelShared = GameObject.FindObjectOfType<LevelShared>();

		if (this.LevelShared != null) {
			this.BricksManager = this.LevelShared.Logic.BricksManager;
		} else {
			Debug.LogError("Scene doesn't contain a LevelShared-Object");
		}
	}

	public override void GenerateLevel() {
		if (this.LevelShared == null || this.BricksManager == null) {
			Debug.Log("LevelShared not found!");

			return;
		}

		//Delete existing bricks
		this.BricksManager.ClearLevel();

		//Set levelsettings
		this.LevelShared.Logic.Config.AllowedColors = this.Data.AllowedColors;

		//Read Level
		List<LevelData.LevelRow> levelData = new List<LevelData.LevelRow>(this.Data.Rows);
		// The rows are reversed, so the last stored row gets row index 0 and the lowest y, and the
		// first stored row ends up on top.
		levelData.Reverse();

		// Bricks fall straight down at FallSpeed.
		Vector2 fallingSpeed = new Vector2(0, this.Data.FallSpeed * -1);

		for (int rowIndex = 0; rowIndex < levelData.Count; rowIndex++) {
			LevelData.LevelRow cRow = levelData[rowIndex];

			for (int col = 0; col < cRow.Types.Length; col++) {
				BrickEditorType type = cRow.Types[col];
				if (type == BrickEditorType.Random) {
					this.Data.AllowedRandomTypes &= ~BrickEditorType.Multiball;

					CBRandom random = new CBRandom();
					type = random.Choice(this.Data.AllowedRandomTypes);
				}

				Brick cPrefabBrick = this.LevelShared.TypePrefabMap.GetPrefab(type);

				//if prefab is null, dont generate a brick here
				if (cPrefabBrick != null) {
					//Bricks erzeugen
					Brick cBrick = SystemManager.InstantiateGameObject<Brick>(cPrefabBrick);
					if (cBrick != null) {
						//Parameter setzen
						float x = this.LevelShared.Layout.PrimaryColumns[col].CachedTransform.position.x;
						// For example, StartRow 2, RowHeight 0.5 and row index 0 give y = 1.0.
						float y = (rowIndex + this.Data.StartRow) * this.Data.RowHeight;

						cBrick.transform.parent = this.BricksManager.BricksWrapper.transform;
						cBrick.transform.SetPosition(x, y, 0f);

						cBrick.Logic = this.LevelShared.Logic;
						cBrick.Column = this.LevelShared.Layout.PrimaryColumns[col];
						cBrick.LevelManager = this.BricksManager;

						cBrick.Strategy.Initialize(fallingSpeed);
						this.BricksManager.AddBrick(cBrick);
					}
				}
			}
		}

		//Move top collider to the highest row
		if (this.platformSystem.Configuration != null && this.platformSystem.Configuration.IsVRPlatform) {
			// For example, 10 rows, StartRow 2 and RowHeight 0.5 give (10 + 2) × 0.5 = 6, and
			// adding 2 puts the collider at 8.
			float topColliderY = (levelData.Count + this.Data.StartRow) * this.Data.RowHeight;
			topColliderY += 2;

			this.LevelShared.Layout.TopCollider.transform.SetPositionY(topColliderY);
		}
	}
}
