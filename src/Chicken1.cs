/*
 * The same rule as Chicken in its own type: while the Player-tagged object stays in contact and
 * PlayerAttack.instance.IsAttack holds, ChickenBlood drops by WolfHurt, and IsChickenDie turns
 * true at or below zero.
 */
using UnityEngine;

namespace Assets.Scripts.Player
{
    public class Chicken1 : MonoBehaviour
    {
        public static Chicken1 instance;
        public float ChickenBlood;
        public bool IsChickenDie;
        private void Awake()
        {
            instance = this;
        }
        private void OnTriggerStay(Collider other)
        {
            if (other.CompareTag("Player") && PlayerAttack.instance.IsAttack)
            {
                ChickenBlood -= WolfAnimator.instance.WolfHurt;
                if (ChickenBlood <= 0)
                {
                    IsChickenDie = true;
                }
            }
        }
    }
}
