/*
 * Value type describing one raycast hit: the object hit, the raycaster that produced it, and its
 * distance, index and depth values. isValid is true only while both module and gameObject are
 * non-null.
 */
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        private GameObject m_GameObject;
        public BaseRaycaster module;
        public float distance;
        public float index;
        public int depth;
        public GameObject gameObject
        {
            get
            {
                return this.m_GameObject;
            }
            set
            {
                this.m_GameObject = value;
            }
        }
        public bool isValid
        {
            get
            {
                return ((this.module != null) && (this.gameObject != null));
            }
        }
        /// <summary>
        /// Nulls both references and zeroes the numbers, so a reused result reports isValid as
        /// false.
        /// </summary>
        public void Clear()
        {
            this.gameObject = null;
            this.module = null;
            this.distance = 0f;
            this.index = 0f;
            this.depth = 0;
        }
    }
}
