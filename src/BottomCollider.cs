/*
 * Reports each brick entering the bottom trigger as lost, removes it, then notifies its strategy.
 */
using UnityEngine;

public class BottomCollider : MonoBehaviour 
{	
	void OnTriggerEnter2D(Collider2D other)
	{
		Brick b = other.gameObject.GetComponent<Brick>();

		if (b != null)
		{
			b.ReportOutOfLevel();
			b.RemoveBrick();
            b.Strategy.OnHitBorder(this.gameObject);
		}
	}
}
