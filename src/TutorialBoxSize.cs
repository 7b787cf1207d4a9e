/// <summary>
/// One TutorialBox per size in the TutorialView.
/// </summary>
public enum TutorialBoxSize
{
    Small,
    Medium,
    Large
}
