/*
 * Cycles the color Blue, Green, Red, Yellow and back to Blue every ColorChangeTime seconds,
 * skipping colors missing from the config's AllowedColors, and plays the matching animation.
 * Through ColorBrick, each hit is judged by whichever color is current at impact.
 */
using ZalveTec.Utils;
using UnityEngine;

public class ColorChangerBrick : ColorBrick
{
    public AnimationReference BlueAnimation;
    public AnimationReference GreenAnimation;
    public AnimationReference RedAnimation;
    public AnimationReference YellowAnimation;
    public float ColorChangeTime; //In seconds
    [ReadOnly]
    public float NextColorChange;

    [ReadOnly]
    public BrickColor AllowedColors;

    void Start()
    {
        this.NextColorChange = this.ColorChangeTime;
        this.SetAnimation();
    }

    void Update()
    {
        this.NextColorChange -= Time.deltaTime;

        if (Float.SmallerEqual(this.NextColorChange, 0))
        {
            this.SwitchColor();
            this.SetAnimation();
            // The timer resets to the full interval, so overshoot from a long frame is dropped.
            this.NextColorChange = this.ColorChangeTime;
        }
    }   

    private void SwitchColor()
    {     
        BrickColor colors = this.Brick.Logic.Config.AllowedColors;

        // Each block falls through to the next when its new color is not allowed. Example: allowed
        // Red and Blue, current Blue: Green fails, Red passes and returns.
        if (this.Color == BrickColor.Blue)
        {
            this.Color = BrickColor.Green;
            if (EnumUtilities.HasFlag(colors, this.Color))
                return;
        }

        if (this.Color == BrickColor.Green)
        {
            this.Color = BrickColor.Red;
            if (EnumUtilities.HasFlag(colors, this.Color))
                return;
        }

        if (this.Color == BrickColor.Red)
        {
            this.Color = BrickColor.Yellow;
            if (EnumUtilities.HasFlag(colors, this.Color))
                return;
        }

        if (this.Color == BrickColor.Yellow)
        {
            this.Color = BrickColor.Blue;
            if (EnumUtilities.HasFlag(colors, this.Color))
                return;
        }        

        // Blue is not allowed either: on round the cycle to the next allowed colour.
        if (colors != 0)
            this.SwitchColor();
    }

    private void SetAnimation()
    {
        // Any color other than these four plays no animation.
        switch (this.Color)
        {
            case BrickColor.Blue:
                BlueAnimation.Animator.Play(BlueAnimation.AnimationId);
                break;
            case BrickColor.Green:
                GreenAnimation.Animator.Play(GreenAnimation.AnimationId);
                break;
            case BrickColor.Red:
                RedAnimation.Animator.Play(RedAnimation.AnimationId);
                break;
            case BrickColor.Yellow:
                YellowAnimation.Animator.Play(YellowAnimation.AnimationId);
                break;
        }
    }
}
