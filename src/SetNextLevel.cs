/*
 * On entry, advances to the running level's successor. It hands that level's NextLevel prefab to
 * the level loader system and raises the current level id by one. When the running level has no
 * NextLevel, neither value changes, so the prefab and the id stay paired.
 */
using UnityEngine;

using ZalveTec.uSCL;

[SCLCommandCategory("Break-A-Brick")]
public class SetNextLevel : SCLCommand,
ZalveTec.Systems.CBComponent<GameDataSystem>,
ZalveTec.Systems.CBComponent<LevelLoaderSystem>
{
	LevelLoaderSystem levelLoaderSystem;
	GameDataSystem gameDataSystem;
	LevelShared LevelShared;

	public void RegisterSystem(LevelLoaderSystem System)
	{
		levelLoaderSystem = System;
	}

	public void RegisterSystem(GameDataSystem System)
	{
		gameDataSystem = System;
	}

	
	void Awake()
	{
		LevelShared = FindObjectOfType<LevelShared>();
		if(LevelShared == null)
		{
			Debug.LogError("Scene doesn't contain a Level Instance.");
		}
	}

	public override void Enter()
	{
		if(LevelShared != null)
		{	
			Level level = LevelShared.RunningLevel;
			if(level.NextLevel != null)
			{
				levelLoaderSystem.LevelPrefab = level.NextLevel;
				gameDataSystem.CurrentLevelId++;
			}
		}
	}
}
