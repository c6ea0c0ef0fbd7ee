/*
 * Handles the attack button. Pressing it raises IsAttack, plays the attack sound and fires the
 * animator's Attack trigger through WolfAnimator; releasing it only clears IsAttack.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Assets.Scripts.Player
{
    public class PlayerAttack : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public static PlayerAttack instance;
       
        public bool IsAttack;
        public void OnPointerDown(PointerEventData eventData)
        {
            IsAttack = true;
            AudioManager.instance.WolfAttack();
            // The trigger fires once per press, so holding the button does not repeat the attack
            // animation.
            WolfAnimator.instance.WolftheAnimator.SetTrigger("Attack");

        }
        public void OnPointerUp(PointerEventData eventData)
        {
            IsAttack = false;
        }

        private void Awake()
        {
            instance = this;
           
        }
        void Update()
        {

        }
    }
}
