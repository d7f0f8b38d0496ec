// Stand-in for the UI extensions' scroll-snap control, a sibling of
// src/UnityEngine/UI/Extensions/Accordion.cs: only the page shown, which the host's swipe sets.
namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : MonoBehaviour
    {
        public int _currentPage;
    }
}
