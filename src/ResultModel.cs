/*
 * Holds a level result's value, its rank and whether a next level exists.
 */
using ZalveTec.Utils;
using UnityEngine;

public class ResultModel : MonoBehaviour
{
	[ReadOnly]
	public Value
		ResultValue;
	[ReadOnly]
	public int
		Rank;
	[ReadOnly]
	public bool
		HasNextLevel;
}
