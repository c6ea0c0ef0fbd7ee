/*
 * Drives the wolf from an on-screen joystick. A touch shows the joystick base (child 0) under the
 * finger, and dragging moves its knob (that child's child 0), storing the knob's local offset in
 * MoveValue. Update turns MoveValue into forward motion and turning of Player, plays or clears
 * footsteps through AudioManager, and manages the PhysicalPower stamina slider. IsWalk and IsRun
 * are read by AudioManager and WolfAnimator. Movement stops while PlayerBlood reports death, while
 * WolfAnimator howls, or while the eat button is held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Player
{
    public class PlayerMove : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public static PlayerMove instance;
        /// <summary>
        /// True while no finger is down; DelayMove keeps looping for as long as it stays true.
        /// </summary>
        public bool DelayMoveSwitch = true;
        /// <summary>
        /// Radius in screen pixels that the knob may move from the base; a drag farther than Range
        /// + 70 asks to run.
        /// </summary>
        public float Range;
        public Transform Player;
        public Vector2 MoveValue;
        [Header("角色移动，旋转速度")]
        float PlayerMoveSpeed;
        public float WalkSpeedPlayer;
        public float RunSpeedPlayer;
        public float PlayerRotationSpeed;
        public Slider PhysicalPower;
        /// <summary>
        /// Time of the last stamina regeneration step.
        /// </summary>
        float LastTime;
        public bool IsWalk;
        public bool IsRun;
        public void OnDrag(PointerEventData eventData)
        {

            // With Range 100, a pointer 60 px from the base puts the knob under it; at 150 px the
            // else branch places the knob 100 px out in the same direction.
            if (Vector3.Distance(eventData.position, transform.GetChild(0).position) < Range)
            {
                IsWalk = true;
                transform.GetChild(0).GetChild(0).position = eventData.position;
            }
            else
            {
                transform.GetChild(0).GetChild(0).position = transform.GetChild(0).position
                    + Vector3.Normalize((Vector3)eventData.position - transform.GetChild(0).position) * Range;

            }
            // Only the direction of this offset matters later, because Update normalises it.
            MoveValue = transform.GetChild(0).GetChild(0).localPosition;
            if (Vector3.Distance(eventData.position, transform.GetChild(0).position) > (Range + 70))
            {
                // Running needs at least 0.01 stamina; below that, a long drag still walks.
                if (PhysicalPower.value >= 0.01f)
                {
                    IsWalk = false;
                    IsRun = true;
                    transform.GetChild(0).GetChild(0).gameObject.GetComponent<Image>().color = Color.black;

                    // Replaces the colour set just above, so while running the knob ends up black
                    // at 0.49 alpha; walking leaves it red at the same alpha.
                    transform.GetChild(0).GetChild(0).gameObject.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.49f);
                    PlayerMoveSpeed = RunSpeedPlayer;
                }
                else
                {
                    IsWalk = true;
                    IsRun = false;
                    transform.GetChild(0).GetChild(0).gameObject.GetComponent<Image>().color = Color.red;

                    transform.GetChild(0).GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 0f, 0f, 0.49f);
                    PlayerMoveSpeed = WalkSpeedPlayer;
                }


            }
            else
            {
                IsWalk = true;
                IsRun = false;
                transform.GetChild(0).GetChild(0).gameObject.GetComponent<Image>().color = Color.red;

                transform.GetChild(0).GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 0f, 0f, 0.49f);
                PlayerMoveSpeed = WalkSpeedPlayer;

            }
        }
        public void OnPointerDown(PointerEventData eventData)
        {
            // Ends any DelayMove loop left over from the previous release.
            DelayMoveSwitch = false;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(0).position = eventData.position;


        }
        public void OnPointerUp(PointerEventData eventData)
        {
            IsWalk = false;
            IsRun = false;
            DelayMoveSwitch = true;
            PlayerMoveSpeed = WalkSpeedPlayer;
            // OnDrag leaves MoveValue at its last value, so this coroutine zeroes it and the wolf
            // stops once the finger lifts.
            StartCoroutine(DelayMove());
            transform.GetChild(0).gameObject.SetActive(false);
            // Recentres the knob so the next touch starts from the middle.
            transform.GetChild(0).GetChild(0).localPosition = Vector3.zero;

        }
        private void Awake()
        {
            instance = this;

        }

        void Start()
        {
            PhysicalPower.value = 1f;
        }


        void Update()
        {
            // Normalised y is the upward share of the push direction: a knob at (0, 40) gives 1
            // and plays steps, while (100, 10) gives about 0.0995 and clears them.
            if (MoveValue.normalized.y >= 0.2f)
            {
                AudioManager.instance.WolfWalk();
            }
            else
            {
                AudioManager.instance.WolfNotWalk();
            }

            // Compares speeds rather than IsRun, so the faster turn applies exactly when OnDrag
            // chose the run speed.
            if (PlayerMoveSpeed == RunSpeedPlayer)
            {
                PlayerRotationSpeed = 98;
            }
            else
            {
                PlayerRotationSpeed = 90;
            }
            if (!PlayerBlood.instance.IsWolfDie)
            {
                if (!WolfAnimator.instance.IsHowl && !Player_EatAnimaton.instance.IsHoldtoEat)
                {
                    // Speed depends on direction only, not on how far the knob is pushed. Pushing
                    // straight up moves PlayerMoveSpeed units per second along Player's local
                    // forward axis, and x turns it at PlayerRotationSpeed degrees per second.
                    Player.Translate(Vector3.forward * Time.deltaTime
                        * MoveValue.normalized.y * PlayerMoveSpeed);
                    Player.Rotate(Vector3.up * Time.deltaTime
                        * MoveValue.normalized.x * PlayerRotationSpeed);
                }
                // OnDrag only runs when the pointer moves, so this check forces walking when
                // stamina runs out in the middle of a drag.
                if (PhysicalPower.value <= 0.0001f)
                {
                    IsWalk = true;
                    IsRun = false;
                    transform.GetChild(0).GetChild(0).gameObject.GetComponent<Image>().color = Color.red;

                    transform.GetChild(0).GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 0f, 0f, 0.49f);
                    PlayerMoveSpeed = WalkSpeedPlayer;
                }

                if (PlayerMoveSpeed == RunSpeedPlayer)
                {
                    // The drain is per frame and not scaled by time. At 60 fps, running costs 0.18
                    // per second while regeneration returns at most about 0.03, so a full bar
                    // lasts roughly 6.7 seconds.
                    PhysicalPower.value -= 0.00300f;
                }
            }
            // Regeneration runs every frame, even while running or dead.
            PhysicalPowerAutoAdd();
        }
        IEnumerator DelayMove()
        {
            while (DelayMoveSwitch)
            {
                // Mathf.Lerp clamps t to 1, so t = 2 sets both components straight to zero on the
                // first frame; later iterations only keep them at zero until the next touch.
                MoveValue.x = Mathf.Lerp(MoveValue.x, Vector2.zero.x, 2f);
                MoveValue.y = Mathf.Lerp(MoveValue.y, Vector2.zero.y, 2f);
                yield return null;
            }
        }

        void PhysicalPowerAutoAdd()
        {
            // Adds 0.003 at most once per 0.1 s, about 0.03 per second, so an empty bar refills in
            // roughly 33 seconds.
            if (PhysicalPower.value < 1f && Time.time - LastTime > 0.1f)
            {
                LastTime = Time.time;
                PhysicalPower.value += 0.00300f;
            }

        }

    }
}
