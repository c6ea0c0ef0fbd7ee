/*
 * Lowers the stomach gauge over time and refills it while Player_EatAnimaton reports eating.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Player
{
    public class PlayerStomach : MonoBehaviour
    {
        [Header("角色胃容量")]
        public Image PlayerStomachview;
        float LastTime;


        void FixedUpdate()
        {
            if (Time.time - LastTime > 0.1f)
            {
                // About 0.01 per second, so a full gauge empties in roughly 100 seconds without
                // food.
                PlayerStomachview.fillAmount -= 0.001f;
                LastTime = Time.time;
            }
            EatAddStomach();

        }

        public void EatAddStomach()
        {
            if (PlayerStomachview.fillAmount < 1)
            {
                if (Player_EatAnimaton.instance.IsEating)
                {
                    // At the default 0.02 s fixed step, eating adds 0.025 per second, outpacing
                    // the 0.01 per second loss.
                    PlayerStomachview.fillAmount += 0.0005f;
                }
            }
        }
    }
}
