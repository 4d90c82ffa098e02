// Stand-ins for Unity add-ons the scripts import: Cinemachine (the virtual camera and its framing,
// values only: nothing is rendered), DG.Tweening (imported, no member used) and
// UnityEngine.SceneManagement (imported, no member used).
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineFramingTransposer
    {
        public float m_CameraDistance = 10f;
        public float m_ScreenY = 0.5f;
    }
    public class CinemachineVirtualCamera : Behaviour
    {
        CinemachineFramingTransposer framing = new CinemachineFramingTransposer();
        public T GetCinemachineComponent<T>() where T : class { return framing as T; }
    }
}

namespace DG.Tweening { internal static class Namespace { } }
namespace UnityEngine.SceneManagement { internal static class Namespace { } }
