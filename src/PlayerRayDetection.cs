/*
 * Detects something to eat by trigger contact. Touching a collider tagged "meet" sets IsCanEat,
 * which Player_EatAnimaton reads, and moves the EatTip marker onto that object. Leaving such a
 * collider clears the flag and hides the marker.
 */
using UnityEngine;

namespace Assets.Scripts.Player
{
    class PlayerRayDetection : MonoBehaviour
    {
        public static PlayerRayDetection instance;
       
        public Transform EatTip;
        public bool IsCanEat;
        private void Awake()
        {
            instance = this;
        }
        private void Update()
        {
            if (EatTip.gameObject.activeInHierarchy)
            {
                // Turns the visible marker toward this object every frame.
                EatTip.LookAt(transform.position);
            }
        }
        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.CompareTag("meet"))
            {
                IsCanEat = true;
                EatTip.gameObject.SetActive(true);
                EatTip.position = other.transform.position;
              

            }
            else if (!IsCanEat)
            {
                // Reached only when IsCanEat is already false, so other colliders hide the marker
                // without cancelling one that is showing.
                IsCanEat = false;
                EatTip.gameObject.SetActive(false);
              
               
            }
        }
        private void OnTriggerExit(Collider other)
        {
            if (other.gameObject.CompareTag("meet"))
            {
                IsCanEat = false;
                EatTip.gameObject.SetActive(false);
                
            }
            else if (!IsCanEat)
            {
                IsCanEat = false;
                
            }
        }

    }

}
