// Stand-in for the Unity engine's UI, event system and navigation modules (UnityEngine.UI,
// UnityEngine.EventSystems, UnityEngine.AI): the members that the game's scripts use.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        /// <summary>The button last clicked; the host sets it.</summary>
        public GameObject currentSelectedGameObject;

        void Awake()
        {
            current = this;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
    }
}
