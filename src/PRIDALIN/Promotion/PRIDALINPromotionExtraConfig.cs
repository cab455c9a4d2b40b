/*
 * Keeps one lazily created shared instance that holds a button click clip and a volume. SetConfig
 * stores both, and PlayBtnClickSound then plays the clip at the world origin.
 */
using PRIDALIN;
using UnityEngine;
namespace PRIDALIN.Promotion
{
    public class PRIDALINPromotionExtraConfig
    {
        public PRIDALINPromotionExtraConfig() { }

        static PRIDALINPromotionExtraConfig m_instance;
        public static PRIDALINPromotionExtraConfig Instance
        {
            get
            {
                // The instance starts with no clip and a volume of 1, so PlayBtnClickSound does
                // nothing until SetConfig supplies a clip.
                if (m_instance == null)
                {
                    m_instance = new PRIDALINPromotionExtraConfig();
                }
                return m_instance;
            }
        }

        AudioClip m_btnClickSound;
        public AudioClip btnClickSound { get { return m_btnClickSound; } }

        float m_volume = 1f;
        public float volume { set { m_volume = value; } get { return m_volume; } }

        public void SetConfig(AudioClip clip, float volume = 1)
        {
            m_btnClickSound = clip;
            m_volume = volume;
        }

        public void PlayBtnClickSound()
        {
            // Playback is skipped when the global listener volume is zero or no clip is set;
            // m_volume scales only this clip.
            if (AudioListener.volume > 0 && m_btnClickSound != null)
                AudioSource.PlayClipAtPoint(m_btnClickSound, Vector3.zero, m_volume);
        }
    }

}
