/*
 * On entry, has the registered game data system run its level check and then its lock check, in
 * that order.
 */
using UnityEngine;
using ZalveTec.uSCL;
using ZalveTec.Systems;

[SCLCommandCategory("Break-A-Brick")]
public class UpdateWorldMap : SCLCommand, CBComponent<GameDataSystem>
{
	GameDataSystem gameDataSystem;

	public void RegisterSystem(GameDataSystem System)
	{
		gameDataSystem = System;
	}

	public override void Enter()
	{
		gameDataSystem.CheckLevels();
		gameDataSystem.CheckLocks();
	}
}
