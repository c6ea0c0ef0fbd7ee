/*
 * Tracks the wolf's health and ties it to the stomach gauge. Every physics step it refreshes the
 * health bar, lets an empty stomach drain health, and turns remaining stomach fill into healing.
 * When the bar reaches zero it plays the death sound, shows the game-over panel and raises the
 * death animation layer.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Player
{
    public class PlayerBlood : MonoBehaviour
    {
        public static PlayerBlood instance;
        public Slider PlayerBloodSlider;
        public Image PlayerStomach;
        public float WolfMaxBlooValue;
        public float WolfNowBlood;
        public bool IsWolfDie;
        public Transform GameOverPanel;
        private void Awake()
        {
            instance = this;
        }
        void Start()
        {
            // Health starts full; the slider shows the ratio, so 30 of 100 reads 0.3.
            WolfNowBlood = WolfMaxBlooValue;
        }


        void FixedUpdate()
        {
            PlayerBloodSlider.value = WolfNowBlood / WolfMaxBlooValue;
            // At Unity's default 0.02 s fixed step, an empty stomach costs 0.05 × 50 = 2.5 health
            // per second.
            StomachNullBlood();
            WolfDie();
            StomachFullBlood();
        }
        public void StomachNullBlood()
        {
            if (!IsWolfDie)
            {
                if (PlayerStomach.fillAmount <= 0)
                {

                    WolfNowBlood -= 0.05f;
                }
            }
        }
        public void StomachFullBlood()
        {
            if (!IsWolfDie)
            {
                if (WolfNowBlood < WolfMaxBlooValue)
                {
                    if (PlayerStomach.fillAmount > 0)
                    {

                        WolfNowBlood += 0.05f;
                        // Each healing step spends 0.00005 fill for 0.05 health, so a full gauge
                        // of 1.0 pays for up to 20000 steps, or 1000 health, before other drains.
                        PlayerStomach.fillAmount -= 0.00005f;
                    }
                }
            }
        }
        public void WolfDie()
        {
            // Reads the slider rather than WolfNowBlood; a slider clamps its value to its minimum,
            // so negative health still counts as an empty bar.
            if (PlayerBloodSlider.value <= 0)
            {
                // Keeps the sound, panel and tag change to a single time. Once dead, both drain
                // and heal are skipped, so health stops changing here and the else branch is not
                // reached again from this class.
                if (IsWolfDie) return;
                AudioManager.instance.WolfDie();
                GameOverPanel.gameObject.SetActive(true);
                IsWolfDie = true;
                WolfAnimator.instance.WolftheAnimator.SetLayerWeight(3, 1);
                transform.tag = "Untagged";
            }
            else
            {
                IsWolfDie = false;
                WolfAnimator.instance.WolftheAnimator.SetLayerWeight(3, 0);
            }
        }
    }
}
