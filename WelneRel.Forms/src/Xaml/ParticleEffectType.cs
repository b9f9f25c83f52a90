/*
 * Lists particle effect kinds; members number from zero in order, so inserting one renumbers all
 * that follow.
 */
namespace WelneRel.Forms.Xaml
{
    /// <summary>
    /// Supported particle effects
    /// </summary>
    public enum ParticleEffectType
    {
        Dots,
        Sparks,
        Confetti,
        Smoke,
        Dust,
        Trace,
        Bubbles,
        Focus,
        Stars,
        CircleDust,
        Flashes,
        Splash
    }
}
