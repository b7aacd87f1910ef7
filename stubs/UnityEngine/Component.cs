// Stand-in for Unity's Component and Behaviour: parts attached to a GameObject; a Behaviour can be enabled or disabled.
namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awoken;
        internal bool enabledNotified;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        internal virtual bool IsEnabled()
        {
            return true;
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value)
                    return;
                enabledSelf = value;
                Engine.RefreshComponent(this);
            }
        }

        internal override bool IsEnabled()
        {
            return enabledSelf;
        }
    }
}
