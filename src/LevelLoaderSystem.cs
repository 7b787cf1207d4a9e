/*
 * Starts a level by instantiating LevelPrefab and preparing it; with no prefab, it prepares a
 * Level already in the scene, and if there is none it logs an error.
 */
using UnityEngine;
using ZalveTec.Systems;

public class LevelLoaderSystem : CBSystem {
	[ReadOnly]
	public Level LevelPrefab;

	public void CreateLevel() {
		if (this.LevelPrefab != null) {
			Level instance = SystemManager.InstantiateGameObject(this.LevelPrefab);
			instance.PrepareLevel();
		} else {
			//level already loaded?
			Level cLevel = GameObject.FindObjectOfType<Level>();
			if (cLevel != null) {
				cLevel.PrepareLevel();
			} else {
				Debug.LogError("LevelPrefab is not referenced!");
			}
		}
	}
}
