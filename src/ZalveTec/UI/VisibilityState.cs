namespace ZalveTec.UI
{
	/// <summary>
	/// Visibility of a UI element as VisibilityController sets it.
	/// </summary>
	public enum VisibilityState
	{
		Shown,
		Hidden,
		FadingIn,
		FadingOut
	}
}
