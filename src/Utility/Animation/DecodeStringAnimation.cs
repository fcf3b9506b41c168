using System;
using System.Text;
using System.Windows;
using System.Windows.Media.Animation;

namespace Prideno.Source.Utility.Animation
{
    /// <summary>
    /// DecodeStringAnimation: animates a content property to a text. While it runs, the part of the
    /// text not reached yet shows random letters; the revealed part grows until the whole text
    /// stands.
    /// </summary>
    public class DecodeStringAnimation : AnimationTimeline
    {
        private readonly string m_text;
        private readonly string m_letters;
        private readonly Random m_random = new Random();

        /// <param name="text">the text shown at the end</param>
        /// <param name="letters">the letters shown while decoding; null for A-Z</param>
        /// <param name="duration">the duration of the animation</param>
        public DecodeStringAnimation(string text, string letters, Duration duration)
        {
            m_text = text ?? "";
            m_letters = string.IsNullOrEmpty(letters) ? "ABCDEFGHIJKLMNOPQRSTUVWXYZ" : letters;
            Duration = duration;
        }

        public override Type TargetPropertyType
        {
            get { return typeof(object); }
        }

        public override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock)
        {
            double progress = animationClock.CurrentProgress ?? 1.0;
            int revealed = (int)(m_text.Length * progress);
            StringBuilder sb = new StringBuilder(m_text.Substring(0, revealed));
            for (int i = revealed; i < m_text.Length; i++)
            {
                sb.Append(m_letters[m_random.Next(m_letters.Length)]);
            }
            return sb.ToString();
        }

        protected override Freezable CreateInstanceCore()
        {
            return new DecodeStringAnimation(m_text, m_letters, Duration);
        }
    }
}
