/*
 * Keeps one bear's blood; each OnTriggerStay with the Player-tagged object while
 * PlayerAttack.instance.IsAttack is set subtracts WolfAnimator.instance.WolfHurt, and at zero or
 * below IsBearDie becomes true.
 */
using UnityEngine;

namespace Assets.Scripts.Player
{
    public class Bear : MonoBehaviour
    {
        public static Bear instance;
        public float BearBlood;
        public bool IsBearDie;
        private void Awake()
        {
            instance = this;
        }
        private void OnTriggerStay(Collider other)
        {
            if (other.CompareTag("Player") && PlayerAttack.instance.IsAttack)
            {
                BearBlood -= WolfAnimator.instance.WolfHurt;
                if (BearBlood <= 0)
                {
                    IsBearDie = true;
                }
            }
        }
    }
}
