/*
 * Sets the wolf's animator from shared state. Each frame the "state" integer follows PlayerMove's
 * walk and run flags, and a howl raises layer 2 until CloseHowl resets it. A repeating timer
 * raises WolfHurt, which whetherControler shows as text.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Player
{
    public class WolfAnimator : MonoBehaviour
    {
        public static WolfAnimator instance;
        public Toast toast;
        public Animator WolftheAnimator;
        public bool IsHowl;
        [Header("狼的攻击值")]
        public float WolfHurt;
        public bool IsAttack;

        void Start()
        {
            WolftheAnimator.SetBool("Die", true);
            // The first increase comes after 10 s and then one every 50 s, so by 110 s WolfHurt
            // has risen by 3.
            InvokeRepeating("AddHurt", 10, 50);

        }
        private void Awake()
        {
            instance = this;
     
        }
        void Update()
        {
            if (PlayerMove.instance.IsWalk)
            {
                WolftheAnimator.SetInteger("state", 1);
            }
            else
            {
                WolftheAnimator.SetInteger("state", 0);
            }
            if (PlayerMove.instance.IsRun)
            {
                // Run is checked after walk, so it wins: walking gives 1, running gives 2 and
                // neither gives 0.
                WolftheAnimator.SetInteger("state", 2);
            }
            if (IsHowl)
            {
                WolftheAnimator.SetLayerWeight(2, 1f);
                WolftheAnimator.SetBool("Howl", true);
                // An Invoke is queued on every frame while IsHowl is set. The earliest one ends
                // the howl 4.17 s after it began, and the others repeat the same reset.
                Invoke("CloseHowl", 4.17f);
            }
        }
        public void Howl()
        {
            IsHowl = true;
            // While IsHowl is true, PlayerMove stops the wolf from moving.
            AudioManager.instance.WolfHowl();
        }
        public void CloseHowl()
        {
            IsHowl = false;
            WolftheAnimator.SetLayerWeight(2, 0f);
            WolftheAnimator.SetBool("Howl", false);
        }
        public void AddHurt()
        {
            WolfHurt ++;
        }

    }
}
