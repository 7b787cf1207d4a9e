/// <summary>
/// The input module PlatformSystem turns on: StandaloneInputModule or TouchInputModule.
/// </summary>
public enum PlatformInputType
{
    Standalone,
    Touch
}
