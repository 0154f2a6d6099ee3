/// <summary>
/// What an item on the road gives when the car drives through it.
/// </summary>
public enum Items
{
    diamond,
    cake,
    nitro,
}
