/*
 * Camera helpers over Cinemachine and the main camera. Follow target and confiner bounds are set
 * on the active virtual camera of brain 0, and world points are turned into screen or UI
 * positions. The Burst-compiled path takes camera position, axes and projection as plain values.
 * It rebuilds the view transform, applies the projection, divides by w and maps normalized
 * coordinates to pixels.
 */
using UnityEngine;
using TEngine;
using Cinemachine;
using Color = UnityEngine.Color;
using Unity.Mathematics;
using Unity.Burst;

namespace Mellenex.Api
{
    public class ApiCamera : GameBase.Singleton<ApiCamera>
    {
        /// <summary>
        /// Fetched from brain index 0 on first use, and fetched again while the cache compares
        /// equal to null, as a destroyed Unity object does.
        /// </summary>
        protected CinemachineBrain mBrain
        {
            get
            {
                if (_Brain == null)
                { _Brain = CinemachineCore.Instance.GetActiveBrain(0); }
                return _Brain;
            }
        }

        private CinemachineBrain _Brain;

        /// <summary>
        /// Camera.main is cached the same way.
        /// </summary>
        public Camera mMainCam
        {
            get
            {
                if (_mainCam == null) _mainCam = Camera.main;
                return _mainCam;
            }
            private set { }
        }

        private Camera _mainCam;

        protected override void Init()
        {
        }

        public static void SetCameraTarget(Transform target)
        {
            Instance.mBrain.ActiveVirtualCamera.Follow = target;
        }

        public static void SetCameraTarget(GameEntity entity)
        {
            if (entity.hasView)
            {
                Instance.mBrain.ActiveVirtualCamera.Follow = entity.view.Value.transform;
            }
        }

        /// <summary>
        /// Bounds stay unchanged when the active virtual camera has no CinemachineConfiner2D.
        /// </summary>
        public static void SetCameraBorder(Collider2D border)
        {
            CinemachineConfiner2D confiner = Instance.mBrain.ActiveVirtualCamera.VirtualCameraGameObject.GetComponent<CinemachineConfiner2D>();
            if (confiner == null)
                return;
            confiner.m_BoundingShape2D = border;
        }

        /// <summary>
        /// pos is used with z 0, and the Vector3 result's z is dropped by the conversion to
        /// Vector2.
        /// </summary>
        public static Vector2 WorldToScreenPoint(Vector2 pos)
        {
            return Instance.mMainCam.WorldToScreenPoint(pos);
        }

        /// <summary>
        /// Shifts the result so the origin is the screen centre. Example: 1920 px wide at scale 2,
        /// a point at the view centre gives 480 and then 480 - 0.5*1920/2 = 0.
        /// </summary>
        [BurstCompile]
        public static float2 WorldToUiPoint(float3 worldPosition, float3 cameraPos, float4x4 camProjMatrix,
            float3 camUp, float3 camRight, float3 camForward,
            float pixelWidth, float pixelHeight, float scaleFactor = 1)
        {
            var screenPoint = ConvertWorldToScreenCoordinates(worldPosition, cameraPos, camProjMatrix,
                camUp, camRight, camForward,
                pixelWidth, pixelHeight, scaleFactor);
            screenPoint.x -= 0.5f * pixelWidth / scaleFactor;
            screenPoint.y -= 0.5f * pixelHeight / scaleFactor;
            return screenPoint;
        }

        [BurstCompile]
        public static float2 ConvertWorldToScreenCoordinates(float3 point, float3 cameraPos, float4x4 camProjMatrix,
            float3 camUp, float3 camRight, float3 camForward,
            float pixelWidth, float pixelHeight, float scaleFactor)
        {
            // Normalized x and y from -1 to 1 map to 0 to the pixel size, and the result is
            // divided by scaleFactor.
            float4 cameraCoordinates = ConvertWorldToCameraCoordinates(point, cameraPos, camUp, camRight, camForward);
            float4 p = math.mul(camProjMatrix, cameraCoordinates);
            var ndcCoorindates = p / p.w;
            float2 screenCoordinates;
            screenCoordinates.x = pixelWidth / 2f * (ndcCoorindates.x + 1f);
            screenCoordinates.y = pixelHeight / 2f * (ndcCoorindates.y + 1f);
            return screenCoordinates / scaleFactor;
        }

        [BurstCompile]
        private static float4 ConvertWorldToCameraCoordinates(float3 point, float3 cameraPos,
            float3 camUp, float3 camRight, float3 camForward)
        {
            // The offset from the camera is projected onto right, up and negated forward, so
            // points in front get negative z, the OpenGL-style view space Unity projection
            // matrices use.
            float4 viewPosition = new float4(point - cameraPos, 1.0f);
            float4x4 rot = float4x4.identity;
            rot.c0 = new float4(camRight.x, camUp.x, -camForward.x, 0.0f);
            rot.c1 = new float4(camRight.y, camUp.y, -camForward.y, 0.0f);
            rot.c2 = new float4(camRight.z, camUp.z, -camForward.z, 0.0f);
            return math.mul(rot, viewPosition);
        }
    }
}
