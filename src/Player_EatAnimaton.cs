/*
 * Handles the eat button. While it is held and PlayerRayDetection reports something in reach,
 * IsEating is set, which PlayerStomach uses to refill, and the animator's layer 1 and IsEat bool
 * are switched on. Otherwise both are switched off, and this is rechecked every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Assets.Scripts.Player
{
    public class Player_EatAnimaton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public static Player_EatAnimaton instance;
        
        /// <summary>
        /// Holding the button also stops PlayerMove from moving the wolf, even when there is
        /// nothing to eat.
        /// </summary>
        public bool IsHoldtoEat;
        Animator animator;
        public bool IsEating;
        public void OnPointerDown(PointerEventData eventData)
        {
            
            IsHoldtoEat = true;
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            IsHoldtoEat = false;

        }
        private void Awake()
        {
            instance = this;
          
        }
        void Start()
        {
            // Start runs after every Awake, so WolfAnimator.instance is already set here.
            animator = WolfAnimator.instance.WolftheAnimator;
        }

        void Update()
        {
            if (PlayerRayDetection.instance.IsCanEat && IsHoldtoEat)
            {
                IsEating = true;
                animator.SetLayerWeight(1, 1);
                animator.SetBool("IsEat", true);
            }
            else
            {
                IsEating = false;
                animator.SetLayerWeight(1, 0);
                animator.SetBool("IsEat", false);
            }
        }
    }
}
