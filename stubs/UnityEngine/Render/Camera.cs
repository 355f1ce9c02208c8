// Stand-in for UnityEngine's Camera: nothing is drawn; an orthographic projection (orthographicSize = half the view
// height in world units) over the Screen's pixels, used by WorldToScreenPoint and projectionMatrix.
// Camera.main is the first active, enabled camera tagged "MainCamera", as in Unity.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;

        public static Camera main
        {
            get
            {
                foreach (var cam in Object.FindObjectsOfType<Camera>())
                {
                    if (cam.enabled && cam.CompareTag("MainCamera"))
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        public int pixelWidth => Screen.width;

        public int pixelHeight => Screen.height;

        public Matrix4x4 projectionMatrix
        {
            get
            {
                float aspect = (float)pixelWidth / pixelHeight, depth = farClipPlane - nearClipPlane;
                var m = new Matrix4x4();
                m.m00 = 1f / (aspect * orthographicSize);
                m.m11 = 1f / orthographicSize;
                m.m22 = -2f / depth;
                m.m23 = -(farClipPlane + nearClipPlane) / depth;
                m.m33 = 1f;
                return m;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float unit = pixelHeight / (2f * orthographicSize);
            return new Vector3(pixelWidth * 0.5f + Vector3.Dot(d, transform.right) * unit,
                pixelHeight * 0.5f + Vector3.Dot(d, transform.up) * unit, Vector3.Dot(d, transform.forward));
        }
    }
}
