using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// The required components are added automatically when this is added in the editor.
    /// </summary>
    [AddComponentMenu("UI/Extensions/Accordion/Accordion Group")]
    [RequireComponent(typeof(VerticalLayoutGroup), typeof(ContentSizeFitter), typeof(ToggleGroup))]
    public class Accordion : MonoBehaviour
    {
        /// <summary>
        /// Operation method the accordion will use when controlling the accordion elements
        /// Instant means that elements will be displayed or hidden instantly
        /// Tween means that an animation will be played to show or hide aeach element
        /// </summary>
        public enum Transition { Instant, Tween }

        /// <summary>
        /// Current operating method of the accordion.
        /// Drop down to choose from Transition.Instant or Transition.Tween.
        /// </summary>
        [SerializeField]
        private Transition m_Transition;
        /// <summary>
        /// The setter only stores the mode. Elements are not updated here.
        /// </summary>
        public Transition transition { get { return m_Transition; } set { m_Transition = value; } }

        /// <summary>
        /// The duration of the animation that will be played when changing states.
        /// Only used when Transition.Tween is selected.
        /// </summary>
        [SerializeField]
        private float m_TransitionDuration = 0.3f;
        /// <summary>
        /// The setter accepts any value. Zero or negative durations are not checked here.
        /// </summary>
        public float transitionDuration { get { return m_TransitionDuration; } set { m_TransitionDuration = value; } }
    }
}
