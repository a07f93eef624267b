// Stand-in for the Unity engine API (UnityEngine): Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer, ParticleSystem.
namespace UnityEngine
{
    // Nothing is drawn; renderers hold their visibility and materials.
    public class Renderer : Behaviour
    {
        [SerializeField] Material[] m_Materials = new Material[] { new Material() };
        bool m_Instanced;

        // Shared materials may be used by several renderers (prefab clones share them).
        public Material[] sharedMaterials { get { return m_Materials; } set { m_Materials = value; m_Instanced = false; } }

        // As in Unity, the first access gives this renderer its own copies of its materials.
        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                {
                    for (int i = 0; i < m_Materials.Length; i++)
                    {
                        if (m_Materials[i] == null) continue;
                        Material copy = new Material(m_Materials[i]);
                        copy.name = m_Materials[i].name + " (Instance)";
                        m_Materials[i] = copy;
                    }
                    m_Instanced = true;
                }
                return m_Materials;
            }
            set { m_Materials = value; m_Instanced = true; }
        }

        public Material material
        {
            get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
            set { materials = new Material[] { value }; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    // A particle system without particles: it plays for `duration` seconds (or until stopped when looping).
    public class ParticleSystem : Component
    {
        public float duration = 5f;
        public bool loop = true;
        bool m_Playing;
        float m_Time;

        public void Play()
        {
            m_Playing = true;
            m_Time = 0f;
        }

        void Update()
        {
            if (!m_Playing) return;
            m_Time += Time.deltaTime;
            if (m_Time >= duration)
            {
                if (loop) m_Time -= duration;
                else m_Playing = false;
            }
        }
    }
}
