/// <summary>
/// One hit on the player queued for PlayerManager's damage labels; the type picks the label
/// (stamina, burned mana or stolen gold). Being a struct, every copy is independent.
/// </summary>
public struct DamageRequest
{
    public DamageRequest(E.DamageAbilities _type, float _damage)
    {
        type = _type;
        damage = _damage;
    }
    public E.DamageAbilities type;
    public float damage;
}
