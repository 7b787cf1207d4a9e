using System;

[Flags]
public enum BrickEditorType2
{
	/// <summary>
	/// Same bits as BrickEditorType without Invisible and Multiball, so shared members match when
	/// cast.
	/// </summary>
	None = 1,
	Rainbow = 2,
	Yellow = 4,
	Red = 8,
	Green = 16,
	Blue = 32,
	YellowColorChanger = 64,
	RedColorChanger = 128,
	GreenColorChanger = 256,
	BlueColorChanger = 512,
	Explosion = 1024,
	Force1 = 2048,
	Force2 = 4096,
	Force3 = 8192,
	Force4 = 16384,
	Block = 32768,
	MoveRight = 65536,
	Random = 131072,
	SlowMo = 262144,
	MoveLeft = 524288
}
