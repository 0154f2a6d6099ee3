/// <summary>
/// ObjectPool slots of the effects. LevelSection uses 0–38 and 44–50, OtherCollider 40.
/// </summary>
public enum PoolObjectName
{
    effect_diamodget = 39,
    effect_promitem = 41,
    effect_nitro = 42,
    effect_crumb = 43,
}
