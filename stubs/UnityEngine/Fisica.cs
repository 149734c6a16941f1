// Stand-in for the Unity engine: Camera, Ray, Physics, Collider, Renderer, LayerMask. No geometry: the
// host says which collider is under the pointer.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    public static class LayerMask
    {
        static readonly string[] _nomes = { "Default", "Modulo", "Fio" };
        static readonly int[] _camadas = { 0, 8, 9 };

        public static int NameToLayer(string layerName)
        {
            int i = System.Array.IndexOf(_nomes, layerName);
            return i < 0 ? -1 : _camadas[i];
        }
    }

    public static class Physics
    {
        /// <summary>Set by the host: the collider under the pointer, if any.</summary>
        public static Collider sobOPonteiro;
        /// <summary>Set by the host: the hit point's x along that collider's object, else its position's.</summary>
        public static float? pontoX;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Collider c = sobOPonteiro;
            if (!c || !c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0)
                return false;
            hitInfo.collider = c;
            hitInfo.point = c.transform.position;
            if (pontoX.HasValue) hitInfo.point.x = pontoX.Value;
            return true;
        }
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        public float fieldOfView = 60f;

        /// <summary>The enabled Camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Cena.objetos)
                    if (!g._destroyed && g.tag == "MainCamera" && g.activeInHierarchy)
                    {
                        Camera c = g.GetComponent<Camera>();
                        if (c && c.enabled) return c;
                    }
                return null;
            }
        }

        /// <summary>A plain pinhole projection; y from the bottom of the screen, z the depth.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float f = Screen.height / 2f / Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2f) * Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2f);
            float z = p.z == 0 ? 1e-5f : p.z;
            return new Vector3(Screen.width / 2f + p.x / z * f, Screen.height / 2f + p.y / z * f, p.z);
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float f = Screen.height / 2f / Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2f) * Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2f);
            Vector3 local = new Vector3(pos.x - Screen.width / 2f, pos.y - Screen.height / 2f, f);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
