// Stand-in for Unity's UnityEngine.EventSystems: the UI base class and the pointer-down event a host raises.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Start()
        {
        }

        public bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public enum InputButton { Left, Right, Middle }

        public InputButton button = InputButton.Left;
    }
}
