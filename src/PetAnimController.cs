/*
 * Passes the DoAction and DoAttack calls on to the Pet given through SetPet.
 */
using UnityEngine;

public class PetAnimController : MonoBehaviour
{
    Pet pet;

    public PetAnimController()
    {
    }

    public void SetPet(Pet _pet)
    {
        pet = _pet;
    }

    public void DoAction()
    {
        pet.DoEffect();
    }
    public void DoAttack()
    {
        pet.DoAttack();
    }
}
