// Stand-in for Cinemachine: brains and virtual cameras register while enabled; a brain's active virtual camera is the
// last enabled one. The brain moves its camera to the active camera's follow target each LateUpdate (keeping its depth);
// the 2D confiner only holds its shape.
using System.Collections.Generic;
using UnityEngine;

namespace Cinemachine
{
    public interface ICinemachineCamera
    {
        Transform Follow { get; set; }
        GameObject VirtualCameraGameObject { get; }
    }

    public class CinemachineCore
    {
        public static CinemachineCore Instance { get; } = new CinemachineCore();

        internal readonly List<CinemachineBrain> mBrains = new List<CinemachineBrain>();
        internal readonly List<CinemachineVirtualCamera> mCameras = new List<CinemachineVirtualCamera>();

        CinemachineCore()
        {
            EngineLoop.OnReset += () =>
            {
                mBrains.Clear();
                mCameras.Clear();
            };
        }

        public CinemachineBrain GetActiveBrain(int index)
        {
            return index < mBrains.Count ? mBrains[index] : null;
        }
    }

    public class CinemachineBrain : MonoBehaviour
    {
        public ICinemachineCamera ActiveVirtualCamera
        {
            get
            {
                var cameras = CinemachineCore.Instance.mCameras;
                // Priority plays no part here: the most recently enabled camera wins. Real
                // Cinemachine chooses by priority and blends between cameras.
                return cameras.Count > 0 ? cameras[cameras.Count - 1] : null;
            }
        }

        void OnEnable()
        {
            CinemachineCore.Instance.mBrains.Add(this);
        }

        void LateUpdate()
        {
            var follow = ActiveVirtualCamera?.Follow;
            if (follow != null)
            {
                // The camera jumps straight to the target's x and y, with no damping, body
                // settings or confiner. Real Cinemachine applies all of these.
                transform.position = new Vector3(follow.position.x, follow.position.y, transform.position.z);
            }
        }

        void OnDisable()
        {
            CinemachineCore.Instance.mBrains.Remove(this);
        }
    }

    public class CinemachineVirtualCamera : MonoBehaviour, ICinemachineCamera
    {
        public Transform Follow { get; set; }

        public GameObject VirtualCameraGameObject => gameObject;

        void OnEnable()
        {
            CinemachineCore.Instance.mCameras.Add(this);
        }

        void OnDisable()
        {
            CinemachineCore.Instance.mCameras.Remove(this);
        }
    }

    public class CinemachineConfiner2D : MonoBehaviour
    {
        public Collider2D m_BoundingShape2D;
    }
}
