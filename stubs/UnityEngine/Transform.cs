// Stand-in for the Unity engine: Transform (parenting, positions, rotations, child enumeration).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> _filhos = new List<Transform>();
        Transform _pai;

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _pai; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform novoPai, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (_pai != null) _pai._filhos.Remove(this);
            _pai = novoPai;
            if (_pai != null) _pai._filhos.Add(this);
            // Only position and rotation are kept here; Unity's SetParent with worldPositionStays
            // also adjusts localScale so that the world scale stays the same.
            if (worldPositionStays) { position = pos; rotation = rot; }
        }

        public Transform root { get { return _pai == null ? this : _pai.root; } }

        public Vector3 position
        {
            get { return _pai == null ? localPosition : _pai.TransformPoint(localPosition); }
            set { localPosition = _pai == null ? value : _pai.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _pai == null ? localRotation : _pai.rotation * localRotation; }
            set { localRotation = _pai == null ? value : Quaternion.Inverse(_pai.rotation) * value; }
        }

        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            // Only this transform's own localScale is applied to the point, not the scale of its
            // parents, whereas Unity's TransformPoint uses the scale of the whole hierarchy.
            Vector3 escalado = new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            return position + rotation * escalado;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        public void Translate(float x, float y, float z, Space relativeTo = Space.Self) { Translate(new Vector3(x, y, z), relativeTo); }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }

        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) { Rotate(new Vector3(x, y, z), relativeTo); }
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        /// <summary>A child by name, or by a path "a/b" below this transform.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string parte in n.Split('/'))
            {
                Transform achou = null;
                foreach (Transform f in t._filhos) if (f.name == parte && !f._go._destroyed) { achou = f; break; }
                if (achou == null) return null;
                t = achou;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return new List<Transform>(_filhos).GetEnumerator(); }
    }
}
