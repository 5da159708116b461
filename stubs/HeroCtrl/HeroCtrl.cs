// Stand-in for the player's character controller asset: the weapon in hand and the base state.
using UnityEngine;

public class HeroCtrl : MonoBehaviour
{
    public enum BaseState { Idle, Combat }

    [System.Serializable]
    public class Weapons
    {
        public GameObject sword_Hand;
    }

    public Weapons weapons;
    public BaseState baseState;
}
