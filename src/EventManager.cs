/*
 * A static holder of three parameterless void delegate types for player attack, block and death.
 */
using UnityEngine;

public static class EventManager
{
    public delegate void PlayerAttackHandler();
    
    public delegate void PlayerBlockHandler();

    public delegate void PlayerDeathHandler();
}
