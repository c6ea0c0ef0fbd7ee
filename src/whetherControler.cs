/*
 * Drives the scene's lighting and background volume from UI controls. With the toggle off, a
 * slider sets the directional light's brightness. With the toggle on, this object's light drifts
 * in intensity by the local clock and the object slowly rotates. Each frame it also copies the
 * volume slider to the music source and shows WolfAnimator's WolfHurt value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Player
{
    public class whetherControler : MonoBehaviour
    {
        Light Skylight;
        Vector3 StartRotation;
        public Toggle LightToggle;
        public Slider BGAudioValueSlider;
        public AudioSource BgAudioSourse;
        public Text wolfHurtText;
        public Slider LightSlider;
        public Light DierectLight;
        // Start is called before the first frame update
        void Start()
        {
            Skylight = GetComponent<Light>();
            StartRotation = transform.eulerAngles;
            // Starts the slider at the source's current volume, so copying it back in Update
            // changes nothing on the first frame.
            BGAudioValueSlider.value = BgAudioSourse.volume;
            wolfHurtText.text = "";
        }

        // Update is called once per frame
        void Update()
        {
            if (!LightToggle.isOn)
            {
                DierectLight.intensity = 2.1f;
                // Replaces the value set just above; a slider value of 0.6 gives intensity 1.5.
                DierectLight.intensity = LightSlider.value*2.5f;
            }
            BgAudioSourse.volume = BGAudioValueSlider.value;
            if (LightToggle.isOn)
            {
                GetCurrentTime();
                RotateLight();
            }
            SetHurtText();


        }
        public void GetCurrentTime()   //获取时间，更改光照
        {
            DateTime currentTime = DateTime.Now;
            // Hours 9 through 17 count as day, that is 9:00 to 17:59 local time.
            if (currentTime.Hour >= 9 & currentTime.Hour <= 17)
            {
                // By day the intensity rises 0.001 per frame until it reaches 2.35; at night it
                // falls until it is at or below 2.1.
                if (Skylight.intensity - 2.25f < 0.1f)
                {
                    Skylight.intensity += 0.001f;
                }
            }
            else
            {
                if (Skylight.intensity - 2f > 0.1f)
                {
                    Skylight.intensity -= 0.001f;
                }
            }
        }

        public void RotateLight()      //旋转灯光
        {
            if (StartRotation.x < 320f)
            {
                // At 0.5 degrees per second, the x angle takes about 640 seconds to reach 320 and
                // then snaps back to 0.
                StartRotation.x += Time.deltaTime * 0.5f;

            }
            else
            {
                StartRotation.x = 0;
            }
            transform.rotation = Quaternion.Euler(StartRotation.x, StartRotation.y, StartRotation.z);
        }
        public void SetHurtText()
        {
            // Shows two decimals, so 3 reads "3.00".
            wolfHurtText.text = WolfAnimator.instance.WolfHurt.ToString("F2");
        }
    }
}
