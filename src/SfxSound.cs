/// <summary>
/// SoundManager sound slots for items and crashes. 1 is the fever sound, 2 select, 3 start, 5 jump
/// and 8 the dump truck.
/// </summary>
public enum SfxSound
{
    sfxdiamond = 4,
    sfxget = 6,
    sfxsmash = 7,
}
