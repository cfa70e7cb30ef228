/// <summary>
/// Groups five hit values into one value type; the constructor copies each argument into its
/// matching field, so every copy of the struct carries its own values.
/// </summary>
public struct EnemyDamageRequest
{
    public EnemyDamageRequest(float _damage, int _attackType, int _attackSeed, bool _showHitAnim, bool _wasFromWeapon)
    {
        damage = _damage;
        attackType = _attackType;
        attackSeed = _attackSeed;
        showHitAnim = _showHitAnim;
        wasFromWeapon = _wasFromWeapon;
    }
    public float damage;
    public int attackType;
    public int attackSeed;
    public bool showHitAnim;
    public bool wasFromWeapon;
}
