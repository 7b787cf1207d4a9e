/*
 * Switches two groups of columns on and off, using a flag per group so that repeated calls change
 * nothing. On a VR platform, registration makes the raycast anchors of the primary columns
 * infinite.
 */
using ZalveTec.Systems;
using UnityEngine;

public class MapLayout : MonoBehaviour, CBComponent<PlatformSystem>
{	
	/// <summary>
	/// The flags must match the columns' real active state. Both start false, so the Deactivate
	/// methods do nothing until the matching Activate has run, even if the columns are enabled in
	/// the scene.
	/// </summary>
	public bool SecondaryColumnsActive = false;	
	public bool PrimaryColumnsActive = false;

	public TopCollider TopCollider;
	public Column[] PrimaryColumns;
	public Column[] SecondaryColumns;

	public void RegisterSystem(PlatformSystem System)
	{
		// Without a configuration, the anchors are left unchanged.
		if (System.Configuration != null)
		{
			if (System.Configuration.IsVRPlatform)
			{
				foreach (Column column in PrimaryColumns)
				{
					column.RaycastAnchor.Infinite = true;
				}
			}
		}
	}

	public void DeactivateSecondaryColumns()
	{
		if (SecondaryColumnsActive)
		{
			SecondaryColumnsActive = false;
			foreach (Column column in SecondaryColumns)
			{
				column.gameObject.SetActive(false);
			}
		}
	}

	public void ActivateSecondaryColumns()
	{
		if (!SecondaryColumnsActive)
		{
			SecondaryColumnsActive = true;
			foreach (Column column in SecondaryColumns)
			{
				column.gameObject.SetActive(true);
			}
		}
	}

	public void DeactivatePrimaryColumns()
	{
		if (PrimaryColumnsActive)
		{
			PrimaryColumnsActive = false;
			foreach (Column column in PrimaryColumns)
			{
				column.gameObject.SetActive(false);
			}
		}
	}
	
	public void ActivatePrimaryColumns()
	{
		if (!PrimaryColumnsActive)
		{
			PrimaryColumnsActive = true;
			foreach (Column column in PrimaryColumns)
			{
				column.gameObject.SetActive(true);
			}
		}
	}
}
