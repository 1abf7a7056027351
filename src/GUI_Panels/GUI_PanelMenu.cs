/*
 * Settings menu with sliders for sound and music volume and toggles for vibration and on-screen
 * controls. Start copies the saved settings into the widgets while IsInitializing mutes feedback
 * sounds. Each toggle flips its setting in memory and swaps its sprite, but disk writes happen
 * only through Persist. Each change plays a slide sound unless one is already playing, which a
 * real-time coroutine tracks.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GUI_Panels
{
    [RequireComponent(typeof(AudioSource))]
    public class GUI_PanelMenu : GUI_PanelAbstract
    {
        /// <summary>
        /// True while a slide sound plays, so rapid slider changes play one sound per clip length
        /// rather than one per value step.
        /// </summary>
        private bool IsPlaying = false;
        /// <summary>
        /// True only during Start, because setting slider values there fires the change callbacks,
        /// which would otherwise play sounds.
        /// </summary>
        private bool IsInitializing = false;
        
        public GameObject[] HideIfNotTouchEnabled;
        public AudioClip SlideAudioClip;
        public Slider SoundEffectsVolume;
        public Slider MusicVolume;
        public Sprite ToggleActiveSprite;
        public Sprite ToggleInactiveSprite;
        public Button VibrationToggle;
        public Button ShowControlsToggle;
       
        private PersistManager PersistManager
        {
            get { return this.GameManager.GetPersistManager(); }
        }

        public override void Start()
        {
            base.Start();
            this.IsInitializing = true;
            this.SoundEffectsVolume.value                             = this.PersistManager.Data.Settings.SoundEffectsVolume;
            this.MusicVolume.value                                    = this.PersistManager.Data.Settings.MusicVolume;
            this.VibrationToggle.gameObject.GetComponent<Image>().sprite = this.PersistManager.Data.Settings.VibrationEnabled ? this.ToggleActiveSprite : this.ToggleInactiveSprite;
            this.ShowControlsToggle.gameObject.GetComponent<Image>().sprite = this.PersistManager.Data.Settings.ShowControls ? this.ToggleActiveSprite : this.ToggleInactiveSprite;
            // Objects listed in HideIfNotTouchEnabled are deactivated on devices without touch.
            if(!this.GameManager.IsTouchEnabled) {
                foreach(GameObject go in this.HideIfNotTouchEnabled) {
                    go.SetActive(false);
                }   
            }
            IsInitializing = false;
        }

        public void Persist()
        {
            // Slider values reach the saved settings only here, and this is also the only disk
            // write, so toggle changes made without a later Persist call stay in memory only.
            PersistManager.Data.Settings.SoundEffectsVolume = SoundEffectsVolume.value;
            PersistManager.Data.Settings.MusicVolume = MusicVolume.value;
            PersistManager.Persist();
        }

        public void OnVibrationToggle()
        {
            this.PersistManager.Data.Settings.VibrationEnabled = !this.PersistManager.Data.Settings.VibrationEnabled;
            this.VibrationToggle.gameObject.GetComponent<Image>().sprite = this.PersistManager.Data.Settings.VibrationEnabled ? this.ToggleActiveSprite : this.ToggleInactiveSprite;
            // Turning vibration on raises HandheldVibrate as immediate feedback; turning it off
            // does not.
            if (this.PersistManager.Data.Settings.VibrationEnabled)
            {
                this.RaiseEvent(EventManager.Events.HandheldVibrate);
            }
            if(!this.IsPlaying && !this.IsInitializing) {
                // Toggle feedback plays at the sound-effects slider volume.
                this.StartCoroutine(this.PlaySlideAudio(this.SoundEffectsVolume.value));
            }
        }

        public void OnShowControlsToggle() {
            PersistManager.Data.Settings.ShowControls = !PersistManager.Data.Settings.ShowControls;
            this.ShowControlsToggle.gameObject.GetComponent<Image>().sprite = this.PersistManager.Data.Settings.ShowControls ? this.ToggleActiveSprite : this.ToggleInactiveSprite;

            if(!this.IsPlaying && !this.IsInitializing) {
                this.StartCoroutine(this.PlaySlideAudio(this.SoundEffectsVolume.value));
            }
        }

        public void OnValueChangeSoundEffects()
        {
            if (!this.IsPlaying && !this.IsInitializing)
            {
                this.StartCoroutine(this.PlaySlideAudio(this.SoundEffectsVolume.value));
            }
        }

        public void OnValueChangeMusic()
        {
            if (!this.IsPlaying && !this.IsInitializing)
            {
                // Music changes play the slide sound at the music volume, previewing the new
                // level.
                this.StartCoroutine(this.PlaySlideAudio(this.MusicVolume.value));
            }
        }

        private IEnumerator PlaySlideAudio(float Volume)
        {
            this.IsPlaying = true;
            // PlayClipAtPoint plays from a temporary source at this object's position.
            AudioSource.PlayClipAtPoint(SlideAudioClip, transform.position, Volume);
            // The flag clears after the clip length in real time, so it also clears while the
            // time scale is zero.
            float StartTime = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < StartTime + SlideAudioClip.length)
            {
                yield return null;
            }
            this.IsPlaying = false;
        }

        protected override void OnBeforeShow()
        {

        }

        protected override void OnAfterShow()
        {

        }

        protected override void OnBeforeHide()
        {

        }

        protected override void OnAfterHide()
        {

        }
    }
}
